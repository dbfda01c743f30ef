/*
 * Owns a native record that holds the pointer to a lathe thread overcut model for
 * OvercutViewModelBase. The constructor allocates the record from the model. GetNativeModel and
 * op_MemberSelection both read its first pointer-sized field, and reset hands the record to the
 * native reset routine. Dispose frees the record whichever flag is passed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class NativeOvercutModelHandle
  : IDisposable
{
  private unsafe NativeLayouts.RawRecord84* pPtr;

  public unsafe NativeOvercutModelHandle(IToolpathLatheThreadOvercut* model)
  {
    pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord84>(model);
  }

  private unsafe void DisposeManaged() => pPtr = NativeRecords.FreeModelRecord(pPtr);

  private void DisposeUnmanaged() => DisposeManaged();

  public unsafe IToolpathLatheThreadOvercut* GetNativeModel()
  {
    IToolpathLatheThreadOvercut* result = (IToolpathLatheThreadOvercut*)(*(IntPtr*)pPtr).ToPointer();
    GC.KeepAlive(this);
    return result;
  }

  [SpecialName]
  public unsafe IToolpathLatheThreadOvercut* op_MemberSelection()
  {
    IToolpathLatheThreadOvercut* result = (IToolpathLatheThreadOvercut*)(*(IntPtr*)pPtr).ToPointer();
    GC.KeepAlive(this);
    return result;
  }

  public unsafe void reset()
  {
    // Called from OvercutViewModelBase.OnDestroyHelperFields, before the view model disposes this
    // handle.
    NativeMethods.ResetOvercutPointer(pPtr);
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
