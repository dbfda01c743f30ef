    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.ExceptionServices;

    [SuppressMessageAttribute("Microsoft.Design", "CA1028")]
public sealed partial class NativeLeadObserverHandle : 
	global::System.IDisposable
{
	/// <summary>
	/// Replaces the observer held by the native holder with ptr.
	/// </summary>
	public unsafe void reset (
		[SuppressMessageAttribute("Microsoft.Naming", "CA1716")]
		global::ManagedUI.Interop.LeadObserver* ptr)
	{
		NativeMethods.ResetNativeLeadObserver (pPtr, ptr);
		GC.KeepAlive (this);
	}

    // ** DO NOT MODIFY - This will be regenerated automatically **

    #region IDisposable Impl

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose ([MarshalAs( UnmanagedType.U1 )] bool disposing)
    {
	    // Explicit dispose and finalization use separate routines.
	    if (disposing)
	    {
		    onDispose();
	    }
	    else
	    {
		    onDelete();
    	}
    }

    /// <summary>
    /// SuppressFinalize keeps the native record from being freed twice.
    /// </summary>
    public void Dispose()
    {
	    // destroy ourself here
	    Dispose (true);

	    // ensure the Finalize method is never called for this object since we can only destroy it once
	    GC.SuppressFinalize( this );

	    GC.KeepAlive (this);
    }

    #endregion


	/// <summary>
	/// Raw owned pointer to the native observer record.
	/// </summary>
	private unsafe global::NativeLayouts.RawRecord120* pPtr;

	public unsafe NativeLeadObserverHandle(void* model)
	{
		pPtr = NativeRecords.NewObserverRecord<NativeLayouts.RawRecord120>(model);
	}

	private unsafe void onDispose() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

	private void onDelete() => onDispose();
}
