/*
 * Owns a native record built from an IToolpathLatheOutput pointer. GetPointer and
 * op_MemberSelection both return the pointer stored in the record's first field. reset releases
 * the model but keeps the record. Both disposal paths free the record and store the result of
 * FreeModelRecord in pPtr.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using NativeLayouts;

public sealed partial class NativeOutputHandle : IDisposable
{
  private unsafe RawRecord51* pPtr;

  public unsafe NativeOutputHandle(IToolpathLatheOutput* model)
  {
    pPtr = NativeRecords.NewModelRecord<RawRecord51>(model);
  }

  private unsafe void DestroyNative() => pPtr = NativeRecords.FreeModelRecord(pPtr);

  private void FinalizeNative() => DestroyNative();

  public unsafe IToolpathLatheOutput* GetPointer()
  {
    // The record's first pointer-sized field is read as the model pointer; op_MemberSelection
    // below reads the same field.
    IToolpathLatheOutput* pointer = *(IToolpathLatheOutput**)pPtr;
    GC.KeepAlive(this);
    return pointer;
  }

  [SpecialName]
  public unsafe IToolpathLatheOutput* op_MemberSelection()
  {
    IToolpathLatheOutput* pointer = *(IToolpathLatheOutput**)pPtr;
    GC.KeepAlive(this);
    return pointer;
  }

  /// <summary>
  /// Releases the held model through ResetOutputModel while keeping the record, so the pointer
  /// read afterwards is not usable.
  /// </summary>
  public unsafe void reset()
  {
    NativeFunctions.ResetOutputModel(pPtr);
    GC.KeepAlive(this);
  }

  [HandleProcessCorruptedStateExceptions]
  protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    // The disposing and finalizer paths both end in DestroyNative, so the record is freed the same
    // way either way.
    if (disposing)
      DestroyNative();
    else
      FinalizeNative();
  }

  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }
}
