/*
 * Two disposable wrappers each own one native observer record, created from a caller-supplied
 * model pointer and released through NativeRecords. Between construction and Dispose, reset passes
 * a source or target descriptor pointer to native code alongside that record.
 */
using System;

#pragma warning disable 1591
unsafe public sealed partial class NativeHandle : IDisposable
{
	/// <summary>
	/// Set at construction; DestroyNative overwrites it with the free routine's return value.
	/// </summary>
	NativeLayouts.NativeRecord38* pPtr;

	public unsafe NativeHandle(void* model)
	{
		pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord38>(model);
	}

	/// <summary>
	/// Storing the free routine's result means later calls use whatever it hands back, not the
	/// released address.
	/// </summary>
	private unsafe void DestroyNative() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

	private void FinalizeNative() => DestroyNative();

	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
	protected void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
	{
		// Explicit disposal takes the DestroyNative path and returns early; only the finalization
		// path reaches FinalizeNative.
		if (disposing) {
			DestroyNative();
			return;
		}
		FinalizeNative();
	}

	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	public void reset(ManagedUI.Interop.NativeSourceDescriptor* ptr)
	{
		NativeFunctions.ResetSourceDescriptorObserver(pPtr, ptr);
		// Keeps this wrapper reachable until the native call completes, so it is not collected
		// while native code still uses pPtr.
		GC.KeepAlive(this);
	}

}

unsafe public sealed partial class NativeSession : IDisposable
{
	NativeLayouts.NativeRecord30* pPtr;

	public unsafe NativeSession(void* model)
	{
		pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord30>(model);
	}

	private unsafe void DestroyNative() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

	private void FinalizeNative() => DestroyNative();

	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
	protected void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
	{
		if (disposing) {
			DestroyNative();
			return;
		}
		FinalizeNative();
	}

	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	public void reset(ManagedUI.Interop.NativeTargetDescriptor* ptr)
	{
		NativeFunctions.ResetTargetDescriptorObserver(pPtr, ptr);
		// Same reachability guarantee as in NativeHandle.reset, here for the target descriptor
		// call.
		GC.KeepAlive(this);
	}

}
#pragma warning restore 1591
