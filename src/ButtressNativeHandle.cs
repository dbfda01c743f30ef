/*
 * Two disposable wrappers over records allocated through NativeRecords. One holds the buttress
 * model pointer and hands it back or resets the model. The other holds an observer record for the
 * same model and connects an observer implementation to it. Both keep the record address in pPtr
 * and free it through the matching NativeRecords call on Dispose. Each native read or reset is
 * followed by GC.KeepAlive, so the handle stays reachable until that access has finished.
 */
using System;

/// <summary>
/// Encapsulates the interface IToolpathLatheThreadCustomShapeParametricButtress
/// </summary>
public sealed unsafe partial class ButtressNativeHandle : IDisposable
{
    private NativeLayouts.RawRecord72* pPtr = null;

    public unsafe ButtressNativeHandle(IToolpathLatheThreadCustomShapeParametricButtress* model)
    {
        pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord72>(model);
    }

    /// <summary>
    /// pPtr is overwritten with whatever the free call returns, replacing the released record's
    /// address.
    /// </summary>
    private unsafe void ReleaseOnDispose() => pPtr = NativeRecords.FreeModelRecord(pPtr);

    private void ReleaseOnFinalize() => ReleaseOnDispose();

    public IToolpathLatheThreadCustomShapeParametricButtress* GetNativeModel()
    {
        // Reads the first pointer-sized slot of the record as the model pointer;
        // op_MemberSelection below performs the same read.
        IToolpathLatheThreadCustomShapeParametricButtress* nativeModel = *(IToolpathLatheThreadCustomShapeParametricButtress**)pPtr;
        GC.KeepAlive(this);
        return nativeModel;
    }

    public IToolpathLatheThreadCustomShapeParametricButtress* op_MemberSelection()
    {
        IToolpathLatheThreadCustomShapeParametricButtress* nativeModel = *(IToolpathLatheThreadCustomShapeParametricButtress**)pPtr;
        GC.KeepAlive(this);
        return nativeModel;
    }

    public void reset()
    {
        NativeInterop.ResetButtressModel(pPtr);
        GC.KeepAlive(this);
    }

    #region CLASS CONSTRUCTION

    /// <summary>
    /// Both branches reach the same release, since ReleaseOnFinalize just forwards to
    /// ReleaseOnDispose.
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
}

/// <summary>
/// Encapsulates the interface IToolpathLatheThreadCustomShapeParametricButtressModelObserver
/// </summary>
public sealed unsafe partial class ButtressObserverHandle : IDisposable
{
    private NativeLayouts.NativeRecord20* pPtr = null;

    public unsafe ButtressObserverHandle(void* model)
    {
        pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord20>(model);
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
    /// Passes this handle's record together with the given observer implementation to the native
    /// reset call.
    /// </summary>
    public void reset(ManagedUI.Interop.ButtressModelObserverImpl* ptr)
    {
        NativeInterop.ResetButtressObserver(pPtr, ptr);
        GC.KeepAlive(this);
    }
}
