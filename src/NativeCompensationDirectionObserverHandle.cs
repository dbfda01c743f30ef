    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.ExceptionServices;

    [SuppressMessageAttribute("Microsoft.Design", "CA1028")]
public sealed partial class NativeCompensationDirectionObserverHandle : 
	global::System.IDisposable
{
	/// <summary>
	/// Points the native observer holder at ptr, replacing any observer that was attached before.
	/// </summary>
	public unsafe void reset (
		[SuppressMessageAttribute("Microsoft.Naming", "CA1716")]
		global::ManagedUI.Interop.CompensationDirectionObserver* ptr)
	{
		NativeMethods.ResetNativeObserver (pPtr, ptr);
		GC.KeepAlive (this);
	}

    // ** DO NOT MODIFY - This will be regenerated automatically **

    #region IDisposable Impl

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose ([MarshalAs( UnmanagedType.U1 )] bool disposing)
    {
	    // Explicit dispose and finalization use separate cleanup routines, as in the model handle.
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
    /// SuppressFinalize keeps the native record from being freed a second time by the finalizer.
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
	/// Raw pointer to the native observer record; this handle owns it.
	/// </summary>
	private unsafe global::NativeLayouts.RawRecord108* pPtr;

	public unsafe NativeCompensationDirectionObserverHandle(void* model)
	{
		pPtr = NativeRecords.NewObserverRecord<NativeLayouts.RawRecord108>(model);
	}

	private unsafe void onDispose() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

	private void onDelete() => onDispose();
}
