/*
 * Owns a native record that holds a pointer to the custom manager model; the record is created in
 * the constructor and released on disposal. Both accessors read the model pointer from the first
 * slot of that record, and reset asks the native side to reset the model it holds.
 */
using System;

public sealed unsafe partial class NativeCustomManagerHandle : global::System.IDisposable
{
    #region
    /// <summary>Gets the pointer to the corresponding C++ object.</summary>
    public IToolpathLatheThreadCustomManager* GetNativeModel()
    {
        // Reads the pointer stored at the start of the record pPtr points to, so pPtr must still
        // refer to a live record.
        IToolpathLatheThreadCustomManager* retVal = (IToolpathLatheThreadCustomManager*)(*(void**)this.pPtr);
        // Keeps this handle reachable until the read is done.
        global::System.GC.KeepAlive(this);
        return retVal;
    }
    /// <summary>Gets the pointer to the corresponding C++ object.</summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public IToolpathLatheThreadCustomManager* op_MemberSelection()
    {
        // Same read as GetNativeModel, exposed under the member-selection operator name.
        IToolpathLatheThreadCustomManager* retVal = (IToolpathLatheThreadCustomManager*)(*(void**)this.pPtr);
        global::System.GC.KeepAlive(this);
        return retVal;
    }

    /// <summary>A pointer to the native holder.</summary>
    private NativeLayouts.RawRecord65* pPtr;

    public unsafe NativeCustomManagerHandle(IToolpathLatheThreadCustomManager* model)
    {
        this.pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord65>(model);
    }

    /// <summary>
    /// Stores whatever FreeModelRecord returns back into pPtr.
    /// </summary>
    private unsafe void DestroyNative() => this.pPtr = NativeRecords.FreeModelRecord(this.pPtr);

    private void FinalizeNative() => this.DestroyNative();

    /// <summary>Resets the native pointer.</summary>
    public void reset()
    {
        NativeFunctions.ResetCustomManagerModel(this.pPtr);
        global::System.GC.KeepAlive(this);
    }

    [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
        // Both branches end in DestroyNative, so explicit disposal and finalization release the
        // record the same way.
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
        // The record has already been released by FreeModelRecord, so the runtime is told not to
        // finalize this handle.
        global::System.GC.SuppressFinalize(this);
        global::System.GC.KeepAlive(this);
    }
    #pragma warning restore 0465
    #endregion
}
