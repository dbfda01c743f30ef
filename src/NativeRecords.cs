// Our native layer: allocates and frees the records behind the handles, and the observers that
// forward a model's change notice to a view model.
using System;
using System.Runtime.InteropServices;

public static unsafe class NativeRecords
{
    /// <summary>A model record: its first field is the model pointer.</summary>
    public static T* NewModelRecord<T>(void* model) where T : unmanaged
    {
        return SetModelRecord((T*)NativeMemory.AllocZeroed((nuint)sizeof(T)), model);
    }

    public static T* SetModelRecord<T>(T* record, void* model) where T : unmanaged
    {
        *(void**)record = model;
        return record;
    }

    /// <summary>An observer record: no observer yet, and the subject of the model it watches.</summary>
    public static T* NewObserverRecord<T>(void* model) where T : unmanaged
    {
        T* record = (T*)NativeMemory.AllocZeroed((nuint)sizeof(T));
        ((void**)record)[1] = model;
        return record;
    }

    /// <summary>Clears the model pointer; a record already freed by Dispose is left alone.</summary>
    public static void ResetModelRecord(void* record)
    {
        if (record != null)
            *(void**)record = null;
    }

    /// <summary>Detaches the old observer from its subject, frees it, and attaches the new one.</summary>
    public static void ResetObserverRecord(void* record, void* observer)
    {
        if (record == null)
            return;
        IModelObserver** slot = (IModelObserver**)record;
        ModelSubject* subject = ((ModelSubject**)record)[1];
        if (*slot != null)
        {
            if (subject != null && subject->Observer == *slot)
                subject->Observer = null;
            FreeObserver(*slot);
        }
        *slot = (IModelObserver*)observer;
        if (*slot != null && subject != null)
            subject->Observer = *slot;
    }

    public static T* FreeModelRecord<T>(T* record) where T : unmanaged
    {
        NativeMemory.Free(record);
        return null;
    }

    public static T* FreeObserverRecord<T>(T* record) where T : unmanaged
    {
        if (record != null)
            ResetObserverRecord(record, null);
        NativeMemory.Free(record);
        return null;
    }

    /// <summary>The flags of an editable, announced after its "Value".</summary>
    private static readonly string[] s_EditableFlags = { "IsEnabled", "HasValue", "IsHardLocked", "IsSoftLocked" };

    /// <summary>
    /// An observer whose change notice raises PropertyChanged(propertyName) on the view model, and
    /// for an editable ("Value") its flags too. The GCHandle in its second field keeps the callback
    /// until the observer is freed.
    /// </summary>
    public static T* CreateObserver<T>(Action<string> raisePropertyChanged, string propertyName) where T : unmanaged
    {
        void** observer = (void**)NativeMemory.AllocZeroed((nuint)sizeof(T));
        ((IModelObserver*)observer)->ModelChanged = &OnModelChanged;
        Action notify = () => raisePropertyChanged(propertyName);
        if (propertyName == "Value")
            notify += () => Array.ForEach(s_EditableFlags, raisePropertyChanged);
        observer[1] = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(notify));
        return (T*)observer;
    }

    private static void OnModelChanged(IModelObserver* observer)
    {
        ((Action)GCHandle.FromIntPtr((IntPtr)((void**)observer)[1]).Target)();
    }

    private static void FreeObserver(IModelObserver* observer)
    {
        GCHandle.FromIntPtr((IntPtr)((void**)observer)[1]).Free();
        NativeMemory.Free(observer);
    }
}
