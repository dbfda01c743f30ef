using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ManagedUI.Interop
{
    /// <summary>
    /// The bases of the managed-only view models (the Cleanup/ReleaseUnsafeResources leaves):
    /// change notification and the Dispose pattern that the leaves override.
    /// </summary>
    public abstract class ManagedViewModelBase : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>A read-only list of new items, one for each of the host's entries.</summary>
        public static ReadOnlyObservableCollection<T> NewItems<T>(int count) where T : new()
        {
            ObservableCollection<T> items = new ObservableCollection<T>();
            for (int index = 0; index < count; index++)
                items.Add(new T());
            return new ReadOnlyObservableCollection<T>(items);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public abstract class CannedTextReferenceViewModelBase : ManagedViewModelBase { }

    public abstract class CannedTextOptionReferenceViewModelBase : ManagedViewModelBase { }

    public abstract class EntityReferenceViewModelBase : ManagedViewModelBase { }

    public abstract class AxisCombinationReferenceViewModelBase : ManagedViewModelBase { }

    public abstract class LatheToolReferenceViewModelBase : ManagedViewModelBase { }

    public abstract class ToolpathCannedTextViewModelBase : ManagedViewModelBase { }

    public abstract class MiscellaneousValuesOptionsViewModelBase : ManagedViewModelBase { }

    public abstract class ToolpathLatheOperationViewModel : ManagedViewModelBase { }

    /// <summary>
    /// The tool page does not release its tool slot itself; this base releases what the page
    /// hands it.
    /// </summary>
    public abstract class ToolpathToolViewModelBase : ManagedViewModelBase
    {
        private readonly List<IDisposable> m_Owned = new List<IDisposable>();

        protected T Own<T>(T child) where T : IDisposable
        {
            m_Owned.Add(child);
            return child;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_Owned.ForEach(child => child.Dispose());
            m_Owned.Clear();
        }
    }

    public abstract class ToolpathThreadFeedsAndSpeedsViewModelBase : ManagedViewModelBase { }

    /// <summary>A read-only list of entity references that disposes its items with itself.</summary>
    public class EntityReferenceViewModelCollection : ReadOnlyObservableCollection<EntityReferenceViewModel>, IDisposable
    {
        public EntityReferenceViewModelCollection(IList<EntityReferenceViewModel> items) : base(new ObservableCollection<EntityReferenceViewModel>(items)) { }

        public void Dispose()
        {
            foreach (EntityReferenceViewModel item in this)
                item.Dispose();
        }
    }
}
