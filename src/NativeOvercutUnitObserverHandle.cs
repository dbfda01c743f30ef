using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class NativeOvercutUnitObserverHandle
  : IDisposable
{
  private unsafe NativeLayouts.NativeRecord31* pPtr;

  [HandleProcessCorruptedStateExceptions]
  protected void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
  {
    if (A_0)
    {
      ___DisposeManaged();
    }
    else
    {
      ___DisposeUnManaged();
    }
  }

  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize((object)this);
    GC.KeepAlive((object)this);
  }

  public unsafe void reset(ManagedUI.Interop.NativeOvercutUnitValue* ptr)
  {
    // Attaches the unit observer to the given value, which must outlive the attachment.
    NativeMethods.AssignOvercutUnitObserver(pPtr, ptr);
    GC.KeepAlive((object)this);
  }
}
