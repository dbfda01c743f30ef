/*
 * Owns one native record that holds a pointer to an editable tool-axis control method. The
 * constructor creates the record, and GetToolAxisControlMethod and MemberSelection both return the
 * stored pointer. reset passes the record to NativeMethods.ResetToolAxisControlMethod. Dispose and
 * the finalizer free the record through the same DestroyPointer call, and Dispose suppresses the
 * finalizer afterwards.
 */
using System;
using System.Runtime.ExceptionServices;
using NativeLayouts;

public sealed partial class ToolAxisControlMethodHandle : IDisposable
{
    private unsafe RawRecord36* pPtr;

    public unsafe ToolAxisControlMethodHandle(IToolpathLatheBAxisBasicMotionControl.IEditableToolAxisControlMethod* model)
    {
        this.pPtr = NativeRecords.NewModelRecord<RawRecord36>(model);
    }

    private unsafe void DestroyPointer() => this.pPtr = NativeRecords.FreeModelRecord(this.pPtr);

    private void FinalizePointer() => this.DestroyPointer();

    public unsafe IToolpathLatheBAxisBasicMotionControl.IEditableToolAxisControlMethod* GetToolAxisControlMethod()
    {
        // The method pointer is stored at the start of the record, so one dereference of pPtr,
        // cast to a pointer-to-pointer, yields it. MemberSelection reads it the same way.
        IToolpathLatheBAxisBasicMotionControl.IEditableToolAxisControlMethod* method = *(IToolpathLatheBAxisBasicMotionControl.IEditableToolAxisControlMethod**)this.pPtr;
        GC.KeepAlive(this);
        return method;
    }

    public unsafe IToolpathLatheBAxisBasicMotionControl.IEditableToolAxisControlMethod* MemberSelection()
    {
        IToolpathLatheBAxisBasicMotionControl.IEditableToolAxisControlMethod* method = *(IToolpathLatheBAxisBasicMotionControl.IEditableToolAxisControlMethod**)this.pPtr;
        GC.KeepAlive(this);
        return method;
    }

    public unsafe void reset()
    {
        NativeMethods.ResetToolAxisControlMethod(this.pPtr);
        // KeepAlive keeps this handle alive until the native reset returns, so the finalizer
        // cannot free pPtr while that call is using it.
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

    ~ToolAxisControlMethodHandle()
    {
        this.Dispose(false);
    }
}
