/*
 * Owns one native record, created by NativeRecords.NewModelRecord around an editable step-method
 * pointer, and hands that pointer back on request. GetStepMethod and op_MemberSelection read the
 * record's first 64-bit field and cast it to the step-method pointer. reset passes the record to
 * NativeFunctions.ResetStepMethodModel. Both Dispose paths free the record and store
 * FreeModelRecord's return value in pPtr.
 */
using System;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public sealed partial class EditableStepMethodNativeHandle : IDisposable
{
    unsafe NativeLayouts.RawRecord67* pPtr;

    public unsafe EditableStepMethodNativeHandle(IToolpathLatheThreadCustomRoughMotionControl.IEditableStepMethod* model)
    {
        this.pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord67>(model);
    }

    private unsafe void ReleaseHandle() => this.pPtr = NativeRecords.FreeModelRecord(this.pPtr);

    private void FinalizeHandle() => this.ReleaseHandle();

    public unsafe IToolpathLatheThreadCustomRoughMotionControl.IEditableStepMethod* GetStepMethod()
    {
        // The record's first eight bytes are read as the address of the step-method model.
        var ptr = *(long*)(this.pPtr);
        GC.KeepAlive(this);
        return (IToolpathLatheThreadCustomRoughMotionControl.IEditableStepMethod*)ptr;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public unsafe IToolpathLatheThreadCustomRoughMotionControl.IEditableStepMethod* op_MemberSelection()
    {
        var ptr = *(long*)(this.pPtr);
        GC.KeepAlive(this);
        return (IToolpathLatheThreadCustomRoughMotionControl.IEditableStepMethod*)ptr;
    }

    public unsafe void reset()
    {
        // NativeStepMethodViewModelBase calls this during teardown, after commands and properties
        // are cleared and before the handles are disposed.
        NativeFunctions.ResetStepMethodModel(this.pPtr);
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
