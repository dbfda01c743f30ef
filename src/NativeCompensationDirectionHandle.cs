    /*
     * Owns a native record that holds a pointer to an editable compensation-direction model. The
     * constructor allocates the record through NativeRecords. GetNativeModel and
     * op_MemberSelection read the model pointer back out of the record. reset hands the record to
     * NativeMethods.ResetNativeModel, and Dispose frees it.
     */
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.ExceptionServices;

    [SuppressMessageAttribute("Microsoft.Design", "CA1028")]
public sealed partial class NativeCompensationDirectionHandle : 
	global::System.IDisposable
{
    [SuppressMessageAttribute("Microsoft.Naming", "CA1720")]
	public unsafe global::IToolpathLatheBAxisGeometryChain.IEditableCompensationDirection* GetNativeModel ()
	{
		// The record's first field is read as the model pointer: pPtr is treated as a pointer to a
		// pointer and dereferenced once.
		global::IToolpathLatheBAxisGeometryChain.IEditableCompensationDirection* result = *(global::IToolpathLatheBAxisGeometryChain.IEditableCompensationDirection**) pPtr;
		GC.KeepAlive (this);
		return result;
	}

	[SpecialName]
	public unsafe global::IToolpathLatheBAxisGeometryChain.IEditableCompensationDirection* op_MemberSelection ()
	{
		// Performs the same dereference as GetNativeModel under the special operator name, so both
		// return the same pointer.
		global::IToolpathLatheBAxisGeometryChain.IEditableCompensationDirection* result = *(global::IToolpathLatheBAxisGeometryChain.IEditableCompensationDirection**) pPtr;
		GC.KeepAlive (this);
		return result;
	}

	public unsafe void reset ()
	{
		NativeMethods.ResetNativeModel (pPtr);
		GC.KeepAlive (this);
	}

    // ** DO NOT MODIFY - This will be regenerated automatically **

    #region IDisposable Impl

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose ([MarshalAs( UnmanagedType.U1 )] bool disposing)
    {
	    // Both branches end in onDispose, so freeing the record works the same from Dispose() as
	    // with disposing false.
	    if (disposing)
	    {
		    onDispose();
	    }
	    else
	    {
		    onDelete();
    	}
    }

    public void Dispose()
    {
	    // destroy ourself here
	    Dispose (true);

	    // ensure the Finalize method is never called for this object since we can only destroy it once
	    GC.SuppressFinalize( this );

	    GC.KeepAlive (this);
    }

    #endregion


	private unsafe global::NativeLayouts.RawRecord38* pPtr;

	public unsafe NativeCompensationDirectionHandle (global::IToolpathLatheBAxisGeometryChain.IEditableCompensationDirection* model)
	{
		pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord38> (model);
	}

	/// <summary>
	/// pPtr takes FreeModelRecord's return value, so later GetNativeModel and reset calls use that
	/// value instead of the original record address.
	/// </summary>
	private unsafe void onDispose () => pPtr = NativeRecords.FreeModelRecord (pPtr);

	private void onDelete () => onDispose ();
}
