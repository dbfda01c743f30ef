/*
 * Base view model for a native rough-motion-control model. It owns a handle to the native model
 * and an observer handle whose listener forwards native change notifications into
 * RaisePropertyChanged, so bindings hear about changes made on the native side. Derived view
 * models register lambdas that reassign their child properties and commands. Dispose(true) replays
 * those lambdas with null so each child is cleared and disposed, resets the native model handle,
 * then disposes the observer handle and finally the model handle. The error interface reports
 * nothing: GetErrors returns null and HasErrors is never set here.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Security;

namespace ManagedUI.Interop
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class NativeModelViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        #region Fields

        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the event to a local first, so a handler removed between the null check and the
        /// call cannot cause a null invocation.
        /// </summary>
        protected virtual void raise_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            var eh = PropertyChanged;
            if (null != eh)
                eh(sender, e);
        }


        /// <summary>
        /// The constructor passes this method as the callback for native notifications, so it runs
        /// from the native listener as well as from property setters.
        /// </summary>
        public virtual void RaisePropertyChanged(string propertyName)
        {
            var e = new PropertyChangedEventArgs(propertyName);
            raise_PropertyChanged(this, e);
        }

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

        /// <summary>
        /// Owns the native record that points at the model; RawNativeModel reads through it.
        /// </summary>
        protected readonly global::RoughMotionControlNativeHandle m_spNativeModel;
        /// <summary>
        /// A separate record for the observer. Dispose releases it before m_spNativeModel.
        /// </summary>
        readonly global::RoughMotionControlObserverHandle m_spModelObserverImpl;
        bool m_IsDisposed = false;
        /// <summary>
        /// A multicast delegate built by RegisterCommandDestroyer; invoking it once with null
        /// clears every registered command.
        /// </summary>
        Action<System.Windows.Input.ICommand> m_CommandDestroyer = null;
        /// <summary>
        /// Holds delegates of different Action&lt;T&gt; types, so they are stored as Delegate and
        /// invoked late-bound.
        /// </summary>
        readonly System.Collections.Generic.List<Delegate> m_PropertyDestroyers = new System.Collections.Generic.List<Delegate>();

        /// <summary>
        /// Builds both handles for the same model, then installs a listener made by
        /// NativeRecords.CreateObserver that calls RaisePropertyChanged. The second argument is an
        /// empty string here, whereas the step-method base passes "Value".
        /// </summary>
        public unsafe NativeModelViewModelBase(global::IToolpathLatheThreadCustomRoughMotionControl* model)
        {
            m_spNativeModel = new global::RoughMotionControlNativeHandle(model);
            m_spModelObserverImpl = new global::RoughMotionControlObserverHandle(model);
            m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeModelListener>(RaisePropertyChanged, string.Empty));
        }

        /// <summary>
        /// A get-only auto-property never assigned here, so it reads false unless a derived type
        /// overrides it.
        /// </summary>
        public virtual bool HasErrors { get; }

        /// <summary>
        /// Returns null for every property name, so no validation errors are ever reported from
        /// this class.
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName) => null;

        #endregion

        #region Initialization
        /// <summary>
        /// The field is cleared after invoking, so a second Dispose(true) does not run the command
        /// destroyers again.
        /// </summary>
        unsafe void Initialize_ReleaseModelImpl()
        {
            {
                var action = m_CommandDestroyer;
                if (null != action)
                {
                    action(null);
                    m_CommandDestroyer = null;
                }
            }
        }

        /// <summary>
        /// Each stored setter is called with null through DynamicInvoke, which clears its property
        /// and disposes the child it held. An exception thrown inside a setter reaches the caller
        /// wrapped in TargetInvocationException. The list is not emptied, so a repeat call replays
        /// the setters, and they then do nothing because the properties are already null.
        /// </summary>
        unsafe void Initialize_FinalizeModelImpl()
        {
            foreach(var p in m_PropertyDestroyers)
            p.DynamicInvoke(new object[] { null });

            // The native reset comes after the child view models have been released by the loop
            // above.
            m_spNativeModel.reset();

            // Reset flag to indicate we've been called
            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
            }
        }
        #endregion

        #region Swigged interface 

        public unsafe global::IToolpathLatheThreadCustomRoughMotionControl* RawNativeModel
        {
            get
            {
                var ptr = m_spNativeModel.GetModel();
                GC.KeepAlive(this);
                return ptr;
            }
        }
        #endregion

        #region Properties (Data/Logic)
        /// <summary>
        /// All the typed Register*Setter overloads append to the same list; they differ only in the
        /// lambda parameter type they accept.
        /// </summary>
        protected void RegisterDoubleSetter(System.Action<EditableDoubleViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }
        protected void RegisterIntSetter(System.Action<EditableIntViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }
        protected void RegisterStepMethodSetter(System.Action<BriraTro.Interop.ToolpathLatheThreadCustomRoughMotionControlViewModel.EditableStepMethodViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }
        protected void RegisterCutDepthSetter(System.Action<BriraTro.Interop.ToolpathLatheThreadCustomRoughMotionControlViewModel.EditableCutDepthMethodViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }
        protected void RegisterStockToLeaveSetter(System.Action<BriraTro.Interop.ToolpathLatheStockToLeaveViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }
        protected void RegisterFeedsAndSpeedsSetter(System.Action<BriraTro.Interop.ToolpathLatheFeedsAndSpeedsViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Commands are chained into one field with Delegate.Combine, not added to the list, and
        /// Initialize_ReleaseModelImpl clears them.
        /// </summary>
        protected void RegisterCommandDestroyer(System.Action<global::System.Windows.Input.ICommand> setter)
        {
            m_CommandDestroyer = (Action<global::System.Windows.Input.ICommand>) Delegate.Combine(m_CommandDestroyer, setter);
            GC.KeepAlive(this);
        }
        #endregion

        #region Dispose management
        /// <summary>
        /// Teardown order: commands first, then child properties and the native reset, then the
        /// observer handle, then the model handle. The nested finally blocks make each later step
        /// run even if an earlier one throws. When disposing is false, nothing is done.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                unsafe
                {
                    try
                    {
                        Initialize_ReleaseModelImpl();
                        Initialize_FinalizeModelImpl();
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
        }

        /// <summary>
        /// GC.SuppressFinalize stops the runtime from finalizing this object once it has been
        /// disposed here.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion

    }

}
