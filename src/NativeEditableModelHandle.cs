// Our native layer: the handle pair under the work-offset method, max insert depth type and pass
// method editors, and under the bases that have no handle pair of their own (the double, int,
// bool and string editors among them).
using System;
using NativeLayouts;

/// <summary>
/// Owns one native model record, which the constructor allocates around the given model pointer and
/// Dispose frees. The sealed subclasses below only fix T.
/// </summary>
public unsafe class NativeEditableModelHandle<T> : IDisposable where T : unmanaged
{
    private ModelRecord* pPtr;

    public NativeEditableModelHandle(T* model)
    {
        pPtr = NativeRecords.NewModelRecord<ModelRecord>(model);
    }

    public T* @get()
    {
        // Casting the record pointer to T** reads its first field, the model pointer stored at
        // construction. GC.KeepAlive keeps this handle reachable until the read ends.
        T* model = *(T**)pPtr;
        GC.KeepAlive(this);
        return model;
    }

    public void reset()
    {
        // reset works on the record in place and leaves pPtr as it is. ShapeCategoryCollection
        // calls it just before Dispose.
        NativeRecords.ResetModelRecord(pPtr);
        GC.KeepAlive(this);
    }

    public void Dispose()
    {
        pPtr = NativeRecords.FreeModelRecord(pPtr);
        GC.KeepAlive(this);
    }
}

/// <summary>
/// The constructor makes a record for the subject it is given, and reset later attaches an observer
/// through that record.
/// </summary>
public unsafe class NativeEditableObserverHandle : IDisposable
{
    private ObserverRecord* pPtr;

    public NativeEditableObserverHandle(void* model)
    {
        pPtr = NativeRecords.NewObserverRecord<ObserverRecord>(model);
    }

    /// <summary>
    /// ShapeCategoryCollection calls this once, right after construction, with an observer whose
    /// callback refreshes its items. It disposes this handle before it disposes its items.
    /// </summary>
    public void reset(ManagedUI.Interop.NativeModelObserver* ptr)
    {
        NativeRecords.ResetObserverRecord(pPtr, ptr);
        GC.KeepAlive(this);
    }

    public void Dispose()
    {
        pPtr = NativeRecords.FreeObserverRecord(pPtr);
        GC.KeepAlive(this);
    }
}

public sealed unsafe class NativeWorkOffsetModel : NativeEditableModelHandle<IToolpathLatheSpindleOrigin.IEditableWorkOffsetMethod>
{
    public NativeWorkOffsetModel(IToolpathLatheSpindleOrigin.IEditableWorkOffsetMethod* model) : base(model) { }
}

public sealed unsafe class AdvancedNativeModelHandle : NativeEditableModelHandle<IToolpathLatheBAxisAdvancedMotionControl.IEditableMaxInsertDepthType>
{
    public AdvancedNativeModelHandle(IToolpathLatheBAxisAdvancedMotionControl.IEditableMaxInsertDepthType* model) : base(model) { }
}

public sealed unsafe class AdvancedModelObserverHandle : NativeEditableObserverHandle
{
    public AdvancedModelObserverHandle(void* model) : base(model) { }
}

public sealed unsafe class NativePassMethodHandle : NativeEditableModelHandle<IToolpathLatheThreadCustomConditions.IEditablePassMethod>
{
    public NativePassMethodHandle(IToolpathLatheThreadCustomConditions.IEditablePassMethod* model) : base(model) { }
}

public sealed unsafe class NativePassObserverHandle : NativeEditableObserverHandle
{
    public NativePassObserverHandle(void* model) : base(model) { }
}
