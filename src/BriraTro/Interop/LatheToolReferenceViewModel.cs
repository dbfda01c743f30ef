/*
 * Wraps a lathe tool reference for the managed UI, adding only a disposed flag and the two-path
 * dispose override to the base. Explicit disposal sets the flag and then always reaches the base;
 * finalization skips the managed cleanup.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ManagedUI.Interop;

namespace BriraTro.Interop
{
    public class LatheToolReferenceViewModel : LatheToolReferenceViewModelBase, IDisposable
    {
        private bool m_IsDisposed;

        void Cleanup()
        {
            // A repeat call returns here, so the flag is set once however often Dispose runs.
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
