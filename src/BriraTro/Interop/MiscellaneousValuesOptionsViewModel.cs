/*
 * Adds two settable commands and the shared dispose override to the miscellaneous values options
 * view model. Explicit disposal sets a one-shot flag before the base disposes, and the finalizer
 * path only calls the empty unsafe hook.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;
using ManagedUI.Interop;

namespace BriraTro.Interop
{
    public class MiscellaneousValuesOptionsViewModel : MiscellaneousValuesOptionsViewModelBase, IDisposable
    {
        private bool m_IsDisposed;

        void Cleanup()
        {
            if (m_IsDisposed) return;

            m_IsDisposed = true;
        }

        void ReleaseUnsafeResources()
        {

        }

        /// <summary>
        /// These are plain auto-properties: an assigned command is stored as given, raises no
        /// change notification and is not disposed by this class.
        /// </summary>
        public ICommand SetToPostValuesCommand { get; set; }

        public ICommand SetToOperationDefaultsCommand { get; set; }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Cleanup();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                try
                {
                    ReleaseUnsafeResources();
                }
                finally
                {
                    base.Dispose(false);
                }
        }
    }
}
