/*
 * Serves as the base for view models over one native editable insert-depth-type object. The
 * constructor wraps the pointer in a model handle and attaches an observer that calls
 * RaisePropertyChanged with "Value", and RawNativeModel later hands that pointer to derived
 * classes. Dispose(true) runs the registered command setters with null, then the property
 * destroyers, and resets the model handle. It then disposes the observer handle and the model
 * handle inside nested finally blocks. Error reporting is inert: GetErrors returns null and
 * HasErrors is never assigned.
 */
namespace ManagedUI.Interop
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.ExceptionServices;
    using System.Windows.Input;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class AdvancedNativeViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        protected readonly AdvancedNativeModelHandle m_spNativeModel;
        private readonly AdvancedModelObserverHandle m_spModelObserverImpl;
        private bool m_IsDisposed;
        private Action<ICommand> m_CommandDestroyer;
        /// <summary>
        /// The list is typed as Delegate so entries can be Actions over different parameter types,
        /// which is why they are invoked through DynamicInvoke.
        /// </summary>
        private readonly List<Delegate> m_PropertyDestroyers = new List<Delegate>();

        public unsafe AdvancedNativeViewModelBase(IToolpathLatheBAxisAdvancedMotionControl.IEditableMaxInsertDepthType* model)
        {
            this.m_spNativeModel = new AdvancedNativeModelHandle(model);
            this.m_spModelObserverImpl = new AdvancedModelObserverHandle(model);
            // Native change notifications arrive as RaisePropertyChanged("Value"), which matches
            // the Value property that derived classes expose.
            this.m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeModelObserver>(this.RaisePropertyChanged, "Value"));
        }

        public System.Collections.IEnumerable GetErrors(string propertyName) => null;

        private void InternalDispose()
        {
            // The combined delegate calls each registered command setter with null, in
            // registration order. Nulling the field afterwards makes a repeated dispose skip this
            // step.
            if (this.m_CommandDestroyer != null)
            {
                this.m_CommandDestroyer(null);
                this.m_CommandDestroyer = null;
            }
            foreach (Delegate @delegate in this.m_PropertyDestroyers)
            {
                // new object[1] is an array holding a single null, so each destroyer receives null
                // as its only argument.
                @delegate.DynamicInvoke(new object[1]);
            }
            this.m_spNativeModel.reset();
            if (!this.m_IsDisposed)
            {
                this.m_IsDisposed = true;
            }
        }

        public virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public void RaiseErrorsChanged(string propertyName)
        {
            EventHandler<DataErrorsChangedEventArgs> handler = this.ErrorsChanged;
            if (handler != null)
            {
                handler(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        protected void RegisterCommandDestroyer(Action<ICommand> setter)
        {
            // Delegate.Combine with a null first operand returns setter itself. Later calls append
            // to the chain, so one invocation runs every registered setter.
            this.m_CommandDestroyer = (Action<ICommand>) Delegate.Combine(this.m_CommandDestroyer, setter);
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // The nested finally blocks make sure the observer handle and then the model
                    // handle are disposed even when a setter or the reset throws.
                    this.InternalDispose();
                }
                finally
                {
                    try
                    {
                        this.m_spModelObserverImpl.Dispose();
                    }
                    finally
                    {
                        this.m_spNativeModel.Dispose();
                    }
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Events
        public virtual event PropertyChangedEventHandler PropertyChanged;

        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        // Properties
        public virtual bool HasErrors { get; }

        public unsafe IToolpathLatheBAxisAdvancedMotionControl.IEditableMaxInsertDepthType* RawNativeModel
        {
            get
            {
                IToolpathLatheBAxisAdvancedMotionControl.IEditableMaxInsertDepthType* typePtr = this.m_spNativeModel.get();
                // KeepAlive keeps this object reachable until the pointer has been read, so
                // garbage collection cannot reclaim it during the read.
                GC.KeepAlive(this);
                return typePtr;
            }
        }
    }
}
