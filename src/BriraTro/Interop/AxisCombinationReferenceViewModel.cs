/*
 * Wraps an axis-combination reference for the managed UI and layers its own disposal on the base
 * class's pattern. An explicit dispose marks the object disposed and then hands off to the base,
 * while the finalizer path runs only the empty unsafe-resource hook before the base.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ManagedUI.Interop;

namespace BriraTro.Interop
{
    public class AxisCombinationReferenceViewModel : AxisCombinationReferenceViewModelBase, IDisposable
    {
        /// <summary>
        /// Declaration order gives LowerLeft 0, UpperLeft 1, LowerRight 2 and UpperRight 3.
        /// </summary>
        public enum TurretLocation
        {
            LowerLeft,
            UpperLeft,
            LowerRight,
            UpperRight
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
            // The finally makes base.Dispose(true) run even if Cleanup throws.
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
