// Our native layer: the functions that the handles call, each over NativeRecords.
using System.Runtime.InteropServices;
using ManagedUI.Interop;
using NativeLayouts;

public static unsafe class NativeFunctions
{
    /// <summary>
    /// Allocates size bytes with NativeMemory.AllocZeroed, so every byte starts at zero. A failed
    /// allocation throws OutOfMemoryException rather than returning null.
    /// </summary>
    public static void* @new(ulong size) => NativeMemory.AllocZeroed((nuint)size);

    public static void delete(void* block, ulong size) => NativeMemory.Free(block);

    /// <summary>
    /// Frees a NativeHandleBase block the same way, and the same rule applies to where that block
    /// came from.
    /// </summary>
    public static void ReleaseHandleBase(NativeHandleBase* block) => NativeMemory.Free(block);

    /// <summary>
    /// Returns what SetModelRecord gives back for the record and proxy, typed as RawRecord99, a
    /// single-pointer record.
    /// </summary>
    public static RawRecord99* SetCollectionObserverRecord(RawRecord99* record, NativeCollectionProxy* proxy) => NativeRecords.SetModelRecord(record, proxy);

    /// <summary>
    /// Makes the same call for a NativeRecord46 and a NativeBlock64. NativeRecord46 also has just
    /// one pointer field.
    /// </summary>
    public static NativeRecord46* SetWrappingRecord(NativeRecord46* record, NativeBlock64* block) => NativeRecords.SetModelRecord(record, block);

    public static void ResetCollectionObserver(RawRecord99* record, NativeCollectionProxy* proxy) => NativeRecords.SetModelRecord(record, proxy);

    /// <summary>
    /// From here on, each Reset…Observer function passes an observer record with Observer and
    /// Subject fields, plus a typed observer, to ResetObserverRecord. Only the pointer types differ
    /// from one function to the next.
    /// </summary>
    public static void ResetViewObserver(RawRecord116* record, NativeViewModelProxy* observer) => NativeRecords.ResetObserverRecord(record, observer);

    /// <summary>
    /// From here on, each Reset…Model function passes a record with a single Pointer field to
    /// ResetModelRecord. The record type fixes which record a caller may pass.
    /// </summary>
    public static void ResetOutputModel(RawRecord51* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetOutputObserver(RawRecord121* record, NativeObserverProxy* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetModelProxyObserver(RawRecord122* record, NativeModelProxy* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetStockToLeaveModel(RawRecord56* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetStartPointModel(RawRecord79* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetStartActionModel(RawRecord78* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetRoughMotionControlModel(RawRecord68* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetStepMethodModel(RawRecord67* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetToolAngleModel(RawRecord91* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetRopeModel(RawRecord74* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetRetractFeedRateUnitModel(RawRecord86* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetCustomManagerModel(RawRecord65* record) => NativeRecords.ResetModelRecord(record);

    /// <summary>
    /// The observer records from here down are NativeRecord types. They have the same two-field
    /// layout as the RawRecord observer records above.
    /// </summary>
    public static void ResetCustomManagerObserver(NativeRecord13* record, NativeModelObserverCallback* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetStartPointObserver(NativeRecord27* record, NativeStartPointData* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetStartActionObserver(NativeRecord26* record, NativeStartActionData* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetStepMethodObserver(NativeRecord15* record, NativeStepMethodListener* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetRetractFeedRateUnitObserver(NativeRecord34* record, RetractFeedRateUnitObserver* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetRoughMotionControlObserver(NativeRecord16* record, NativeModelListener* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetRopeObserver(NativeRecord22* record, RopeModelObserverImpl* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetTargetDescriptorObserver(NativeRecord30* record, NativeTargetDescriptor* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetSourceDescriptorObserver(NativeRecord38* record, NativeSourceDescriptor* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetToolAngleObserver(NativeRecord39* record, NativeObserverTarget* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetStockToLeaveObserver(NativeRecord04* record, StockToLeaveObserver* observer) => NativeRecords.ResetObserverRecord(record, observer);

    /// <summary>
    /// The geometry chain pair uses a RawRecord39 model record and a RawRecord109 observer record.
    /// </summary>
    public static void ResetGeometryChainModel(RawRecord39* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetGeometryChainObserver(RawRecord109* record, GeometryChainObserver* observer) => NativeRecords.ResetObserverRecord(record, observer);

    /// <summary>
    /// ReleaseThreadMultiStart and ReleaseThreadParameters make the same ResetModelRecord call as
    /// the Reset…Model functions, on RawRecord80 and RawRecord85.
    /// </summary>
    public static void ReleaseThreadMultiStart(RawRecord80* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetThreadMultiStartObserver(NativeRecord28* record, NativeMultiStartObserverCallbacks* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ReleaseThreadParameters(RawRecord85* record) => NativeRecords.ResetModelRecord(record);

    /// <summary>
    /// Pairs with ReleaseThreadParameters, just as ResetThreadMultiStartObserver pairs with
    /// ReleaseThreadMultiStart.
    /// </summary>
    public static void ResetThreadParametersObserver(NativeRecord33* record, NativeObserverCallbacks* observer) => NativeRecords.ResetObserverRecord(record, observer);
}
