using System;
using System.Collections.ObjectModel;
using BriraTro.Interop;

namespace ManagedUI.Interop
{
    /// <summary>
    /// The shape categories of the host's collection, one item per category with the names of the
    /// presets saved in it. The items are built anew whenever the host's collection changes.
    /// </summary>
    public unsafe class ShapeCategoryCollection : ReadOnlyObservableCollection<ToolpathLatheThreadCustomShapeParametricCategoryViewModel>, IDisposable
    {
        private bool m_IsDisposed = false;
        private readonly ObservableCollection<ToolpathLatheThreadCustomShapeParametricCategoryViewModel> m_Items;
        private readonly NativeEditableModelHandle<IToolpathLatheThreadCustomShapeParametricCategoryCollection> m_spWrapping;
        private readonly global::NativeModelObserver m_spCollectionObserver;

        public ShapeCategoryCollection(NativeShapeCategoryCollection* collection)
            : this(new ObservableCollection<ToolpathLatheThreadCustomShapeParametricCategoryViewModel>(), (IToolpathLatheThreadCustomShapeParametricCategoryCollection*)collection)
        {
        }

        private ShapeCategoryCollection(ObservableCollection<ToolpathLatheThreadCustomShapeParametricCategoryViewModel> items, IToolpathLatheThreadCustomShapeParametricCategoryCollection* collection)
            : base(items)
        {
            m_Items = items;
            m_spWrapping = new NativeEditableModelHandle<IToolpathLatheThreadCustomShapeParametricCategoryCollection>(collection);
            m_spCollectionObserver = new global::NativeModelObserver(collection);
            m_spCollectionObserver.reset(NativeRecords.CreateObserver<NativeModelObserver>(name => Refresh(), string.Empty));
            Refresh();
        }

        public IToolpathLatheThreadCustomShapeParametricCategoryCollection* RawNativeModel => m_spWrapping.@get();

        private void Refresh()
        {
            IToolpathLatheThreadCustomShapeParametricCategoryCollection* collection = RawNativeModel;
            RemoveItems();
            for (int index = 0; index < collection->Count; index++)
            {
                string[] presets = new string[collection->GetPresetCount(index)];
                for (int preset = 0; preset < presets.Length; preset++)
                    presets[preset] = collection->GetPresetName(index, preset);
                m_Items.Add(new ToolpathLatheThreadCustomShapeParametricCategoryViewModel(collection->GetName(index), presets));
            }
        }

        private void RemoveItems()
        {
            foreach (ToolpathLatheThreadCustomShapeParametricCategoryViewModel item in this)
                item.Dispose();
            m_Items.Clear();
        }

        /// <summary>
        /// The observer is detached before the items are disposed, so no notice can rebuild them
        /// during the release.
        /// </summary>
        public void Dispose()
        {
            if (m_IsDisposed)
                return;
            m_IsDisposed = true;
            m_spCollectionObserver.Dispose();
            RemoveItems();
            m_spWrapping.reset();
            m_spWrapping.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
