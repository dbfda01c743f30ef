/*
 * Owns the native record that links a thread parameters model to an observer.
 * ThreadParametersViewModelBase creates it, installs callbacks through reset, and disposes it
 * before the model handle.
 */
using global::System;
using global::NativeLayouts;

namespace ManagedUI.Interop
{
	public sealed partial class NativeParametersObserverHandle : global::System.IDisposable
	{
		public unsafe void reset(NativeObserverCallbacks* ptr)
		{
			// The callbacks pointer goes to the native side together with this record.
			NativeFunctions.ResetThreadParametersObserver(this.pPtr, ptr);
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

		private unsafe NativeRecord33* pPtr;

		public unsafe NativeParametersObserverHandle(void* model)
		{
			this.pPtr = NativeRecords.NewObserverRecord<NativeRecord33>(model);
		}

		/// <summary>
		/// Both dispose paths free the record here and store the returned value in pPtr.
		/// </summary>
		private unsafe void DestroyNative() => this.pPtr = NativeRecords.FreeObserverRecord(this.pPtr);

		private void FinalizeNative() => this.DestroyNative();
	}
}
