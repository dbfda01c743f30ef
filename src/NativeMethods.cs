// Our native layer: the functions that the handles call, each over NativeRecords.
using ManagedUI.Interop;
using NativeLayouts;

/// <summary>
/// The Assign…, Release… and Reset… prefixes here do not change the call: observer functions go to
/// ResetObserverRecord and model functions go to ResetModelRecord.
/// </summary>
public static unsafe class NativeMethods
{
    /// <summary>
    /// Cut depth's model record is RawRecord66, which ResetEditableCutDepthMethodPointer resets
    /// further down.
    /// </summary>
    public static void AssignCutDepthObserver(NativeRecord14* record, NativeCutDepthValue* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void AssignOvercutObserver(NativeRecord32* record, NativeOvercutValue* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void AssignOvercutUnitObserver(NativeRecord31* record, NativeOvercutUnitValue* observer) => NativeRecords.ResetObserverRecord(record, observer);

    /// <summary>
    /// ReleaseEditableRetractMethod and ReleaseRetractMotion take RawRecord87 and RawRecord88. The
    /// editable retract observer record is NativeRecord35, and the retract observer record is
    /// NativeRecord36.
    /// </summary>
    public static void ReleaseEditableRetractMethod(RawRecord87* record) => NativeRecords.ResetModelRecord(record);

    public static void ReleaseFinishMotionControl(RawRecord64* record) => NativeRecords.ResetModelRecord(record);

    public static void ReleaseRetractMotion(RawRecord88* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetEditableCutDepthMethodPointer(RawRecord66* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetEditableRetractObserver(NativeRecord35* record, NativeEditableRetractObserverTarget* observer) => NativeRecords.ResetObserverRecord(record, observer);

    /// <summary>
    /// ResetModelObserver is overloaded by record type: RawRecord107 with a ModelObserverTarget, or
    /// NativeRecord12 with a NativeFinishMotionObserverTarget. The pointer types a caller passes
    /// pick the overload, and a mismatched pair fails to compile.
    /// </summary>
    public static void ResetModelObserver(RawRecord107* record, ModelObserverTarget* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetModelObserver(NativeRecord12* record, NativeFinishMotionObserverTarget* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetNativeLead(RawRecord50* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetNativeLeadObserver(RawRecord120* record, LeadObserver* observer) => NativeRecords.ResetObserverRecord(record, observer);

    /// <summary>
    /// ResetNativeModel is overloaded the same way, on RawRecord37 and RawRecord38.
    /// ResetNativeObserver's RawRecord108 record takes a CompensationDirectionObserver.
    /// </summary>
    public static void ResetNativeModel(RawRecord37* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetNativeModel(RawRecord38* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetNativeObserver(RawRecord108* record, CompensationDirectionObserver* observer) => NativeRecords.ResetObserverRecord(record, observer);

    /// <summary>
    /// These reset the overcut and overcut unit model records, RawRecord84 and RawRecord83. Their
    /// observers go through AssignOvercutObserver and AssignOvercutUnitObserver above.
    /// </summary>
    public static void ResetOvercutPointer(RawRecord84* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetOvercutUnitPointer(RawRecord83* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetRetractObserver(NativeRecord36* record, NativeRetractObserverTarget* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetStockUpdateModel(RawRecord57* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetStockUpdateObserver(NativeRecord05* record, StockUpdateObserverImpl* observer) => NativeRecords.ResetObserverRecord(record, observer);

    /// <summary>
    /// The tool axis pair uses RawRecord36 for the model and RawRecord106 for its observer.
    /// </summary>
    public static void ResetToolAxisControlMethod(RawRecord36* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetToolAxisObserver(RawRecord106* record, ToolAxisObserverTarget* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetToolCheckPositionModel(RawRecord77* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetToolCheckPositionObserver(NativeRecord25* record, ToolCheckPositionObserverImpl* observer) => NativeRecords.ResetObserverRecord(record, observer);
}
