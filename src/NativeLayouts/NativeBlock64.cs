/*
 * A fixed 64-byte sequential layout for a native object; Destroy releases it by passing it to
 * ReleaseHandleBase as a NativeHandleBase.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NativeLayouts
{
  [StructLayout(LayoutKind.Sequential, Size = 64)]
  [NativeCppClass]
  [UnsafeValueType]
  public struct NativeBlock64
  {
    private long m_Storage;

    [SpecialName]
    public static unsafe void Destroy(NativeBlock64* block) => global::NativeFunctions.ReleaseHandleBase((global::NativeHandleBase*)block);
  }
}
