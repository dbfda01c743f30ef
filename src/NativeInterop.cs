// Our native layer: the functions that the handles call, each over NativeRecords.
using ManagedUI.Interop;
using NativeLayouts;

/// <summary>
/// Holds three model and observer pairs, for buttress, square and trapezoidal, each passing
/// straight to NativeRecords. RawRecord72, 75 and 76 are the single-pointer model records;
/// NativeRecord20, 23 and 24 are the observer records.
/// </summary>
public static unsafe class NativeInterop
{
    public static void ResetButtressModel(RawRecord72* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetButtressObserver(NativeRecord20* record, ButtressModelObserverImpl* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetSquareModel(RawRecord75* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetSquareObserver(NativeRecord23* record, SquareModelObserverImpl* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ResetTrapezoidalModel(RawRecord76* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetTrapezoidalObserver(NativeRecord24* record, TrapezoidalModelObserverImpl* observer) => NativeRecords.ResetObserverRecord(record, observer);
}
