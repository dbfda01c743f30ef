/*
 * Holds one flag for a delete confirmation prompt and reports its changes to bound listeners
 * through INotifyPropertyChanged. Setting IsHiddenForSession passes through RaisePropertyChanged
 * to raise_PropertyChanged, which calls the PropertyChanged handlers. Disposal only marks the
 * instance as disposed.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BriraTro.Interop
{
    public class DeletePresetShapeConfirmationViewModel : INotifyPropertyChanged, IDisposable
    {
        private bool m_IsHiddenForSession;
        private bool m_IsDisposed;

        public virtual event PropertyChangedEventHandler PropertyChanged;

        public DeletePresetShapeConfirmationViewModel()
        {
            m_IsHiddenForSession = false;
            m_IsDisposed = false;
        }

        private void OnDispose()
        {
            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
            }
        }

        private void OnFinalize()
        {
        }

        [SpecialName]
        protected virtual void raise_PropertyChanged(object obj, PropertyChangedEventArgs e)
        {
            // Reading the event into a local first means a handler removed on another thread after
            // the null check cannot make the call fail.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(obj, e);
            }
        }

        public virtual void RaisePropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public bool IsHiddenForSession
        {
            // U1 marshals the bool as one byte.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_IsHiddenForSession; }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // Assigning the current value returns without raising a notification.
                if (value!=m_IsHiddenForSession)
                {
                    m_IsHiddenForSession = value;
                    RaisePropertyChanged("IsHiddenForSession");
                }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // A call with disposing false leaves the flag unchanged.
            if (disposing)
            {
                if (!m_IsDisposed)
                {
                    m_IsDisposed = true;
                }
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed once the explicit dispose has run.
            GC.SuppressFinalize(this);
        }
    }
}
