/*
 * Base view model for a native editable shape style that bridges native change notification to
 * INotifyPropertyChanged. The constructor pairs a model-record owner with an observer-record owner
 * for the same model and installs an observer bound to RaisePropertyChanged. Derived setters
 * register destroyers for commands and child properties. Dispose(true) replays those destroyers
 * with null, resets the native model, then frees the observer before the model record. Error
 * reporting is inert here: GetErrors yields null and HasErrors has no setter.
 */
namespace ManagedUI.Interop
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Input;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class EditableShapeStyleNativeViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        private PropertyChangedEventHandler m_PropertyChanged;
        private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;
        /// <summary>
        /// Freed after the observer record during disposal; derived classes reach the model through
        /// RawNativeModel.
        /// </summary>
        protected readonly EditableShapeStyleModelPointer m_spNativeModel;
        private readonly EditableShapeStyleObserverPointer m_spModelObserverImpl;
        private bool m_IsDisposed;
        /// <summary>
        /// A multicast delegate: every registered command setter is combined into it, and all of
        /// them are called with null in one call during teardown.
        /// </summary>
        private Action<ICommand> m_CommandDestroyer;
        /// <summary>
        /// Holds setters of differing Action&lt;T&gt; types, so they are called through
        /// DynamicInvoke rather than directly.
        /// </summary>
        private readonly List<Delegate> m_PropertyDestroyers = new List<Delegate>();

        public unsafe EditableShapeStyleNativeViewModelBase(IToolpathLatheThreadCustomShapeParametric.IEditableShapeStyle* model)
        {
            this.m_spNativeModel = new EditableShapeStyleModelPointer(model);
            this.m_spModelObserverImpl = new EditableShapeStyleObserverPointer(model);
            // The observer record is created first, and reset then installs the argument built
            // from RaisePropertyChanged and the name "Value".
            this.m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeShapeStyleArgument>(this.RaisePropertyChanged, "Value"));
        }

        /// <summary>
        /// Returns null for every property name.
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName) => null;

        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized locks this instance around the read-combine-write, so concurrent add
            // and remove calls cannot lose a handler.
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
            // The null-conditional call makes raising with no subscribers a no-op.
            m_PropertyChanged?.Invoke(sender, e);
        }

        public virtual void RaisePropertyChanged(string propertyName)
        {
            this.raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual bool HasErrors
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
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

        public void RaiseErrorsChanged(string propertyName)
        {
            this.raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

        public unsafe IToolpathLatheThreadCustomShapeParametric.IEditableShapeStyle* RawNativeModel
        {
            get
            {
                IToolpathLatheThreadCustomShapeParametric.IEditableShapeStyle* pStyle = this.m_spNativeModel.GetModel();
                GC.KeepAlive(this);
                return pStyle;
            }
        }

        /// <summary>
        /// Combines rather than replaces, so one entry per non-null command assignment accumulates
        /// until DestroyManagedState clears the field.
        /// </summary>
        protected void RegisterCommandDestroyer(Action<ICommand> setter)
        {
            this.m_CommandDestroyer = (Action<ICommand>) Delegate.Combine(this.m_CommandDestroyer, setter);
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // With disposing false nothing is released. With true, each step sits in the finally
            // of the previous one, so a throw in the destroyers or the observer release still lets
            // the later releases run.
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
            // Commands are cleared before child properties, and the native model is reset after
            // both. Setting m_CommandDestroyer to null makes a second call skip the commands,
            // while the property destroyers run again with null.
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
    }
}
