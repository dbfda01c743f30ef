/*
 * Owns a native record that wraps a rough-motion-control model pointer. NewModelRecord allocates
 * it in the constructor, and GetModel and op_MemberSelection read the pointer back from the
 * record's first 64-bit field. reset passes the record to
 * NativeFunctions.ResetRoughMotionControlModel, and both Dispose paths free it through
 * FreeModelRecord.
 */
using System;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public sealed partial class RoughMotionControlNativeHandle : IDisposable
{
    unsafe NativeLayouts.RawRecord68* pPtr;

    public unsafe RoughMotionControlNativeHandle(IToolpathLatheThreadCustomRoughMotionControl* model)
    {
        this.pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord68>(model);
    }

    /// <summary>
    /// pPtr takes FreeModelRecord's return value rather than keeping the freed address.
    /// </summary>
    private unsafe void ReleaseHandle() => this.pPtr = NativeRecords.FreeModelRecord(this.pPtr);

    private void FinalizeHandle() => this.ReleaseHandle();

    public unsafe IToolpathLatheThreadCustomRoughMotionControl* GetModel()
    {
        var ptr = *(long*)(this.pPtr);
        GC.KeepAlive(this);
        return (IToolpathLatheThreadCustomRoughMotionControl*)ptr;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public unsafe IToolpathLatheThreadCustomRoughMotionControl* op_MemberSelection()
    {
        // Performs the same read as GetModel.
        var ptr = *(long*)(this.pPtr);
        GC.KeepAlive(this);
        return (IToolpathLatheThreadCustomRoughMotionControl*)ptr;
    }

    public unsafe void reset()
    {
        // NativeModelViewModelBase calls this during teardown, after child view models are cleared
        // and before the handle is disposed.
        NativeFunctions.ResetRoughMotionControlModel(this.pPtr);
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
