using System;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public sealed partial class StepMethodObserverHandle : IDisposable
{
    unsafe NativeLayouts.NativeRecord15* pPtr;

    /// <summary>
    /// Replaces the native listener for step method changes; pass null to detach.
    /// </summary>
    public unsafe void reset(ManagedUI.Interop.NativeStepMethodListener* ptr)
    {
        Module1.mvb(this.pPtr, ptr);
        GC.KeepAlive(this);
    }

    [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Explicit disposal releases the handle; the finalizer route calls FinalizeHandle instead.
        if (disposing)
        {
            ReleaseHandle();
        }
        else
        {
            FinalizeHandle();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);

        GC.KeepAlive(this);
    }
}
