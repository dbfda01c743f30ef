/*
 * Base view model for a native editable step-method. It holds a handle to the step-method model
 * and an observer handle whose listener reports native changes through RaisePropertyChanged, set
 * up with the name "Value". Derived types register command destroyers. Dispose(true) runs
 * ReleaseModelImpl, which clears commands and registered properties and resets the native handle,
 * then disposes the observer handle and the model handle in that order. It parallels
 * NativeModelViewModelBase but works with the step-method pointer type, and command and property
 * teardown share one method.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Security;

namespace ManagedUI.Interop
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class NativeStepMethodViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        #region Fields

        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Same copy-then-invoke guard as in NativeModelViewModelBase, so an unsubscribe racing the
        /// check cannot cause a null call.
        /// </summary>
        protected virtual void raise_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            var eh = PropertyChanged;
            if (null != eh)
                eh(sender, e);
        }


        /// <summary>
        /// Serves both as the native listener's callback and as the notifier for derived setters.
        /// </summary>
        public virtual void RaisePropertyChanged(string propertyName)
        {
            var e = new PropertyChangedEventArgs(propertyName);
            raise_PropertyChanged(this, e);
        }

        /// <summary>
        /// Never assigned here, so it reads false unless overridden.
        /// </summary>
        virtual public bool HasErrors { get; }

        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        protected virtual void raise_ErrorsChanged(Object sender, DataErrorsChangedEventArgs e)
        {
            var eh = ErrorsChanged;
            if (null != eh)
                eh(sender, e);
        }


        public void RaiseErrorsChanged(string propertyName)
        {
            var e = new DataErrorsChangedEventArgs(propertyName);
            raise_ErrorsChanged(this, e);
        }

        protected readonly global::EditableStepMethodNativeHandle m_spNativeModel;
        readonly global::StepMethodObserverHandle m_spModelObserverImpl;
        bool m_IsDisposed = false;
        /// <summary>
        /// Combined by RegisterCommandDestroyer into a single multicast delegate.
        /// </summary>
        Action<System.Windows.Input.ICommand> m_CommandDestroyer = null;
        readonly System.Collections.Generic.List<Delegate> m_PropertyDestroyers = new System.Collections.Generic.List<Delegate>();

        /// <summary>
        /// The observer handle must exist before reset is called on it, so both handles are built
        /// first. The listener receives "Value" rather than the empty string used by
        /// NativeModelViewModelBase.
        /// </summary>
        public unsafe NativeStepMethodViewModelBase(global::IToolpathLatheThreadCustomRoughMotionControl.IEditableStepMethod* model)
        {
            m_spNativeModel = new global::EditableStepMethodNativeHandle(model);
            m_spModelObserverImpl = new global::StepMethodObserverHandle(model);
            m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeStepMethodListener>(RaisePropertyChanged, "Value"));
        }

        /// <summary>
        /// Returns null for any property name, so no errors are surfaced.
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName) => null;

        #endregion

        #region Initialization
        /// <summary>
        /// Commands first, then registered properties, then the native reset. The command field is
        /// cleared so a second call skips it. The property list is kept, and replaying setters of
        /// the pattern used here with null changes nothing further.
        /// </summary>
        void ReleaseModelImpl()
        {
            var action = m_CommandDestroyer;
            if (null != action)
            {
                action(null);
                m_CommandDestroyer = null;
            }

            foreach (var p in m_PropertyDestroyers)
                p.DynamicInvoke(new object[] { null });

            m_spNativeModel.reset();

            // Reset flag to indicate we've been called
            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
            }
        }
        #endregion

        #region Swigged interface 

        public unsafe global::IToolpathLatheThreadCustomRoughMotionControl.IEditableStepMethod* RawNativeModel
        {
            get
            {
                var ptr = m_spNativeModel.GetStepMethod();
                GC.KeepAlive(this);
                return ptr;
            }
        }
        #endregion

        #region Properties (Data/Logic)
        /// <summary>
        /// Delegate.Combine appends each setter, so a single null invocation in ReleaseModelImpl
        /// clears every command.
        /// </summary>
        protected void RegisterCommandDestroyer(System.Action<global::System.Windows.Input.ICommand> setter)
        {
            m_CommandDestroyer = (Action<global::System.Windows.Input.ICommand>) Delegate.Combine(m_CommandDestroyer, setter);
            GC.KeepAlive(this);
        }
        #endregion

        #region Dispose management
        /// <summary>
        /// Teardown order: ReleaseModelImpl, then the observer handle, then the model handle. The
        /// nested finally blocks run each later step even if an earlier one throws, and nothing is
        /// done when disposing is false.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseModelImpl();
                }
                finally
                {
                    try
                    {
                        m_spModelObserverImpl.Dispose();
                    }
                    finally
                    {
                        try
                        {
                            m_spNativeModel.Dispose();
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
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion

    }

}
