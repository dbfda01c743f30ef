/*
 * Owns a native observer record for a cut depth method. The constructor allocates it for the
 * model, reset installs an observer value into it, and Dispose frees it, storing the free call's
 * result back into pPtr.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class NativeCutDepthObserverHandle
  : IDisposable
{
  private unsafe NativeLayouts.NativeRecord14* pPtr;

  public unsafe NativeCutDepthObserverHandle(void* model)
  {
    pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord14>(model);
  }

  private unsafe void DisposeManaged() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

  private void DisposeUnmanaged() => DisposeManaged();

  public unsafe void reset(ManagedUI.Interop.NativeCutDepthValue* ptr)
  {
    // CutDepthViewModelBase passes the observer it builds around RaisePropertyChanged right after
    // it constructs this handle.
    NativeMethods.AssignCutDepthObserver(pPtr, ptr);
    GC.KeepAlive(this);
  }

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
}
