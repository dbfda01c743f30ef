/*
 * Wraps a canned text reference for the UI and declares the NC locations that
 * ToolpathCannedTextViewModel lists. It adds the shared dispose override with a one-shot disposed
 * flag, and the base is reached from a finally on both paths.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace ManagedUI.Interop
{
    public class CannedTextReferenceViewModel : CannedTextReferenceViewModelBase, IDisposable
    {
        /// <summary>
        /// Declaration order gives Before 0, With 1 and After 2, which is also the order
        /// NCLocations returns them in.
        /// </summary>
        public enum NCLocation
        {
            Before,
            With,
            After
        }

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
