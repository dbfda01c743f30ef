// Stand-in for the host program's managed library (MCCoreBase.Interop.Toolpath): only the members
// that our code calls. Our view models derive from these bases.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MCCoreBase.Interop.Toolpath
{
    public abstract class HostViewModel : IDisposable
    {
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public abstract class ToolpathAxisCombinationViewModel : HostViewModel
    {
    }

    public abstract class CoolantReferenceViewModelBase : HostViewModel
    {
    }

    /// <summary>A setting of a piece of equipment (a coolant state, say), kept as int.</summary>
    public abstract unsafe class EquipmentSettingReferenceViewModel : HostViewModel
    {
        private readonly IEditableInt* m_Setting;

        protected EquipmentSettingReferenceViewModel(IEditableInt* setting) => m_Setting = setting;

        public int Value { get => m_Setting->Value; set => m_Setting->Value = value; }
    }

    public abstract unsafe class MiscellaneousIntegerViewModelBase : HostViewModel
    {
        private readonly IEditableInt* m_Value;

        protected MiscellaneousIntegerViewModelBase(IEditableInt* value) => m_Value = value;

        public int Value { get => m_Value->Value; set => m_Value->Value = value; }
    }

    public abstract unsafe class MiscellaneousRealViewModelBase : HostViewModel
    {
        private readonly IEditableDouble* m_Value;

        protected MiscellaneousRealViewModelBase(IEditableDouble* value) => m_Value = value;

        public double Value { get => m_Value->Value; set => m_Value->Value = value; }
    }

    /// <summary>A read-only list of view models that disposes its items with itself.</summary>
    public class HostViewModelCollection<T> : ReadOnlyObservableCollection<T>, IDisposable where T : HostViewModel
    {
        private readonly ObservableCollection<T> m_Items;

        public HostViewModelCollection(IList<T> items) : this(new ObservableCollection<T>(items))
        {
        }

        private HostViewModelCollection(ObservableCollection<T> items) : base(items)
        {
            m_Items = items;
        }

        public void Add(T item) => m_Items.Add(item);

        public void Dispose()
        {
            foreach (T item in this)
                item.Dispose();
        }
    }

    public class CoolantReferenceViewModelCollection : HostViewModelCollection<CoolantReferenceViewModelBase>
    {
        public CoolantReferenceViewModelCollection(IList<CoolantReferenceViewModelBase> items) : base(items) { }
    }

    public class MiscellaneousIntegerViewModelCollection : HostViewModelCollection<MiscellaneousIntegerViewModelBase>
    {
        public MiscellaneousIntegerViewModelCollection(IList<MiscellaneousIntegerViewModelBase> items) : base(items) { }
    }

    public class MiscellaneousRealViewModelCollection : HostViewModelCollection<MiscellaneousRealViewModelBase>
    {
        public MiscellaneousRealViewModelCollection(IList<MiscellaneousRealViewModelBase> items) : base(items) { }
    }
}
