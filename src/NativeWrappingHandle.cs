/*
 * Owns a 16-byte native record that wraps a NativeBlock64 pointer. The constructor and op_Assign
 * each allocate a record, fill it through SetWrappingRecord and free it only if that call throws.
 * op_Assign frees the previous record only after the new one is built. GetPointer reads the
 * wrapped pointer back from the record's first field.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using NativeLayouts;

public sealed partial class NativeWrappingHandle : IDisposable
{
  private unsafe NativeRecord46* pPtr;

  private unsafe void DestroyNative() => pPtr = NativeRecords.FreeModelRecord(pPtr);

  private void FinalizeNative() => DestroyNative();

  public unsafe NativeWrappingHandle(NativeBlock64* block)
  {
    // A 16-byte record is allocated first and freed only if SetWrappingRecord throws, so a failed
    // wrap never leaks it.
    NativeRecord46* record = (NativeRecord46*)NativeFunctions.@new(16ul);
    NativeRecord46* releaseState;
    bool ok = false;
    try
    {
      // A null allocation leaves pPtr null rather than calling SetWrappingRecord.
      releaseState = record != null ? NativeFunctions.SetWrappingRecord(record, block) : null;
      ok = true;
    }
    finally
    {
      if (!ok)
        NativeFunctions.delete(record, 16ul);
    }
    pPtr = releaseState;
    GC.KeepAlive(this);
  }

  public unsafe NativeBlock64* GetPointer()
  {
    // The wrapped block pointer sits in the record's first pointer-sized field.
    NativeBlock64* pointer = *(NativeBlock64**)pPtr;
    GC.KeepAlive(this);
    return pointer;
  }

  [SpecialName]
  public unsafe NativeWrappingHandle op_Assign(NativeBlock64* ptr)
  {
    // op_Assign builds its new record exactly as the constructor does.
    NativeRecord46* record = (NativeRecord46*)NativeFunctions.@new(16ul);
    NativeRecord46* releaseState;
    bool ok = false;
    try
    {
      releaseState = record != null ? NativeFunctions.SetWrappingRecord(record, ptr) : null;
      ok = true;
    }
    finally
    {
      if (!ok)
        NativeFunctions.delete(record, 16ul);
    }
    // If SetWrappingRecord throws, the exception leaves before this line, so the old record stays
    // in pPtr.
    DestroyNative();
    pPtr = releaseState;
    GC.KeepAlive(this);
    return this;
  }

  [HandleProcessCorruptedStateExceptions]
  protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    // Both disposal paths free the record through FreeModelRecord.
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
