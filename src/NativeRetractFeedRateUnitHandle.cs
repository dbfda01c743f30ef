/*
 * Four sealed handles, each owning one natively allocated record: two wrap editable models (the
 * feed rate unit and the parametric rope) and two wrap the observers attached to them. Model
 * handles read their model back through the record, observer handles install an observer through
 * reset, and every handle frees its record on Dispose through NativeRecords. Each view model base
 * creates one model handle and one observer handle from the same model pointer and disposes the
 * observer handle first.
 */
using System;


public sealed partial class NativeRetractFeedRateUnitHandle : IDisposable
{
    private unsafe NativeLayouts.RawRecord86* pPtr;

    public unsafe NativeRetractFeedRateUnitHandle(IToolpathLatheThreadRetractMotion.IEditableFeedRateUnit* model)
    {
        // The record is allocated from the model pointer; GetModel later reads a model pointer
        // back from the start of this record.
        pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord86>(model);
    }

    /// <summary>
    /// Both Dispose paths end here, since FinalizeNative forwards to it; pPtr is overwritten with
    /// FreeModelRecord's return value.
    /// </summary>
    private unsafe void DestroyNative() => pPtr = NativeRecords.FreeModelRecord(pPtr);

    private void FinalizeNative() => DestroyNative();

    public unsafe IToolpathLatheThreadRetractMotion.IEditableFeedRateUnit* GetModel()
    {
        // Treats the record as a pointer-to-pointer and returns its first pointer-sized field;
        // this is only meaningful while the record has not been freed.
        return *(IToolpathLatheThreadRetractMotion.IEditableFeedRateUnit**)pPtr;
    }

    /// <summary>
    /// Identical to GetModel.
    /// </summary>
    public unsafe IToolpathLatheThreadRetractMotion.IEditableFeedRateUnit* op_MemberSelection()
    {
        return *(IToolpathLatheThreadRetractMotion.IEditableFeedRateUnit**)pPtr;
    }

    public unsafe void reset()
    {
        // Called by FeedRateUnitViewModelBase.ReleaseNativeModel after its setters run and before
        // Dispose frees the record.
        NativeFunctions.ResetRetractFeedRateUnitModel(pPtr);
    }

    #region Disposable Pattern Implementation
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose(bool disposing)
    {
        // Both branches end in DestroyNative, so explicit and finalizer-time disposal free the
        // record the same way.
        if (disposing)
        {
            DestroyNative();
        }
        else
        {
            FinalizeNative();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    #endregion
}

public sealed partial class NativeRetractFeedRateUnitObserverHandle : IDisposable
{
    private unsafe NativeLayouts.NativeRecord34* pPtr;

    public unsafe NativeRetractFeedRateUnitObserverHandle(void* model)
    {
        // The model pointer is taken as void*, so this handle does not depend on the model's
        // interface type.
        pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord34>(model);
    }

    private unsafe void DestroyNative() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

    private void FinalizeNative() => DestroyNative();

    public unsafe void reset(ManagedUI.Interop.RetractFeedRateUnitObserver* ptr)
    {
        // Passes both the observer record and the new observer to native code;
        // FeedRateUnitViewModelBase calls it once, in its constructor.
        NativeFunctions.ResetRetractFeedRateUnitObserver(pPtr, ptr);
    }

    #region Disposable Pattern Implementation
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose(bool disposing)
    {
        if (disposing)
        {
            DestroyNative();
        }
        else
        {
            FinalizeNative();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    #endregion
}

public sealed partial class NativeParametricRopeHandle : IDisposable
{
    private unsafe NativeLayouts.RawRecord74* pPtr;

    public unsafe NativeParametricRopeHandle(IToolpathLatheThreadCustomShapeParametricRope* model)
    {
        pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord74>(model);
    }

    private unsafe void DestroyNative() => pPtr = NativeRecords.FreeModelRecord(pPtr);

    private void FinalizeNative() => DestroyNative();

    public unsafe IToolpathLatheThreadCustomShapeParametricRope* GetModel()
    {
        return *(IToolpathLatheThreadCustomShapeParametricRope**)pPtr;
    }

    public unsafe IToolpathLatheThreadCustomShapeParametricRope* op_MemberSelection()
    {
        return *(IToolpathLatheThreadCustomShapeParametricRope**)pPtr;
    }

    public unsafe void reset()
    {
        NativeFunctions.ResetRopeModel(pPtr);
    }

    #region Disposable Pattern Implementation
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose(bool disposing)
    {
        if (disposing)
        {
            DestroyNative();
        }
        else
        {
            FinalizeNative();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    #endregion
}

public sealed partial class NativeRopeObserverHandle : IDisposable
{
    private unsafe NativeLayouts.NativeRecord22* pPtr;

    public unsafe NativeRopeObserverHandle(void* model)
    {
        pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord22>(model);
    }

    private unsafe void DestroyNative() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

    private void FinalizeNative() => DestroyNative();

    #region Disposable Pattern Implementation
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose(bool disposing)
    {
        if (disposing)
        {
            DestroyNative();
        }
        else
        {
            FinalizeNative();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    #endregion

    /// <summary>
    /// Installs the observer created in the ParametricRopeViewModelBase constructor, the same way
    /// the feed-rate-unit observer handle does.
    /// </summary>
    public unsafe void reset(ManagedUI.Interop.RopeModelObserverImpl* ptr)
    {
        NativeFunctions.ResetRopeObserver(pPtr, ptr);
    }
}
