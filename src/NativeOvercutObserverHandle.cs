/*
 * Owns the native observer record for an overcut model. OvercutViewModelBase fills it through
 * reset with an observer that carries an empty property name, and disposes it before the model
 * handle.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class NativeOvercutObserverHandle
  : IDisposable
{
  private unsafe NativeLayouts.NativeRecord32* pPtr;

  public unsafe NativeOvercutObserverHandle(void* model)
  {
    pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord32>(model);
  }

  private unsafe void DisposeManaged() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

  private void DisposeUnmanaged() => DisposeManaged();

  [HandleProcessCorruptedStateExceptions]
  protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      DisposeManaged();
    }
    else
    {
      DisposeUnmanaged();
    }
  }

  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }

  public unsafe void reset(ManagedUI.Interop.NativeOvercutValue* ptr)
  {
    // KeepAlive keeps the handle reachable until the native assign call has returned.
    NativeMethods.AssignOvercutObserver(pPtr, ptr);
    GC.KeepAlive(this);
  }
}
