// Our native layer: the records behind the handles. A model record holds the model pointer in
// its first field; an observer record holds the observer and the subject it is attached to.
public struct NativeHandleBase { }

/// <summary>The host's shape category collection, as the shape category view models reach it.</summary>
public struct NativeShapeCategoryCollection { }

namespace NativeLayouts
{
    /// <summary>
    /// NativeEditableModelHandle&lt;T&gt;.@get reads Pointer by casting the record address to T**,
    /// which works only while Pointer is the first field, at offset zero. sizeof(ModelRecord) is
    /// one pointer, 8 bytes in a 64-bit process.
    /// </summary>
    public unsafe struct ModelRecord { public void* Pointer; }
    /// <summary>
    /// NativeEditableObserverHandle allocates this record. It is two pointers, 16 bytes in a 64-bit
    /// process, with Subject at offset 8. Every RawRecord106 to RawRecord122 and NativeRecord03 to
    /// NativeRecord41 below repeats this layout field for field.
    /// </summary>
    public unsafe struct ObserverRecord { public IModelObserver* Observer; public ModelSubject* Subject; }
    /// <summary>
    /// RawRecord36 to RawRecord99 repeat ModelRecord's single-pointer layout. The native functions
    /// take them by their own types; for example, ResetToolAxisControlMethod takes RawRecord36.
    /// </summary>
    public unsafe struct RawRecord36 { public void* Pointer; }
    public unsafe struct RawRecord37 { public void* Pointer; }
    public unsafe struct RawRecord38 { public void* Pointer; }
    /// <summary>
    /// RawRecord39 is the geometry chain model record, and RawRecord109 is its observer record.
    /// </summary>
    public unsafe struct RawRecord39 { public void* Pointer; }
    public unsafe struct RawRecord40 { public void* Pointer; }
    public unsafe struct RawRecord47 { public void* Pointer; }
    public unsafe struct RawRecord48 { public void* Pointer; }
    public unsafe struct RawRecord49 { public void* Pointer; }
    public unsafe struct RawRecord50 { public void* Pointer; }
    /// <summary>
    /// RawRecord51 and RawRecord121 form the output pair: ResetOutputModel takes the first and
    /// ResetOutputObserver the second.
    /// </summary>
    public unsafe struct RawRecord51 { public void* Pointer; }
    public unsafe struct RawRecord55 { public void* Pointer; }
    public unsafe struct RawRecord56 { public void* Pointer; }
    public unsafe struct RawRecord57 { public void* Pointer; }
    public unsafe struct RawRecord58 { public void* Pointer; }
    public unsafe struct RawRecord60 { public void* Pointer; }
    public unsafe struct RawRecord64 { public void* Pointer; }
    /// <summary>
    /// RawRecord65 is the custom manager model record, matched with NativeRecord13 on the observer
    /// side, so a pair can mix RawRecord and NativeRecord types.
    /// </summary>
    public unsafe struct RawRecord65 { public void* Pointer; }
    public unsafe struct RawRecord66 { public void* Pointer; }
    public unsafe struct RawRecord67 { public void* Pointer; }
    public unsafe struct RawRecord68 { public void* Pointer; }
    public unsafe struct RawRecord70 { public void* Pointer; }
    public unsafe struct RawRecord71 { public void* Pointer; }
    /// <summary>
    /// RawRecord72, 75 and 76 are the buttress, square and trapezoidal model records that
    /// NativeInterop resets.
    /// </summary>
    public unsafe struct RawRecord72 { public void* Pointer; }
    public unsafe struct RawRecord74 { public void* Pointer; }
    public unsafe struct RawRecord75 { public void* Pointer; }
    public unsafe struct RawRecord76 { public void* Pointer; }
    public unsafe struct RawRecord77 { public void* Pointer; }
    public unsafe struct RawRecord78 { public void* Pointer; }
    public unsafe struct RawRecord79 { public void* Pointer; }
    /// <summary>
    /// RawRecord80 and RawRecord85 go to ReleaseThreadMultiStart and ReleaseThreadParameters, which
    /// call ResetModelRecord like the Reset…Model functions.
    /// </summary>
    public unsafe struct RawRecord80 { public void* Pointer; }
    public unsafe struct RawRecord83 { public void* Pointer; }
    public unsafe struct RawRecord84 { public void* Pointer; }
    public unsafe struct RawRecord85 { public void* Pointer; }
    public unsafe struct RawRecord86 { public void* Pointer; }
    public unsafe struct RawRecord87 { public void* Pointer; }
    public unsafe struct RawRecord88 { public void* Pointer; }
    public unsafe struct RawRecord91 { public void* Pointer; }
    public unsafe struct RawRecord93 { public void* Pointer; }
    /// <summary>
    /// RawRecord99 is the record that SetCollectionObserverRecord and ResetCollectionObserver pass
    /// to SetModelRecord with a NativeCollectionProxy.
    /// </summary>
    public unsafe struct RawRecord99 { public void* Pointer; }
    /// <summary>
    /// From here the RawRecord types are observer records, taken by Reset…Observer functions. For
    /// example, ResetToolAxisObserver takes RawRecord106 and ResetNativeLeadObserver takes
    /// RawRecord120.
    /// </summary>
    public unsafe struct RawRecord106 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct RawRecord107 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct RawRecord108 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct RawRecord109 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct RawRecord110 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct RawRecord116 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct RawRecord117 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct RawRecord118 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct RawRecord119 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct RawRecord120 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct RawRecord121 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct RawRecord122 { public IModelObserver* Observer; public ModelSubject* Subject; }
    /// <summary>
    /// The NativeRecord types are observer records as well, such as NativeRecord04 for the stock to
    /// leave observer and NativeRecord05 for the stock update observer.
    /// </summary>
    public unsafe struct NativeRecord03 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord04 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord05 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord08 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord12 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord13 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord14 { public IModelObserver* Observer; public ModelSubject* Subject; }
    /// <summary>
    /// NativeRecord15 and NativeRecord16 take the step method and rough motion control observers,
    /// whose model records are RawRecord67 and RawRecord68.
    /// </summary>
    public unsafe struct NativeRecord15 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord16 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord18 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord19 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord20 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord22 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord23 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord24 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord25 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord26 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord27 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord28 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord30 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord31 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord32 { public IModelObserver* Observer; public ModelSubject* Subject; }
    /// <summary>
    /// NativeRecord31, 32 and 33 carry the overcut unit, overcut and thread parameters observers.
    /// NativeMethods names the functions for the first two Assign… rather than Reset….
    /// </summary>
    public unsafe struct NativeRecord33 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord34 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord35 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord36 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord38 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord39 { public IModelObserver* Observer; public ModelSubject* Subject; }
    public unsafe struct NativeRecord41 { public IModelObserver* Observer; public ModelSubject* Subject; }
    /// <summary>
    /// NativeRecord46 keeps the NativeRecord name but has ModelRecord's single-pointer layout.
    /// SetWrappingRecord passes it to SetModelRecord with a NativeBlock64.
    /// </summary>
    public unsafe struct NativeRecord46 { public void* Pointer; }
}
