/*
 * Owns a native observer record created from a model pointer; OutputViewModelBase installs its
 * observer proxy here through reset. Both disposal paths free the record through
 * FreeObserverRecord.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ManagedUI.Interop;
using NativeLayouts;

public sealed partial class NativeOutputObserverHandle : IDisposable
{
  private unsafe RawRecord121* pPtr;

  public unsafe NativeOutputObserverHandle(void* model)
  {
    pPtr = NativeRecords.NewObserverRecord<RawRecord121>(model);
  }

  /// <summary>
  /// pPtr is replaced by the return value of FreeObserverRecord rather than left pointing at the
  /// freed record.
  /// </summary>
  private unsafe void DestroyNative() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

  private void FinalizeNative() => DestroyNative();

  public unsafe void reset(NativeObserverProxy* ptr)
  {
    // Rebinds the observer record in place via ResetOutputObserver.
    NativeFunctions.ResetOutputObserver(pPtr, ptr);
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
