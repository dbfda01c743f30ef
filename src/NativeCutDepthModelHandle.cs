/*
 * Owns a natively allocated record that holds the pointer to an editable cut depth method, as used
 * by CutDepthViewModelBase. The constructor creates the record from the model pointer.
 * GetNativeModel reads the pointer back, reset clears it through the native reset routine, and
 * Dispose frees the record, storing whatever the free call returns back into pPtr.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class NativeCutDepthModelHandle
  : IDisposable
{
  private unsafe NativeLayouts.RawRecord66* pPtr;

  public unsafe NativeCutDepthModelHandle(IToolpathLatheThreadCustomRoughMotionControl.IEditableCutDepthMethod* model)
  {
    pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord66>(model);
  }

  private unsafe void DisposeManaged() => pPtr = NativeRecords.FreeModelRecord(pPtr);

  private void DisposeUnmanaged() => DisposeManaged();

  public unsafe IToolpathLatheThreadCustomRoughMotionControl.IEditableCutDepthMethod* GetNativeModel()
  {
    // Reads the record's first pointer-sized field as the model pointer.
    IToolpathLatheThreadCustomRoughMotionControl.IEditableCutDepthMethod* result = (IToolpathLatheThreadCustomRoughMotionControl.IEditableCutDepthMethod*)(*(IntPtr*)pPtr).ToPointer();
    GC.KeepAlive(this);
    return result;
  }

  [SpecialName]
  public unsafe IToolpathLatheThreadCustomRoughMotionControl.IEditableCutDepthMethod* op_MemberSelection()
  {
    // Returns the same pointer as GetNativeModel.
    IToolpathLatheThreadCustomRoughMotionControl.IEditableCutDepthMethod* result = (IToolpathLatheThreadCustomRoughMotionControl.IEditableCutDepthMethod*)(*(IntPtr*)pPtr).ToPointer();
    GC.KeepAlive(this);
    return result;
  }

  public unsafe void reset()
  {
    NativeMethods.ResetEditableCutDepthMethodPointer(pPtr);
    GC.KeepAlive(this);
  }

  [HandleProcessCorruptedStateExceptions]
  protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    // Both paths free the record the same way.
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
