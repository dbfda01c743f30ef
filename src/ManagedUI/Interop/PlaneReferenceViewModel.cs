/*
 * Wraps a plane reference for the UI with the same disposal layering as the other reference view
 * models: a one-shot flag on explicit dispose, an empty unsafe hook on finalization, and the base
 * reached from a finally on both paths.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using MCCoreBase.Interop.Planes;

namespace ManagedUI.Interop
{
    public class PlaneReferenceViewModel : PlaneReferenceViewModelBase, IDisposable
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
            // disposing is false only on the finalizer path, where this override touches no
            // managed state.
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
