/*
 * Base view model for the native parametric custom thread shape that turns native notifications
 * into INotifyPropertyChanged and owns teardown of the child view models. The constructor creates
 * the model-record and observer-record owners for one model and installs an observer bound to
 * RaisePropertyChanged. Derived classes register a destroyer for each non-null child through typed
 * Register methods, all stored in one list, and register command setters in a multicast delegate.
 * Dispose(true) replays every destroyer with null, resets the native model, then frees the
 * observer and finally the model record.
 */
namespace ManagedUI.Interop
{
    using BriraTro.Interop;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Input;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class ParametricNativeViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        private PropertyChangedEventHandler m_PropertyChanged;
        private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;
        protected readonly ParametricNativeModelPointer m_spNativeModel;
        private readonly ParametricObserverPointer m_spModelObserverImpl;
        private bool m_IsDisposed;
        private Action<ICommand> m_CommandDestroyer;
        /// <summary>
        /// Action&lt;T&gt; delegates of several types share this list; their parameter types
        /// differ, so DynamicInvoke is the common way to call them.
        /// </summary>
        private readonly List<Delegate> m_PropertyDestroyers = new List<Delegate>();

        public unsafe ParametricNativeViewModelBase(IToolpathLatheThreadCustomShapeParametric* model)
        {
            this.m_spNativeModel = new ParametricNativeModelPointer(model);
            this.m_spModelObserverImpl = new ParametricObserverPointer(model);
            // The observer record is created first, and reset then installs the argument that
            // CreateObserver builds around RaisePropertyChanged.
            this.m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeArgument>(this.RaisePropertyChanged, string.Empty));
        }

        public virtual bool HasErrors { get; }

        /// <summary>
        /// Returns null for every property name, so bindings see no per-property errors.
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName) => null;

        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized locks this instance around the read-combine-write, so concurrent
            // subscriptions are not lost.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_PropertyChanged = (PropertyChangedEventHandler) Delegate.Combine(m_PropertyChanged, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_PropertyChanged = (PropertyChangedEventHandler) Delegate.Remove(m_PropertyChanged, value);
                GC.KeepAlive(this);
            }
        }

        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            m_PropertyChanged?.Invoke(sender, e);
        }

        public virtual void RaisePropertyChanged(string propertyName)
        {
            // Always raises with this as sender, using the name exactly as given.
            this.raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_ErrorsChanged = (EventHandler<DataErrorsChangedEventArgs>) Delegate.Combine(m_ErrorsChanged, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_ErrorsChanged = (EventHandler<DataErrorsChangedEventArgs>) Delegate.Remove(m_ErrorsChanged, value);
                GC.KeepAlive(this);
            }
        }

        protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            m_ErrorsChanged?.Invoke(sender, e);
        }

        public unsafe IToolpathLatheThreadCustomShapeParametric* RawNativeModel
        {
            get
            {
                // GetModel reads the model pointer back from the native record, and KeepAlive
                // keeps this view model reachable until the pointer has been read.
                IToolpathLatheThreadCustomShapeParametric* pParametric = this.m_spNativeModel.GetModel();
                GC.KeepAlive(this);
                return pParametric;
            }
        }

        /// <summary>
        /// The Register methods differ only in the delegate type they accept. Each one appends to
        /// the same list, so a setter registered twice runs twice during teardown.
        /// </summary>
        protected void RegisterEditableDoubleDestroyer(Action<EditableDoubleViewModel> setter)
        {
            this.m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        protected void RegisterEditableStringDestroyer(Action<EditableStringViewModel> setter)
        {
            this.m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        protected void RegisterShapeStyleDestroyer(Action<ToolpathLatheThreadCustomShapeParametricViewModel.EditableShapeStyleViewModel> setter)
        {
            this.m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The typed overloads let a derived setter pass a lambda for its own child type without
        /// casting.
        /// </summary>
        protected void RegisterRopeDestroyer(Action<ToolpathLatheThreadCustomShapeParametricRopeViewModel> setter)
        {
            this.m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        protected void RegisterButtressDestroyer(Action<ToolpathLatheThreadCustomShapeParametricButtressViewModel> setter)
        {
            this.m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        protected void RegisterSquareDestroyer(Action<ToolpathLatheThreadCustomShapeParametricSquareViewModel> setter)
        {
            this.m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        protected void RegisterTrapezoidalDestroyer(Action<ToolpathLatheThreadCustomShapeParametricTrapezoidalViewModel> setter)
        {
            this.m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        protected void RegisterCommandDestroyer(Action<ICommand> setter)
        {
            // Combined, so any number of command setters are invoked by one call with null.
            this.m_CommandDestroyer = (Action<ICommand>) Delegate.Combine(this.m_CommandDestroyer, setter);
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Release order is managed destroyers, then the observer record, then the model
            // record. Each step is nested in the previous finally, so an exception in an earlier
            // step still lets the later ones run. With disposing false nothing is released.
            if (disposing)
            {
                try
                {
                    this.DestroyManagedState();
                }
                finally
                {
                    try
                    {
                        this.m_spModelObserverImpl.Dispose();
                    }
                    finally
                    {
                        try
                        {
                            this.m_spNativeModel.Dispose();
                        }
                        finally
                        {
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        private void DestroyManagedState()
        {
            // Example: one command setter and two child setters give three calls with null, the
            // command first, then the children in registration order. The native model is reset
            // only after all of them return.
            this.m_CommandDestroyer?.Invoke(null);
            this.m_CommandDestroyer = null;
            foreach (var del in this.m_PropertyDestroyers)
            {
                del.DynamicInvoke(new object[] { null });
            }
            this.m_spNativeModel.reset();
            if (!this.m_IsDisposed)
            {
                this.m_IsDisposed = true;
            }
        }

        /// <summary>
        /// Wraps the name in DataErrorsChangedEventArgs and raises with this as sender; it does
        /// nothing without subscribers.
        /// </summary>
        public void RaiseErrorsChanged(string propertyName)
        {
            this.raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

    }
}
