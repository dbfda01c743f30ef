/*
 * Owns a native record that holds a multi-start thread interface pointer. The constructor
 * allocates the record from the model pointer. get and op_MemberSelection read the pointer back,
 * reset releases the native multi-start object, and Dispose frees the record.
 */
using global::NativeLayouts;

public sealed partial class NativeMultiStartHandle : global::System.IDisposable
{
	public unsafe IToolpathLatheThreadMultiStart* get()
	{
		// Reinterprets the first 64-bit word of the record as the interface pointer, so the record
		// must still be allocated.
		IToolpathLatheThreadMultiStart* result = (IToolpathLatheThreadMultiStart*)(*(long*)this.pPtr);
		global::System.GC.KeepAlive(this);
		return result;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public unsafe IToolpathLatheThreadMultiStart* op_MemberSelection()
	{
		IToolpathLatheThreadMultiStart* result = (IToolpathLatheThreadMultiStart*)(*(long*)this.pPtr);
		global::System.GC.KeepAlive(this);
		return result;
	}

	public unsafe void reset()
	{
		// Releases the native object but not the record, which Dispose still frees.
		NativeFunctions.ReleaseThreadMultiStart(this.pPtr);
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

	private unsafe RawRecord80* pPtr;

	public unsafe NativeMultiStartHandle(IToolpathLatheThreadMultiStart* model)
	{
		this.pPtr = NativeRecords.NewModelRecord<RawRecord80>(model);
	}

	/// <summary>
	/// Both dispose paths end here, and pPtr takes the value FreeModelRecord returns.
	/// </summary>
	private unsafe void DestroyNative() => this.pPtr = NativeRecords.FreeModelRecord(this.pPtr);

	private void FinalizeNative() => this.DestroyNative();
}
