/*
 * Base view model that ties a managed object to one native editable feed-rate-unit model. It keeps
 * a handle to the model and a second handle to a native observer that is given
 * RaisePropertyChanged. Derived editors register setters that are called with null during
 * disposal, and both handles are then released in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

namespace ManagedUI.Interop
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class FeedRateUnitViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        protected readonly NativeRetractFeedRateUnitHandle m_spNativeModel;
        private readonly NativeRetractFeedRateUnitObserverHandle m_spModelObserverImpl;
        private bool m_IsDisposed;
        private Action<ICommand> m_CommandDestroyer;
        private readonly List<Delegate> m_PropertyDestroyers;

        public unsafe FeedRateUnitViewModelBase(global::IToolpathLatheThreadRetractMotion.IEditableFeedRateUnit* model)
        {
            m_spNativeModel = new NativeRetractFeedRateUnitHandle(model);
            m_PropertyDestroyers = new List<Delegate>();
            m_spModelObserverImpl = new NativeRetractFeedRateUnitObserverHandle(model);
            // The observer is created last, after both handles exist, and receives this instance's
            // RaisePropertyChanged together with the name "Value".
            m_spModelObserverImpl.reset(NativeRecords.CreateObserver<RetractFeedRateUnitObserver>(RaisePropertyChanged, "Value"));
        }

        /// <summary>
        /// Error reporting is inert: no errors are returned, and HasErrors, having no setter, stays
        /// false.
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName) => null;

        private void ReleaseNativeModel()
        {
            Action<ICommand> commandDestroyer = m_CommandDestroyer;
            if (commandDestroyer != null)
            {
                // The combined delegate runs every registered command setter with null, each
                // disposing its command; clearing it afterwards keeps a second release from
                // running them again.
                commandDestroyer(null);
                m_CommandDestroyer = null;
            }
            foreach (Delegate propertyDestroyer in m_PropertyDestroyers)
            {
                // DynamicInvoke passes a single null argument to each destroyer; an exception
                // thrown inside one arrives wrapped in TargetInvocationException.
                propertyDestroyer.DynamicInvoke(new object[] { null });
            }
            m_spNativeModel.reset();
            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
            }
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;

        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Copying to a local keeps a concurrent unsubscribe from nulling the handler between
            // the check and the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public virtual void RaisePropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual bool HasErrors { get; }

        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            EventHandler<DataErrorsChangedEventArgs> handler = ErrorsChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public void RaiseErrorsChanged(string propertyName)
        {
            raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

        public unsafe global::IToolpathLatheThreadRetractMotion.IEditableFeedRateUnit* RawNativeModel
        {
            get { return m_spNativeModel.GetModel(); }
        }

        protected void RegisterCommandDestroyer(Action<ICommand> setter)
        {
            m_CommandDestroyer += setter;
        }

        #region Disposable Pattern Implementation
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // The finalizer path does nothing here; the native records are released only through
            // an explicit Dispose.
            if (!disposing)
            {
                return;
            }
            try
            {
                ReleaseNativeModel();
            }
            finally
            {
                // Nested finally blocks make the observer handle and then the model handle each
                // get disposed even if the step before them throws.
                try
                {
                    m_spModelObserverImpl.Dispose();
                }
                finally
                {
                    m_spNativeModel.Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
