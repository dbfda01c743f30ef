/*
 * Owns a native record that NativeRecords allocates from an IToolpathLatheStockToLeave pointer,
 * with that model pointer in its first field. GetNativeStock and op_MemberSelection read the
 * pointer back, and reset passes the record to NativeFunctions. Both Dispose paths free the record
 * and store whatever FreeModelRecord returns.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using NativeLayouts;

public sealed partial class NativeStockToLeaveHandle : IDisposable
{
  private unsafe RawRecord56* pPtr;

  public unsafe NativeStockToLeaveHandle(IToolpathLatheStockToLeave* model)
  {
    pPtr = NativeRecords.NewModelRecord<RawRecord56>(model);
  }

  private unsafe void DestroyNative() => pPtr = NativeRecords.FreeModelRecord(pPtr);

  private void FinalizeNative() => DestroyNative();

  public unsafe IToolpathLatheStockToLeave* GetNativeStock()
  {
    // Reinterprets the start of the record as a pointer to the model pointer.
    IToolpathLatheStockToLeave* result = *(IToolpathLatheStockToLeave**)pPtr;
    GC.KeepAlive(this);
    return result;
  }

  public unsafe IToolpathLatheStockToLeave* op_MemberSelection()
  {
    IToolpathLatheStockToLeave* result = *(IToolpathLatheStockToLeave**)pPtr;
    GC.KeepAlive(this);
    return result;
  }

  public unsafe void reset()
  {
    NativeFunctions.ResetStockToLeaveModel(pPtr);
    GC.KeepAlive(this);
  }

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
}
