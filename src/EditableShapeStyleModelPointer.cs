/*
 * Owns one native record created around an editable shape-style model pointer and frees it on
 * disposal. GetModel and op_MemberSelection both read the model pointer back from the record's
 * first pointer-sized slot, and reset hands the record to the native module.
 */
using ManagedUI.Interop;
using NativeLayouts;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed unsafe partial class EditableShapeStyleModelPointer : IDisposable
{
  /// <summary>
  /// Allocated in the constructor; after DestroyPointer it holds whatever FreeModelRecord returns.
  /// </summary>
  RawRecord70* pPtr;

  public unsafe EditableShapeStyleModelPointer(global::IToolpathLatheThreadCustomShapeParametric.IEditableShapeStyle* model)
  {
    pPtr = NativeRecords.NewModelRecord<RawRecord70>(model);
  }

  private unsafe void DestroyPointer() => pPtr = NativeRecords.FreeModelRecord(pPtr);

  private void FinalizePointer() => DestroyPointer();

  /// <summary>
  /// Reinterprets pPtr as a pointer to a model pointer, so the model address is read from offset
  /// zero of the record.
  /// </summary>
  public global::IToolpathLatheThreadCustomShapeParametric.IEditableShapeStyle* GetModel() { var model = *(global::IToolpathLatheThreadCustomShapeParametric.IEditableShapeStyle**)(pPtr); GC.KeepAlive(this); return model;}

  public global::IToolpathLatheThreadCustomShapeParametric.IEditableShapeStyle* op_MemberSelection() {  var model = *(global::IToolpathLatheThreadCustomShapeParametric.IEditableShapeStyle**)(pPtr);GC.KeepAlive(this); return model;}

  public void reset() { NativeModule.ResetShapeStyleModel(pPtr); GC.KeepAlive(this);}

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

  /// <summary>
  /// Dispose(true) frees the record, and SuppressFinalize then removes this instance from
  /// finalization.
  /// </summary>
  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }
}
