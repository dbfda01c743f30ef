using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ManagedUI.Interop;
using NativeLayouts;

public sealed partial class CollectionObserverHandle : IDisposable
{
  private unsafe RawRecord99* pPtr;

  private unsafe void DestroyNative() => pPtr = NativeRecords.FreeModelRecord(pPtr);

  private void FinalizeNative() => DestroyNative();

  [SpecialName]
  public unsafe CollectionObserverHandle op_Assign(NativeCollectionProxy* ptr)
  {
    // Same pattern as the constructor: the 16-byte record is freed only when
    // SetCollectionObserverRecord throws; the previous record is freed once the new one is made.
    RawRecord99* record = (RawRecord99*)NativeFunctions.@new(16ul);
    RawRecord99* releaseState;
    bool ok = false;
    try
    {
      releaseState = record != null ? NativeFunctions.SetCollectionObserverRecord(record, ptr) : null;
      ok = true;
    }
    finally
    {
      if (!ok)
        NativeFunctions.delete(record, 16ul);
    }
    DestroyNative();
    pPtr = releaseState;
    GC.KeepAlive(this);
    return this;
  }

  [SpecialName]
  public unsafe NativeCollectionProxy* op_MemberSelection()
  {
    // Dereferences pPtr, so this requires an assignment that produced a non-null record.
    NativeCollectionProxy* pointer = *(NativeCollectionProxy**)pPtr;
    GC.KeepAlive(this);
    return pointer;
  }

  /// <summary>
  /// Replaces the observed pointer in place through the native ResetCollectionObserver call
  /// instead of allocating a new record.
  /// </summary>
  public unsafe void reset(NativeCollectionProxy* ptr)
  {
    NativeFunctions.ResetCollectionObserver(pPtr, ptr);
    GC.KeepAlive(this);
  }

  [HandleProcessCorruptedStateExceptions]
  protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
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
