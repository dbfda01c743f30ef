/*
 * Applies the structure of the feed-rate-unit base to a native parametric rope of a custom thread
 * shape. It holds a model handle and an observer handle wired to RaisePropertyChanged, and at
 * disposal it runs registered setters with null. Here derived classes register
 * EditableDoubleViewModel setters as property destroyers, and the observer is given an empty
 * property name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

namespace ManagedUI.Interop
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class ParametricRopeViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        protected readonly NativeParametricRopeHandle m_spNativeModel;
        private readonly NativeRopeObserverHandle m_spModelObserverImpl;
        private bool m_IsDisposed;
        private Action<ICommand> m_CommandDestroyer;
        private readonly List<Delegate> m_PropertyDestroyers;

        public unsafe ParametricRopeViewModelBase(global::IToolpathLatheThreadCustomShapeParametricRope* model)
        {
            m_spNativeModel = new NativeParametricRopeHandle(model);
            m_PropertyDestroyers = new List<Delegate>();
            m_spModelObserverImpl = new NativeRopeObserverHandle(model);
            // The name passed is string.Empty; by the INotifyPropertyChanged convention an empty
            // name tells bindings that every property may have changed.
            m_spModelObserverImpl.reset(NativeRecords.CreateObserver<RopeModelObserverImpl>(RaisePropertyChanged, string.Empty));
        }

        public virtual bool HasErrors { get; }

        public System.Collections.IEnumerable GetErrors(string propertyName) => null;

        private void ReleaseNativeModel()
        {
            Action<ICommand> commandDestroyer = m_CommandDestroyer;
            if (commandDestroyer != null)
            {
                commandDestroyer(null);
                m_CommandDestroyer = null;
            }
            // Each destroyer added through RegisterPropertyDestroyer receives null, so its setter
            // clears the property; the list itself is left in place.
            foreach (Delegate propertyDestroyer in m_PropertyDestroyers)
            {
                propertyDestroyer.DynamicInvoke(new object[] { null });
            }
            // The reset comes after the setters, so the children are cleared before the handle's
            // native reset.
            m_spNativeModel.reset();
            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
            }
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;

        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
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

        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            EventHandler<DataErrorsChangedEventArgs> handler = ErrorsChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public unsafe global::IToolpathLatheThreadCustomShapeParametricRope* RawNativeModel
        {
            get { return m_spNativeModel.GetModel(); }
        }

        /// <summary>
        /// Kept in a Delegate list and later called through DynamicInvoke with one null argument;
        /// only EditableDoubleViewModel setters can be added here.
        /// </summary>
        protected void RegisterPropertyDestroyer(Action<EditableDoubleViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
        }

        #region Disposable Pattern Implementation
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // The finalizer path returns at once; the observer and model handles are freed only on
            // Dispose(true).
            if (!disposing)
            {
                return;
            }
            try
            {
                // ReleaseNativeModel runs first; the nested finally blocks then dispose the
                // observer handle and the model handle in that order, even if an earlier step
                // throws.
                ReleaseNativeModel();
            }
            finally
            {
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
            // SuppressFinalize follows because Dispose(true) has already done all the releasing
            // this class does.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        public void RaiseErrorsChanged(string propertyName)
        {
            raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }
    }
}
