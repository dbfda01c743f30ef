/*
 * Owns the native observer record for a stock-to-leave model. The constructor allocates it from
 * the model pointer, reset hands it a new observer through NativeFunctions, and both Dispose paths
 * free it through NativeRecords.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using NativeLayouts;

public sealed partial class NativeStockToLeaveObserverHandle : IDisposable
{
  private unsafe NativeRecord04* pPtr;

  public unsafe NativeStockToLeaveObserverHandle(void* model)
  {
    pPtr = NativeRecords.NewObserverRecord<NativeRecord04>(model);
  }

  private unsafe void DestroyNative() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

  private void FinalizeNative() => DestroyNative();

  [HandleProcessCorruptedStateExceptions]
  protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      DestroyNative();
    }
    else
    {
      FinalizeNative();
    }
  }

  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Replaces the observer held by the record; NativeStockViewModelBase calls it right after
  /// construction.
  /// </summary>
  public unsafe void reset(ManagedUI.Interop.StockToLeaveObserver* ptr)
  {
    NativeFunctions.ResetStockToLeaveObserver(pPtr, ptr);
    GC.KeepAlive(this);
  }
}
