/*
 * Owns the native observer record for an editable overcut unit. The constructor allocates it for
 * the unit, reset assigns an observer value into it through the native routine, and Dispose frees
 * it on either path.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class NativeOvercutUnitObserverHandle
  : IDisposable
{
  private unsafe NativeLayouts.NativeRecord31* pPtr;

  public unsafe NativeOvercutUnitObserverHandle(void* model)
  {
    pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord31>(model);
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

  public unsafe void reset(ManagedUI.Interop.NativeOvercutUnitValue* ptr)
  {
    // KeepAlive keeps the handle reachable until the native call has returned.
    NativeMethods.AssignOvercutUnitObserver(pPtr, ptr);
    GC.KeepAlive(this);
  }
}
