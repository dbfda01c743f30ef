/*
 * Owns one native observer record created for a shape-style model and frees it on disposal; reset
 * passes an observer argument to the native module for that record.
 */
using ManagedUI.Interop;
using NativeLayouts;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed unsafe partial class EditableShapeStyleObserverPointer : IDisposable
{
  NativeRecord18* pPtr;

  public unsafe EditableShapeStyleObserverPointer(void* model)
  {
    pPtr = NativeRecords.NewObserverRecord<NativeRecord18>(model);
  }

  private unsafe void DestroyPointer() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

  private void FinalizePointer() => DestroyPointer();

  /// <summary>
  /// The argument comes from NativeRecords.CreateObserver in the view model base constructor, where
  /// it is bound to RaisePropertyChanged.
  /// </summary>
  public void reset(NativeShapeStyleArgument* ptr) { NativeModule.ResetShapeStyleObserver(pPtr, ptr); GC.KeepAlive(this);}

  [HandleProcessCorruptedStateExceptions]
  protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    // Both branches free the record; the flag only chooses which private path runs.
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
}
