/*
 * Owns one native record that wraps the parametric thread-shape model pointer and frees it on
 * disposal. GetModel and op_MemberSelection read the model address from the record's first slot.
 * The view model base calls reset during teardown, which passes the record to the native module,
 * and then calls Dispose.
 */
using ManagedUI.Interop;
using NativeLayouts;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed unsafe partial class ParametricNativeModelPointer : IDisposable
{
  RawRecord71* pPtr;

  public unsafe ParametricNativeModelPointer(global::IToolpathLatheThreadCustomShapeParametric* model)
  {
    pPtr = NativeRecords.NewModelRecord<RawRecord71>(model);
  }

  private unsafe void DestroyPointer() => pPtr = NativeRecords.FreeModelRecord(pPtr);

  private void FinalizePointer() => DestroyPointer();

  /// <summary>
  /// pPtr is reinterpreted as a pointer to a model pointer, so the address is read from offset zero
  /// of the record.
  /// </summary>
  public global::IToolpathLatheThreadCustomShapeParametric* GetModel() { var model = *(global::IToolpathLatheThreadCustomShapeParametric**)(pPtr); GC.KeepAlive(this); return model;}

  public global::IToolpathLatheThreadCustomShapeParametric* op_MemberSelection() {  var model = *(global::IToolpathLatheThreadCustomShapeParametric**)(pPtr);GC.KeepAlive(this); return model;}

  public void reset() { NativeModule.ResetParametricModel(pPtr); GC.KeepAlive(this);}

  [HandleProcessCorruptedStateExceptions]
  protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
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
