/*
 * Base view model for the native trapezoidal thread shape, with a single destroyer type for
 * EditableDoubleViewModel children. The constructor creates the handle and observer-handle owners
 * for one model and installs an observer bound to RaisePropertyChanged. The trapezoid view model's
 * five dimension setters register their destroyers here. Dispose(true) replays them with null,
 * resets the native model through the handle, then frees the observer and the handle in that
 * order.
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
    public partial class TrapezoidalNativeViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        private PropertyChangedEventHandler m_PropertyChanged;
        private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;
        /// <summary>
        /// Read through GetNativeModel, and reset during DestroyManagedState before it is disposed.
        /// </summary>
        protected readonly TrapezoidalNativeHandle m_spNativeModel;
        private readonly TrapezoidalObserverHandle m_spModelObserverImpl;
        private bool m_IsDisposed;
        private Action<ICommand> m_CommandDestroyer;
        /// <summary>
        /// Only RegisterPropertyDestroyer adds to this list, so every entry is an
        /// Action&lt;EditableDoubleViewModel&gt;.
        /// </summary>
        private readonly List<Delegate> m_PropertyDestroyers = new List<Delegate>();

        public unsafe TrapezoidalNativeViewModelBase(IToolpathLatheThreadCustomShapeParametricTrapezoidal* model)
        {
            this.m_spNativeModel = new TrapezoidalNativeHandle(model);
            this.m_spModelObserverImpl = new TrapezoidalObserverHandle(model);
            // The observer handle is created first, and reset then installs the argument that
            // CreateObserver builds around RaisePropertyChanged.
            this.m_spModelObserverImpl.reset(NativeRecords.CreateObserver<TrapezoidalModelObserverImpl>(this.RaisePropertyChanged, string.Empty));
        }

        public virtual bool HasErrors { get; }

        public System.Collections.IEnumerable GetErrors(string propertyName) => null;

        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Synchronized locks this instance so that concurrent add and remove calls do not
                // lose a handler.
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
            // The trapezoid view model's setters call this with the property's name after swapping
            // a child.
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

        public unsafe IToolpathLatheThreadCustomShapeParametricTrapezoidal* RawNativeModel
        {
            get
            {
                // KeepAlive keeps this owner reachable until the native pointer has been read from
                // the handle.
                IToolpathLatheThreadCustomShapeParametricTrapezoidal* pTrap = this.m_spNativeModel.GetNativeModel();
                GC.KeepAlive(this);
                return pTrap;
            }
        }

        /// <summary>
        /// Called from each non-null child setter. Replaying the entry with null at disposal nulls
        /// that property and disposes the replaced child.
        /// </summary>
        protected void RegisterPropertyDestroyer(Action<EditableDoubleViewModel> setter)
        {
            this.m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Nested finally blocks run the managed destroyers, then dispose the observer handle,
            // then the model handle, each step running even if an earlier one throws. With
            // disposing false nothing is released.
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
            // The null-conditional call makes a null command delegate a no-op.
            this.m_CommandDestroyer?.Invoke(null);
            this.m_CommandDestroyer = null;
            foreach (var del in this.m_PropertyDestroyers)
            {
                del.DynamicInvoke(new object[] { null });
            }
            // Runs after every child setter has received null, so the children are cleared before
            // the native model is reset.
            this.m_spNativeModel.reset();
            if (!this.m_IsDisposed)
            {
                this.m_IsDisposed = true;
            }
        }

        public void RaiseErrorsChanged(string propertyName)
        {
            this.raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

    }
}
