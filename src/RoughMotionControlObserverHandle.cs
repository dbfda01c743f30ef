/*
 * Owns the native observer record for a rough-motion-control model. The constructor allocates it
 * with NewObserverRecord, reset attaches a listener through
 * NativeFunctions.ResetRoughMotionControlObserver, and either Dispose path frees the record with
 * FreeObserverRecord. NativeModelViewModelBase creates it, calls reset once in its constructor,
 * and disposes it before the model handle.
 */
using System;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public sealed partial class RoughMotionControlObserverHandle : IDisposable
{
    unsafe NativeLayouts.NativeRecord16* pPtr;

    /// <summary>
    /// Takes an untyped pointer, so any model pointer converts to it implicitly.
    /// </summary>
    public unsafe RoughMotionControlObserverHandle(void* model)
    {
        this.pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord16>(model);
    }

    private unsafe void ReleaseHandle() => this.pPtr = NativeRecords.FreeObserverRecord(this.pPtr);

    private void FinalizeHandle() => this.ReleaseHandle();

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

    public unsafe void reset(ManagedUI.Interop.NativeModelListener* ptr)
    {
        NativeFunctions.ResetRoughMotionControlObserver(this.pPtr, ptr);
        GC.KeepAlive(this);
    }
}
