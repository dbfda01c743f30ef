// Our native layer: the functions that the handles call, each over NativeRecords.
using System.Runtime.InteropServices;
using ManagedUI.Interop;
using NativeLayouts;

public static unsafe class Module1
{
    public static void* @new(ulong size) => NativeMemory.AllocZeroed((nuint)size);

    public static void delete(void* block, ulong size) => NativeMemory.Free(block);

    public static void kml(NativeHandleBase* block) => NativeMemory.Free(block);

    public static RawRecord99* kjs(RawRecord99* record, NativeCollectionProxy* proxy) => NativeRecords.SetModelRecord(record, proxy);

    public static NativeRecord46* kjt(NativeRecord46* record, NativeBlock64* block) => NativeRecords.SetModelRecord(record, block);

    public static void knu(RawRecord99* record, NativeCollectionProxy* proxy) => NativeRecords.SetModelRecord(record, proxy);

    public static void kri(RawRecord116* record, NativeViewModelProxy* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ktg(RawRecord51* record) => NativeRecords.ResetModelRecord(record);

    public static void ktr(RawRecord121* record, NativeObserverProxy* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void kvx(RawRecord122* record, NativeModelProxy* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void lmd(RawRecord56* record) => NativeRecords.ResetModelRecord(record);

    public static void mdk(RawRecord79* record) => NativeRecords.ResetModelRecord(record);

    public static void mdm(RawRecord78* record) => NativeRecords.ResetModelRecord(record);

    public static void mdt(RawRecord68* record) => NativeRecords.ResetModelRecord(record);

    public static void mdx(RawRecord67* record) => NativeRecords.ResetModelRecord(record);

    public static void mer(RawRecord91* record) => NativeRecords.ResetModelRecord(record);

    public static void mff(RawRecord74* record) => NativeRecords.ResetModelRecord(record);

    public static void mfi(RawRecord86* record) => NativeRecords.ResetModelRecord(record);

    public static void mfm(RawRecord65* record) => NativeRecords.ResetModelRecord(record);

    public static void mto(NativeRecord13* record, NativeModelObserverCallback* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void mux(NativeRecord27* record, NativeStartPointData* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void muy(NativeRecord26* record, NativeStartActionData* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void mvb(NativeRecord15* record, NativeStepMethodListener* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void mvh(NativeRecord34* record, aac* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void nzh(NativeRecord16* record, NativeModelListener* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void odi(NativeRecord22* record, aqr* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void oii(NativeRecord30* record, NativeTargetDescriptor* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void omi(NativeRecord38* record, NativeSourceDescriptor* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void oni(NativeRecord39* record, NativeObserverTarget* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void osi(NativeRecord04* record, ati* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void pgk(RawRecord39* record) => NativeRecords.ResetModelRecord(record);

    public static void phj(RawRecord109* record, axl* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ReleaseThreadMultiStart(RawRecord80* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetThreadMultiStartObserver(NativeRecord28* record, NativeMultiStartObserverCallbacks* observer) => NativeRecords.ResetObserverRecord(record, observer);

    public static void ReleaseThreadParameters(RawRecord85* record) => NativeRecords.ResetModelRecord(record);

    public static void ResetThreadParametersObserver(NativeRecord33* record, NativeObserverCallbacks* observer) => NativeRecords.ResetObserverRecord(record, observer);
}
