/*
 * Adds a disposed flag and the common two-path dispose override to the canned text option
 * reference base. Explicit disposal sets the flag once and then defers to the base, while
 * finalization runs only the empty unsafe hook before the base.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace ManagedUI.Interop
{
    public class CannedTextOptionReferenceViewModel : CannedTextOptionReferenceViewModelBase, IDisposable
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

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The finally makes sure the base receives the same flag whichever hook ran.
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
