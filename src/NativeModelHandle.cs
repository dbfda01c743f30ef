/*
 * Owns one native record that holds a basic motion control pointer. The constructor creates the
 * record, GetNativeModel and MemberSelection read the model pointer back out, and reset calls
 * NativeMethods.ResetNativeModel on it. Dispose or the finalizer frees the record through the
 * shared DestroyPointer path, and Dispose suppresses finalization.
 */
using System;
using System.Runtime.ExceptionServices;
using NativeLayouts;

public sealed partial class NativeModelHandle : IDisposable
{
    private unsafe RawRecord37* pPtr;

    public unsafe NativeModelHandle(IToolpathLatheBAxisBasicMotionControl* model)
    {
        this.pPtr = NativeRecords.NewModelRecord<RawRecord37>(model);
    }

    private unsafe void DestroyPointer() => this.pPtr = NativeRecords.FreeModelRecord(this.pPtr);

    private void FinalizePointer() => this.DestroyPointer();

    public unsafe IToolpathLatheBAxisBasicMotionControl* GetNativeModel()
    {
        // The model pointer sits at the start of the record, so casting pPtr to a
        // pointer-to-pointer and dereferencing it yields the model. MemberSelection performs the
        // same read.
        IToolpathLatheBAxisBasicMotionControl* model = *(IToolpathLatheBAxisBasicMotionControl**)this.pPtr;
        // KeepAlive keeps this handle reachable until the read finishes, so its finalizer cannot
        // free the record during the read.
        GC.KeepAlive(this);
        return model;
    }

    public unsafe IToolpathLatheBAxisBasicMotionControl* MemberSelection()
    {
        IToolpathLatheBAxisBasicMotionControl* model = *(IToolpathLatheBAxisBasicMotionControl**)this.pPtr;
        GC.KeepAlive(this);
        return model;
    }

    public unsafe void reset()
    {
        NativeMethods.ResetNativeModel(this.pPtr);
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

    ~NativeModelHandle()
    {
        this.Dispose(false);
    }
}
