/*
 * Wraps a native editable double in a miscellaneous-value view model and hands the pointer to the
 * base unchanged. Disposal runs an empty hook for the chosen path and then forwards the flag to
 * the base from a finally, so the base is reached even if a hook throws.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ManagedUI.Interop;
using MCCoreBase.Interop.Toolpath;

namespace BriraTro.Interop
{
    public class MiscellaneousRealViewModel : MiscellaneousRealViewModelBase
    {
        public unsafe MiscellaneousRealViewModel(IEditableDouble* model) : base(model) { }

        private bool m_IsDisposed;

        void Cleanup()
        {

        }

        void ReleaseUnsafeResources()
        {

        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // True on an explicit dispose and false from a finalizer, where this override touches
            // no managed members.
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
