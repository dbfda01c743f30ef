/*
 * Owns a native observer record created from a model pointer. reset rebinds it to a view-model
 * proxy through ResetViewObserver and keeps the record. Both disposal paths free it through
 * FreeObserverRecord.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ManagedUI.Interop;
using NativeLayouts;

public sealed partial class NativeViewHandle : IDisposable
{
  private unsafe RawRecord116* pPtr;

  public unsafe NativeViewHandle(void* model)
  {
    pPtr = NativeRecords.NewObserverRecord<RawRecord116>(model);
  }

  /// <summary>
  /// pPtr takes the return value of FreeObserverRecord.
  /// </summary>
  private unsafe void DestroyNative() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

  private void FinalizeNative() => DestroyNative();

  public unsafe void reset(NativeViewModelProxy* ptr)
  {
    NativeFunctions.ResetViewObserver(pPtr, ptr);
    GC.KeepAlive(this);
  }

  [HandleProcessCorruptedStateExceptions]
  protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
      DestroyNative();
    else
      FinalizeNative();
  }

  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }
}
