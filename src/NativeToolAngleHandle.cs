/*
 * Two small owners of native records. NativeToolAngleHandle keeps a record whose first slot holds
 * the tool angle model pointer, and NativeObserverHandle keeps a record used to attach an observer
 * target. Each frees its record on either Dispose path and stores back whatever the free call
 * returns.
 */
using System;
using System.Runtime.ExceptionServices;

public sealed partial class NativeToolAngleHandle : IDisposable
{
	private unsafe NativeLayouts.RawRecord91* pPtr;

	public unsafe NativeToolAngleHandle (global::IToolpathLatheToolAngle* model)
	{
		pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord91> (model);
	}

	private unsafe void DestroyNative () => pPtr = NativeRecords.FreeModelRecord (pPtr);

	private void FinalizeNative () => DestroyNative ();
	
	public unsafe global::IToolpathLatheToolAngle* @get ()
	{
		// The record's first pointer-sized slot is read as the model pointer, and
		// op_MemberSelection does the same.
		var nativeModel = *(global::IToolpathLatheToolAngle**)pPtr;
		GC.KeepAlive (this);
		return nativeModel;
	}
	
	public unsafe global::IToolpathLatheToolAngle* op_MemberSelection ()
	{
		var nativeModel = *(global::IToolpathLatheToolAngle**)pPtr;
		GC.KeepAlive (this);
		return nativeModel;
	}
	
	
	public unsafe void reset ()
	{
		NativeFunctions.ResetToolAngleModel (pPtr);
		GC.KeepAlive (this);
	}
	
	[HandleProcessCorruptedStateExceptions]
	protected void Dispose (bool disposing)
	{
		if (disposing) {
			DestroyNative ();
		} else {
			FinalizeNative ();
		}
	}
	
	
	public void Dispose ()
	{
		Dispose (true);
		GC.SuppressFinalize (this);
		GC.KeepAlive (this);
	}	
}

public sealed partial class NativeObserverHandle : IDisposable
{
	private unsafe NativeLayouts.NativeRecord39* pPtr;

	public unsafe NativeObserverHandle (void* model)
	{
		pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord39> (model);
	}

	private unsafe void DestroyNative () => pPtr = NativeRecords.FreeObserverRecord (pPtr);

	private void FinalizeNative () => DestroyNative ();
	
	[HandleProcessCorruptedStateExceptions]
	protected void Dispose (bool disposing)
	{
		if (disposing) {
			DestroyNative ();
		} else {
			FinalizeNative ();
		}
	}
	
	public void Dispose ()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
	
	/// <summary>
	/// Hands the given observer target pointer to this record through ResetToolAngleObserver.
	/// </summary>
	public unsafe void reset (ManagedUI.Interop.NativeObserverTarget* ptr)
	{
		NativeFunctions.ResetToolAngleObserver (pPtr, ptr);
		GC.KeepAlive (this);
	}
}
