/*
 * Base for the buttress view model. It owns the native model handle and an observer handle, and it
 * supplies property-change and data-error notification. The constructor wraps the model pointer in
 * both handles, then connects an observer that is given RaisePropertyChanged as its callback.
 * Derived classes register property setters through RegisterPropertyDestroyer. Dispose calls each
 * setter with null, resets the native model, and then disposes the observer handle before the
 * native handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

namespace ManagedUI.Interop
{
    /// <summary>
    /// Encapsulates the methods to manipulate the custom shape parametric buttress model
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public unsafe partial class ButtressViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        protected readonly ButtressNativeHandle m_spNativeModel;
        private readonly ButtressObserverHandle m_spModelObserverImpl;

        private bool m_IsDisposed = false;

        private Action<ICommand> m_CommandDestroyer = null;
        private readonly List<Delegate> m_PropertyDestroyers = new List<Delegate>();

        /// <summary>
        /// The native handle is created before the observer handle. The observer is attached only
        /// after both exist, because reset acts on the observer handle's record.
        /// </summary>
        public unsafe ButtressViewModelBase(IToolpathLatheThreadCustomShapeParametricButtress* model)
        {
            m_spNativeModel = new ButtressNativeHandle(model);
            m_spModelObserverImpl = new ButtressObserverHandle(model);
            m_spModelObserverImpl.reset(NativeRecords.CreateObserver<ButtressModelObserverImpl>(RaisePropertyChanged, string.Empty));
        }

        public virtual bool HasErrors { get; }

        /// <summary>
        /// Returns null for every property name.
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName) => null;

        public virtual event PropertyChangedEventHandler PropertyChanged;

        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public virtual void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            EventHandler<DataErrorsChangedEventArgs> handler = ErrorsChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public IToolpathLatheThreadCustomShapeParametricButtress* RawNativeModel
        {
            get { var nativeModel = m_spNativeModel.GetNativeModel(); GC.KeepAlive(this); return nativeModel; }
        }

        /// <summary>
        /// Every call appends, including repeat calls for the same property. Dispose invokes the
        /// list in insertion order.
        /// </summary>
        protected void RegisterPropertyDestroyer(Action<EditableDoubleViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        #region Class Construction

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Dispose managed resources.
                    if (m_CommandDestroyer != null)
                    {
                        m_CommandDestroyer(null);
                        m_CommandDestroyer = null;
                    }
                    foreach (var who in m_PropertyDestroyers)
                    {
                        // Calls each registered Action<EditableDoubleViewModel> with null. In the
                        // derived setters this disposes the wrapper and raises PropertyChanged.
                        who.DynamicInvoke(new object[] { null });
                    }
                    // Runs after the properties are cleared, so the wrappers are already released
                    // when the native model is reset.
                    m_spNativeModel.reset();

                    if (!m_IsDisposed)
                    {
                        m_IsDisposed = true;
                    }
                }
                finally
                {
                    // The nested finally disposes the native handle even if disposing the observer
                    // handle throws. Both run even if clearing the properties threw.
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
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        public void RaiseErrorsChanged(string propertyName)
        {
            OnErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }
    }
}
