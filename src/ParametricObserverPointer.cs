/*
 * Owns one native observer record for a parametric model and frees it on disposal; reset installs
 * the observer argument created by the parametric view model base.
 */
using ManagedUI.Interop;
using NativeLayouts;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed unsafe partial class ParametricObserverPointer : IDisposable
{
  NativeRecord19* pPtr;

  public unsafe ParametricObserverPointer(void* model)
  {
    pPtr = NativeRecords.NewObserverRecord<NativeRecord19>(model);
  }

  private unsafe void DestroyPointer() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

  private void FinalizePointer() => DestroyPointer();

  [HandleProcessCorruptedStateExceptions]
  protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    // Either flag value frees the record; only the private path taken differs.
    if (disposing)
    {
      DestroyPointer();
    }
    else
    {
      FinalizePointer();
    }
  }

  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }

  /// <summary>
  /// KeepAlive keeps this owner reachable until the native call using pPtr has returned.
  /// </summary>
  public void reset(NativeArgument* ptr) { NativeModule.ResetParametricObserver(pPtr, ptr); GC.KeepAlive(this);}
}
