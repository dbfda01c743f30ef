/*
 * Two owning wrappers around native records: one holds the tool-display model record, the other
 * the model observer record. Each allocates its record in the constructor through NativeRecords.
 * Each frees it through DestroyHandle, which stores the value returned by the free call back into
 * the pointer. Both Dispose paths end in DestroyHandle, and reset forwards the record to
 * NativeModule.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

/// <summary>Smart pointer that owns the native tool display record.</summary>  
public sealed unsafe partial class NativeToolDisplayHandle : global::System.IDisposable
{
    private NativeLayouts.RawRecord93* pPtr;

    public unsafe NativeToolDisplayHandle(IToolpathLatheToolDisplay* model)
    {
        pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord93>(model);
    }

    private unsafe void DestroyHandle() => pPtr = NativeRecords.FreeModelRecord(pPtr);

    private void FinalizeHandle() => DestroyHandle();

    public IToolpathLatheToolDisplay* GetDisplay()
    {
        // The record's first pointer-sized field holds the display interface pointer. GC.KeepAlive
        // keeps this wrapper reachable until the read is done.
        IToolpathLatheToolDisplay* display = *(IToolpathLatheToolDisplay**)pPtr;
        GC.KeepAlive(this);
        return display;
    }

    [SpecialName]
    public IToolpathLatheToolDisplay* op_MemberSelection()
    {
        IToolpathLatheToolDisplay* display = *(IToolpathLatheToolDisplay**)pPtr;
        GC.KeepAlive(this);
        return display;
    }

    public void reset()
    {
        NativeModule.ResetToolDisplay(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool isDisposing)
    {
        // Explicit disposal and finalization free the record the same way, because FinalizeHandle
        // only calls DestroyHandle.
        if (isDisposing)
        {
            DestroyHandle();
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

/// <summary>Smart pointer that owns the native model observer record.</summary>  
public sealed unsafe partial class NativeToolDisplayObserverHandle : global::System.IDisposable
{
    private NativeLayouts.NativeRecord41* pPtr;

    public unsafe NativeToolDisplayObserverHandle(void* model)
    {
        pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord41>(model);
    }

    private unsafe void DestroyHandle() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

    private void FinalizeHandle() => DestroyHandle();

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool isDisposing)
    {
        if (isDisposing)
        {
            DestroyHandle();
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

    /// <summary>
    /// Installs a new observer into the record. ToolDisplayViewModelBase passes one whose callback
    /// raises its PropertyChanged.
    /// </summary>
    public void reset(ManagedUI.Interop.NativeModelObserver* ptr)
    {
        NativeModule.ResetModelObserver(pPtr, ptr);
        GC.KeepAlive(this);
    }
}
