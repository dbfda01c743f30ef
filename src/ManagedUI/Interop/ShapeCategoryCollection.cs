using System;
using System.Collections.ObjectModel;
using BriraTro.Interop;

namespace ManagedUI.Interop
{
    /// <summary>
    /// The shape categories of the host's collection, one item per category, kept in step with the
    /// host's collection.
    /// </summary>
    public unsafe class ShapeCategoryCollection : ReadOnlyObservableCollection<ToolpathLatheThreadCustomShapeParametricCategoryViewModel>, IDisposable
    {
        private bool m_IsDisposed = false;
        private readonly ObservableCollection<ToolpathLatheThreadCustomShapeParametricCategoryViewModel> m_Items;
        private readonly NativeEditableModelHandle<IToolpathLatheThreadCustomShapeParametricCategoryCollection> m_spWrapping;
        private readonly global::NativeEditableObserverHandle m_spCollectionObserver;

        public ShapeCategoryCollection(NativeShapeCategoryCollection* collection)
            : this(new ObservableCollection<ToolpathLatheThreadCustomShapeParametricCategoryViewModel>(), (IToolpathLatheThreadCustomShapeParametricCategoryCollection*)collection)
        {
        }

        private ShapeCategoryCollection(ObservableCollection<ToolpathLatheThreadCustomShapeParametricCategoryViewModel> items, IToolpathLatheThreadCustomShapeParametricCategoryCollection* collection)
            : base(items)
        {
            m_Items = items;
            m_spWrapping = new NativeEditableModelHandle<IToolpathLatheThreadCustomShapeParametricCategoryCollection>(collection);
            m_spCollectionObserver = new global::NativeEditableObserverHandle(collection);
            m_spCollectionObserver.reset(NativeRecords.CreateObserver<NativeModelObserver>(name => Refresh(), string.Empty));
            Refresh();
        }

        public IToolpathLatheThreadCustomShapeParametricCategoryCollection* RawNativeModel => m_spWrapping.@get();

        /// <summary>
        /// Brings the items in line with the host's categories in place, so an item that stays
        /// (and a selection that holds it) outlives the change.
        /// </summary>
        private void Refresh()
        {
            IToolpathLatheThreadCustomShapeParametricCategoryCollection* collection = RawNativeModel;
            RemoveItems(collection->Count);
            for (int index = 0; index < collection->Count; index++)
            {
                if (index < m_Items.Count)
                    m_Items[index].Name = collection->GetName(index);
                else
                    m_Items.Add(new ToolpathLatheThreadCustomShapeParametricCategoryViewModel(collection->GetName(index)));
            }
        }

        /// <summary>Disposes and removes the items past the first count.</summary>
        private void RemoveItems(int count)
        {
            while (m_Items.Count > count)
            {
                m_Items[m_Items.Count - 1].Dispose();
                m_Items.RemoveAt(m_Items.Count - 1);
            }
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
            RemoveItems(0);
            m_spWrapping.reset();
            m_spWrapping.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
