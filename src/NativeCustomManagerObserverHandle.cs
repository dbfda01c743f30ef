/*
 * Owns a native observer record built around an untyped model pointer; reset connects it to a
 * given native observer callback, and disposal frees the record.
 */
using System;

public sealed unsafe partial class NativeCustomManagerObserverHandle : global::System.IDisposable
{
    #region
    /// <summary>A pointer to the native holder.</summary>
    private NativeLayouts.NativeRecord13* pPtr;

    public unsafe NativeCustomManagerObserverHandle(void* model)
    {
        this.pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord13>(model);
    }

    /// <summary>
    /// The result of FreeObserverRecord is written back into pPtr.
    /// </summary>
    private unsafe void DestroyNative() => this.pPtr = NativeRecords.FreeObserverRecord(this.pPtr);

    private void FinalizeNative() => this.DestroyNative();

    /// <summary>Resets the pointer to this object (reconnects this object to a new C++ object).</summary>
    /// <param name="a_pPtr">The pointer being connected to.</param>
    public void reset(ManagedUI.Interop.NativeModelObserverCallback* a_pPtr)
    {
        // pPtr must still refer to the record allocated in the constructor, so reset belongs
        // before Dispose.
        NativeFunctions.ResetCustomManagerObserver(this.pPtr, a_pPtr);
        global::System.GC.KeepAlive(this);
    }

    [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
        // Explicit disposal and finalization both free the record through DestroyNative.
        if (disposing)
        {
            DestroyNative();
        }
        else
        {
            FinalizeNative();
        }
    }

    #pragma warning disable 0465
    public void Dispose()
    {
        this.Dispose(true);
        // Finalization is suppressed because the record was freed just above.
        global::System.GC.SuppressFinalize(this);
        global::System.GC.KeepAlive(this);
    }
    #pragma warning restore 0465
    #endregion
}
