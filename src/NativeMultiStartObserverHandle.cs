/*
 * Owns the native record that ties a multi-start thread model to an observer. The constructor
 * allocates the record from the model pointer, reset installs a callbacks pointer through
 * ResetThreadMultiStartObserver, and both dispose paths free the record.
 */
using global::NativeLayouts;
using global::ManagedUI.Interop;

public sealed partial class NativeMultiStartObserverHandle : global::System.IDisposable
{
	public unsafe void reset(NativeMultiStartObserverCallbacks* ptr)
	{
		// The callbacks pointer goes to the native side together with this record.
		NativeFunctions.ResetThreadMultiStartObserver(this.pPtr, ptr);
		global::System.GC.KeepAlive(this);
	}

	[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
	protected void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			this.DestroyNative();
		}
		else
		{
			this.FinalizeNative();
		}
	}

	public void Dispose()
	{
		this.Dispose(true);
		global::System.GC.SuppressFinalize(this);
		global::System.GC.KeepAlive(this);
	}

	private unsafe NativeRecord28* pPtr;

	public unsafe NativeMultiStartObserverHandle(void* model)
	{
		this.pPtr = NativeRecords.NewObserverRecord<NativeRecord28>(model);
	}

	/// <summary>
	/// pPtr takes the value FreeObserverRecord returns.
	/// </summary>
	private unsafe void DestroyNative() => this.pPtr = NativeRecords.FreeObserverRecord(this.pPtr);

	private void FinalizeNative() => this.DestroyNative();
}
