/*
 * Disposable wrappers for a native square shape. SquareNativeHandle keeps the model pointer inside
 * a record from NativeRecords.NewModelRecord, and it can read that pointer back or reset the
 * model. SquareObserverHandle keeps an observer record for the same model and attaches an observer
 * implementation to it through reset. Each one releases its record on Dispose, by either path,
 * through the matching NativeRecords free call.
 */
using System;

/// <summary>
/// Encapsulates the interface IToolpathLatheThreadCustomShapeParametricSquare
/// </summary>
public sealed unsafe partial class SquareNativeHandle : IDisposable
{
    private NativeLayouts.RawRecord75* pPtr = null;

    public unsafe SquareNativeHandle(IToolpathLatheThreadCustomShapeParametricSquare* model)
    {
        pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord75>(model);
    }

    private unsafe void ReleaseOnDispose() => pPtr = NativeRecords.FreeModelRecord(pPtr);

    private void ReleaseOnFinalize() => ReleaseOnDispose();

    public IToolpathLatheThreadCustomShapeParametricSquare* GetNativeModel()
    {
        // The record's first slot is read as a pointer to the model; KeepAlive holds this handle
        // until after the read.
        IToolpathLatheThreadCustomShapeParametricSquare* nativeModel = *(IToolpathLatheThreadCustomShapeParametricSquare**)pPtr;
        GC.KeepAlive(this);
        return nativeModel;
    }

    public IToolpathLatheThreadCustomShapeParametricSquare* op_MemberSelection()
    {
        IToolpathLatheThreadCustomShapeParametricSquare* nativeModel = *(IToolpathLatheThreadCustomShapeParametricSquare**)pPtr;
        GC.KeepAlive(this);
        return nativeModel;
    }

    public void reset()
    {
        // Passes the record itself, not the model pointer read from it, to the native reset.
        NativeInterop.ResetSquareModel(pPtr);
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

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion
}

/// <summary>
/// Encapsulates the interface IToolpathLatheThreadCustomShapeParametricSquareModelObserver
/// </summary>
public sealed unsafe partial class SquareObserverHandle : IDisposable
{
    private NativeLayouts.NativeRecord23* pPtr = null;

    public unsafe SquareObserverHandle(void* model)
    {
        pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord23>(model);
    }

    private unsafe void ReleaseOnDispose() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

    private void ReleaseOnFinalize() => ReleaseOnDispose();

    #region CLASS CONSTRUCTION

    /// <summary>
    /// The finalize path forwards to the dispose path, so the observer record is freed the same way
    /// whichever branch runs.
    /// </summary>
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

    public void reset(ManagedUI.Interop.SquareModelObserverImpl* ptr)
    {
        NativeInterop.ResetSquareObserver(pPtr, ptr);
        GC.KeepAlive(this);
    }
}
