/*
 * Owns one native observer record created from a model pointer and frees it when the handle is
 * disposed or finalized. reset hands the record a new observer target through NativeMethods.
 * Dispose and the finalizer share the DestroyPointer path, and Dispose suppresses finalization so
 * the finalizer does not free the record again.
 */
using System;
using System.Runtime.ExceptionServices;
using ManagedUI.Interop;
using NativeLayouts;

public sealed partial class ModelObserverHandle : IDisposable
{
    private unsafe RawRecord107* pPtr;

    public unsafe ModelObserverHandle(void* model)
    {
        this.pPtr = NativeRecords.NewObserverRecord<RawRecord107>(model);
    }

    private unsafe void DestroyPointer() => this.pPtr = NativeRecords.FreeObserverRecord(this.pPtr);

    private void FinalizePointer() => this.DestroyPointer();

    public unsafe void reset(ModelObserverTarget* ptr)
    {
        NativeMethods.ResetModelObserver(this.pPtr, ptr);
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

    ~ModelObserverHandle()
    {
        this.Dispose(false);
    }
}
