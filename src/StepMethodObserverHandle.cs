/*
 * Step-method counterpart of RoughMotionControlObserverHandle. It allocates an observer record for
 * the model, attaches a listener through NativeFunctions.ResetStepMethodObserver, and frees the
 * record with FreeObserverRecord on either Dispose path. NativeStepMethodViewModelBase installs
 * the listener in its constructor and disposes this handle before its model handle.
 */
using System;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public sealed partial class StepMethodObserverHandle : IDisposable
{
    unsafe NativeLayouts.NativeRecord15* pPtr;

    public unsafe StepMethodObserverHandle(void* model)
    {
        this.pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord15>(model);
    }

    private unsafe void ReleaseHandle() => this.pPtr = NativeRecords.FreeObserverRecord(this.pPtr);

    private void FinalizeHandle() => this.ReleaseHandle();

    /// <summary>
    /// Receives the listener pointer that NativeRecords.CreateObserver produced in
    /// NativeStepMethodViewModelBase.
    /// </summary>
    public unsafe void reset(ManagedUI.Interop.NativeStepMethodListener* ptr)
    {
        NativeFunctions.ResetStepMethodObserver(this.pPtr, ptr);
        GC.KeepAlive(this);
    }

    [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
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
