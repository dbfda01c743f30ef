/*
 * Owns a native record that holds the pointer to an editable overcut unit. The constructor
 * allocates it from the unit pointer, and GetNativeUnit and op_MemberSelection read the same first
 * pointer-sized field back. Reset passes the record to the native unit reset routine. Dispose
 * frees the record on either path, keeping the free call's result in pPtr.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class NativeOvercutUnitHandle
  : IDisposable
{
  private unsafe NativeLayouts.RawRecord83* pPtr;

  public unsafe NativeOvercutUnitHandle(IToolpathLatheThreadOvercut.IEditableOvercutUnit* model)
  {
    pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord83>(model);
  }

  private unsafe void DisposeManaged() => pPtr = NativeRecords.FreeModelRecord(pPtr);

  private void DisposeUnmanaged() => DisposeManaged();

  public unsafe IToolpathLatheThreadOvercut.IEditableOvercutUnit* GetNativeUnit()
  {
    // The same read as op_MemberSelection below; KeepAlive holds the handle until the field has
    // been read.
    IToolpathLatheThreadOvercut.IEditableOvercutUnit* result = (IToolpathLatheThreadOvercut.IEditableOvercutUnit*)(*(IntPtr*)pPtr).ToPointer();
    GC.KeepAlive(this);
    return result;
  }

  [SpecialName]
  public unsafe IToolpathLatheThreadOvercut.IEditableOvercutUnit* op_MemberSelection()
  {
    IToolpathLatheThreadOvercut.IEditableOvercutUnit* result = (IToolpathLatheThreadOvercut.IEditableOvercutUnit*)(*(IntPtr*)pPtr).ToPointer();
    GC.KeepAlive(this);
    return result;
  }

  public unsafe void reset()
  {
    NativeMethods.ResetOvercutUnitPointer(pPtr);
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
