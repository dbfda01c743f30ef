/*
 * Adds the shared dispose override and a one-shot disposed flag to the entity reference base.
 * Explicit disposal marks the flag and then reaches the base from a finally, while the finalizer
 * path runs only the empty unsafe hook first.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace ManagedUI.Interop
{
    public class EntityReferenceViewModel : EntityReferenceViewModelBase, IDisposable
    {
        private bool m_IsDisposed;

        void Cleanup()
        {
            // Later calls return here, so the flag is set exactly once.
            if (m_IsDisposed) return;

            m_IsDisposed = true;
        }

        void ReleaseUnsafeResources()
        {

        }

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
