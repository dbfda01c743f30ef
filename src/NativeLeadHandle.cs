    /*
     * Owns a native record for an IToolpathLatheLead pointer, with the same life cycle as
     * NativeCompensationDirectionHandle. The constructor allocates the record, and the lead
     * pointer is read back by dereferencing it. Resets go through NativeMethods.ResetNativeLead,
     * and Dispose frees the record.
     */
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.ExceptionServices;

    [SuppressMessageAttribute("Microsoft.Design", "CA1028")]
public sealed partial class NativeLeadHandle : 
	global::System.IDisposable
{
    [SuppressMessageAttribute("Microsoft.Naming", "CA1720")]
	public unsafe global::IToolpathLatheLead* GetNativeLead ()
	{
		// pPtr is treated as a pointer to the lead pointer. The record's first field is the value
		// returned.
		global::IToolpathLatheLead* result = *(global::IToolpathLatheLead**) pPtr;
		GC.KeepAlive (this);
		return result;
	}

	[SpecialName]
	public unsafe global::IToolpathLatheLead* op_MemberSelection ()
	{
		global::IToolpathLatheLead* result = *(global::IToolpathLatheLead**) pPtr;
		GC.KeepAlive (this);
		return result;
	}

	public unsafe void reset ()
	{
		// Resets through the lead-specific native method rather than ResetNativeModel.
		NativeMethods.ResetNativeLead (pPtr);
		GC.KeepAlive (this);
	}

    // ** DO NOT MODIFY - This will be regenerated automatically **

    #region IDisposable Impl

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose ([MarshalAs( UnmanagedType.U1 )] bool disposing)
    {
	    // Dispose() and the disposing-false branch both reach onDispose. onDispose frees the
	    // record with FreeModelRecord and stores that call's result in pPtr.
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


	private unsafe global::NativeLayouts.RawRecord50* pPtr;

	public unsafe NativeLeadHandle (global::IToolpathLatheLead* model)
	{
		pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord50> (model);
	}

	private unsafe void onDispose () => pPtr = NativeRecords.FreeModelRecord (pPtr);

	private void onDelete () => onDispose ();
}
