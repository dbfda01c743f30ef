// Our native layer: the functions that the handles call, each over NativeRecords.
using ManagedUI.Interop;
using NativeLayouts;

/// <summary>
/// Each method hands its typed record to NativeRecords as a void pointer, so the record type only
/// has to match the layout NativeRecords reads: a model record keeps its model pointer in its first
/// field, and an observer record keeps its observer first and the watched subject second.
/// </summary>
public static unsafe class NativeModule
{
    /// <summary>
    /// Only the model pointer is set to null; the record stays allocated until
    /// NativeRecords.FreeModelRecord frees it, and a null record does nothing.
    /// </summary>
    public static void ResetBAxisManager(RawRecord40* record) => NativeRecords.ResetModelRecord(record);

    /// <summary>
    /// The old observer is unhooked from the subject only if the subject still points at it, and is
    /// then freed with its GCHandle. From here on the record owns the new observer, and passing
    /// null just detaches.
    /// </summary>
    public static void ResetBAxisObserver(RawRecord110* record, NativeBAxisObserver* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetClearanceMethodModel(RawRecord58* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetFeedRateUnit(RawRecord49* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetModelObserver(NativeRecord41* record, ManagedUI.Interop.NativeModelObserver* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetModelObserver(RawRecord119* record, ManagedUI.Interop.NativeModelObserver* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetParametricModel(RawRecord71* record) => NativeRecords.ResetModelRecord(record);

    /// <summary>
    /// The observer is read as an IModelObserver, so it must come from
    /// NativeRecords.CreateObserver, which puts the GCHandle that freeing releases in the second
    /// field.
    /// </summary>
    public static void ResetParametricObserver(NativeRecord19* record, NativeArgument* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetShapeStyleModel(RawRecord70* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetShapeStyleObserver(NativeRecord18* record, NativeShapeStyleArgument* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetStockClearanceModel(RawRecord55* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetStockClearanceObserver(NativeRecord03* record, NativeStockClearanceListener* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetThreadAccelerationModel(RawRecord60* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetThreadAccelerationObserver(NativeRecord08* record, NativeThreadAccelerationListener* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetToolDisplay(RawRecord93* record) => NativeRecords.ResetModelRecord(record);
}
