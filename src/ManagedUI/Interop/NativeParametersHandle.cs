/*
 * Owns a native record that holds a thread parameters interface pointer for
 * ThreadParametersViewModelBase. The constructor allocates the record from the model pointer. get
 * and op_MemberSelection read the pointer back, reset releases the native parameters, and Dispose
 * frees the record.
 */
using global::System;
using global::NativeLayouts;

namespace ManagedUI.Interop
{
	public sealed partial class NativeParametersHandle : global::System.IDisposable
	{
		public unsafe IToolpathLatheThreadParameters* get()
		{
			// Reads the first 64-bit word of the record and reinterprets it as the interface
			// pointer, so the record must still be allocated.
			IToolpathLatheThreadParameters* result = (IToolpathLatheThreadParameters*)(*(long*)this.pPtr);
			GC.KeepAlive(this);
			return result;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public unsafe IToolpathLatheThreadParameters* op_MemberSelection()
		{
			IToolpathLatheThreadParameters* result = (IToolpathLatheThreadParameters*)(*(long*)this.pPtr);
			GC.KeepAlive(this);
			return result;
		}

		public unsafe void reset()
		{
			// Releases the native parameters but leaves the record for Dispose to free.
			NativeFunctions.ReleaseThreadParameters(this.pPtr);
			GC.KeepAlive(this);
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
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

		private unsafe RawRecord85* pPtr;

		public unsafe NativeParametersHandle(IToolpathLatheThreadParameters* model)
		{
			this.pPtr = NativeRecords.NewModelRecord<RawRecord85>(model);
		}

		/// <summary>
		/// Both the disposing and the finalizing paths end here, and pPtr takes the value
		/// FreeModelRecord returns.
		/// </summary>
		private unsafe void DestroyNative() => this.pPtr = NativeRecords.FreeModelRecord(this.pPtr);

		private void FinalizeNative() => this.DestroyNative();
	}
}
