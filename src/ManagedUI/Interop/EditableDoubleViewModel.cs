/*
 * A thin view model over a native editable double: the pointer goes straight to the base, and
 * disposal simply forwards the flag.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace ManagedUI.Interop
{
    public class EditableDoubleViewModel : EditableDoubleViewModelBase
    {
        public unsafe EditableDoubleViewModel(IEditableDouble* model) : base(model) { }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The empty try only places base.Dispose(true) in a finally, and the finalizer path
            // calls the base directly.
            if (disposing)
            {
                try
                {
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }
    }
}
