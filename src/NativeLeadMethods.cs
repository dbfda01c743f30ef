// Our native layer: the functions that the handles call, each over NativeRecords.
using ManagedUI.Interop;
using NativeLayouts;

/// <summary>
/// Holds two model and observer pairs, each call going straight to NativeRecords. Feed rate type
/// uses RawRecord48 and RawRecord118; contour modification type uses RawRecord47 and RawRecord117.
/// </summary>
public static unsafe class NativeLeadMethods
{
    public static void ResetFeedRateTypeModel(RawRecord48* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetFeedRateTypeObserver(RawRecord118* record, NativeFeedRateTypeObserver* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetContourModificationTypeModel(RawRecord47* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetContourModificationTypeObserver(RawRecord117* record, NativeContourModificationTypeObserver* observer) => NativeRecords.ResetObserverRecord(record, observer);
}
