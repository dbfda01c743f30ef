/*
 * Disposable wrappers for a native trapezoidal shape. TrapezoidalNativeHandle stores the model
 * pointer in a record allocated by NativeRecords.NewModelRecord. It returns that pointer from
 * GetNativeModel or op_MemberSelection and can reset the model natively. TrapezoidalObserverHandle
 * holds an observer record and attaches an observer implementation through reset. Both release
 * their records through NativeRecords on Dispose, and each read or reset ends with GC.KeepAlive.
 */
using System;

/// <summary>
/// Encapsulates the interface IToolpathLatheThreadCustomShapeParametricTrapezoidal
/// </summary>
public sealed unsafe partial class TrapezoidalNativeHandle : IDisposable
{
    private NativeLayouts.RawRecord76* pPtr = null;

    public unsafe TrapezoidalNativeHandle(IToolpathLatheThreadCustomShapeParametricTrapezoidal* model)
    {
        pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord76>(model);
    }

    /// <summary>
    /// pPtr is overwritten with the free call's result.
    /// </summary>
    private unsafe void ReleaseOnDispose() => pPtr = NativeRecords.FreeModelRecord(pPtr);

    private void ReleaseOnFinalize() => ReleaseOnDispose();

    public IToolpathLatheThreadCustomShapeParametricTrapezoidal* GetNativeModel()
    {
        IToolpathLatheThreadCustomShapeParametricTrapezoidal* nativeModel = *(IToolpathLatheThreadCustomShapeParametricTrapezoidal**)pPtr;
        GC.KeepAlive(this);
        return nativeModel;
    }

    /// <summary>
    /// Identical to GetNativeModel: the first pointer-sized slot of the record is returned as the
    /// model pointer.
    /// </summary>
    public IToolpathLatheThreadCustomShapeParametricTrapezoidal* op_MemberSelection()
    {
        IToolpathLatheThreadCustomShapeParametricTrapezoidal* nativeModel = *(IToolpathLatheThreadCustomShapeParametricTrapezoidal**)pPtr;
        GC.KeepAlive(this);
        return nativeModel;
    }

    public void reset()
    {
        NativeInterop.ResetTrapezoidalModel(pPtr);
        GC.KeepAlive(this);
    }

    #region CLASS CONSTRUCTION

    private void Dispose(bool disposing)
    {
        if (disposing)
        {
            ReleaseOnDispose();
        }
        else
        {
            ReleaseOnFinalize();
        }
    }

    /// <summary>
    /// Dispose(true) releases the record; SuppressFinalize then tells the runtime not to finalize
    /// this object.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion
}

/// <summary>
/// Encapsulates the interface IToolpathLatheThreadCustomShapeParametricTrapezoidalModelObserver
/// </summary>
public sealed unsafe partial class TrapezoidalObserverHandle : IDisposable
{
    private NativeLayouts.NativeRecord24* pPtr = null;

    public unsafe TrapezoidalObserverHandle(void* model)
    {
        pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord24>(model);
    }

    private unsafe void ReleaseOnDispose() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

    private void ReleaseOnFinalize() => ReleaseOnDispose();

    #region CLASS CONSTRUCTION

    private void Dispose(bool disposing)
    {
        if (disposing)
        {
            ReleaseOnDispose();
        }
        else
        {
            ReleaseOnFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion

    /// <summary>
    /// Hands the record and the observer implementation pointer to the native reset; KeepAlive
    /// keeps this handle reachable through that call.
    /// </summary>
    public void reset(ManagedUI.Interop.TrapezoidalModelObserverImpl* ptr)
    {
        NativeInterop.ResetTrapezoidalObserver(pPtr, ptr);
        GC.KeepAlive(this);
    }
}
