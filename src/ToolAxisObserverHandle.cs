/*
 * Owns one native tool-axis observer record created from a model pointer. reset hands the record a
 * ToolAxisObserverTarget through NativeMethods.ResetToolAxisObserver. Dispose and the finalizer
 * free the record through the shared DestroyPointer path, and Dispose suppresses finalization.
 */
using System;
using System.Runtime.ExceptionServices;
using ManagedUI.Interop;
using NativeLayouts;

public sealed partial class ToolAxisObserverHandle : IDisposable
{
    private unsafe RawRecord106* pPtr;

    public unsafe ToolAxisObserverHandle(void* model)
    {
        this.pPtr = NativeRecords.NewObserverRecord<RawRecord106>(model);
    }

    private unsafe void DestroyPointer() => this.pPtr = NativeRecords.FreeObserverRecord(this.pPtr);

    private void FinalizePointer() => this.DestroyPointer();

    public unsafe void reset(ToolAxisObserverTarget* ptr)
    {
        NativeMethods.ResetToolAxisObserver(this.pPtr, ptr);
        // KeepAlive keeps this handle reachable until the native call returns, so its finalizer
        // cannot free the record during the call.
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose(bool disposing)
    {
        if (disposing)
        {
            this.DestroyPointer();
        }
        else
        {
            this.FinalizePointer();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    ~ToolAxisObserverHandle()
    {
        this.Dispose(false);
    }
}
