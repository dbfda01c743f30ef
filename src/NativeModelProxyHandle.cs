/*
 * Owns a native observer record created from a model pointer. reset rebinds the record to a model
 * proxy without reallocating it. Both disposal paths free the record through FreeObserverRecord
 * and store its result back in pPtr.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ManagedUI.Interop;
using NativeLayouts;

public sealed partial class NativeModelProxyHandle : IDisposable
{
  private unsafe RawRecord122* pPtr;

  public unsafe NativeModelProxyHandle(void* model)
  {
    pPtr = NativeRecords.NewObserverRecord<RawRecord122>(model);
  }

  /// <summary>
  /// pPtr takes whatever FreeObserverRecord returns, so a repeated dispose passes that value back
  /// in.
  /// </summary>
  private unsafe void DestroyNative() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

  private void FinalizeNative() => DestroyNative();

  public unsafe void reset(NativeModelProxy* ptr)
  {
    // Rebinds the model proxy record in place via ResetModelProxyObserver.
    NativeFunctions.ResetModelProxyObserver(pPtr, ptr);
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
