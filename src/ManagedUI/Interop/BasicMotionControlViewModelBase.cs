/*
 * Serves as the base for view models over a native basic motion control object. The constructor
 * wraps the pointer in NativeModelHandle and attaches a ModelObserverHandle whose observer calls
 * RaisePropertyChanged with an empty name. Derived setters register clearing setters in two
 * places: commands go into one combined delegate, and other child view models go into a list
 * through the typed Register methods. Dispose(true) calls all of them with null and resets the
 * model handle. It then disposes the observer handle and the model handle, with each step guarded
 * by finally. GetErrors returns null and HasErrors stays false.
 */
namespace ManagedUI.Interop
{
    using BriraTro.Interop.Toolpath.BAxis;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.ExceptionServices;
    using System.Windows.Input;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class BasicMotionControlViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        protected readonly NativeModelHandle m_spNativeModel;
        private readonly global::ModelObserverHandle m_spModelObserverImpl;
        private bool m_IsDisposed;
        private Action<ICommand> m_CommandDestroyer;
        /// <summary>
        /// The list is typed as Delegate so Actions over different child view model types can share
        /// it, which is why disposal invokes them through DynamicInvoke.
        /// </summary>
        private readonly List<Delegate> m_PropertyDestroyers = new List<Delegate>();

        public unsafe BasicMotionControlViewModelBase(IToolpathLatheBAxisBasicMotionControl* model)
        {
            this.m_spNativeModel = new NativeModelHandle(model);
            this.m_spModelObserverImpl = new global::ModelObserverHandle(model);
            // By the INotifyPropertyChanged convention, an empty property name means all
            // properties changed, so each native notification refreshes every binding on this
            // object.
            this.m_spModelObserverImpl.reset(NativeRecords.CreateObserver<ModelObserverTarget>(this.RaisePropertyChanged, string.Empty));
        }

        public virtual bool HasErrors { get; }

        public System.Collections.IEnumerable GetErrors(string propertyName) => null;

        private void InternalDispose()
        {
            if (this.m_CommandDestroyer != null)
            {
                this.m_CommandDestroyer(null);
                this.m_CommandDestroyer = null;
            }
            // The destroyers are called with null. The setters only register when given a non-null
            // value, so the list is not modified while it is enumerated, which would otherwise
            // throw. Entries are never removed, so a repeated dispose calls them again, and a
            // setter whose field is already null then does nothing.
            foreach (Delegate @delegate in this.m_PropertyDestroyers)
            {
                @delegate.DynamicInvoke(new object[1]);
            }
            this.m_spNativeModel.reset();
            if (!this.m_IsDisposed)
            {
                this.m_IsDisposed = true;
            }
        }

        public virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public void RaiseErrorsChanged(string propertyName)
        {
            EventHandler<DataErrorsChangedEventArgs> handler = this.ErrorsChanged;
            if (handler != null)
            {
                handler(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Each call appends, even for a property that is already registered. The duplicates do no
        /// harm at dispose, because the second null assignment finds the field already null and
        /// skips notification and disposal.
        /// </summary>
        protected void RegisterEditableDoubleDestroyer(Action<EditableDoubleViewModel> setter)
        {
            this.m_PropertyDestroyers.Add(setter);
        }

        protected void RegisterToolAngleDestroyer(Action<BriraTro.Interop.ToolpathLatheToolAngleViewModel> setter)
        {
            this.m_PropertyDestroyers.Add(setter);
        }

        protected void RegisterToolAxisControlMethodDestroyer(Action<ToolpathLatheBAxisBasicMotionControlViewModel.EditableToolAxisControlMethodViewModel> setter)
        {
            this.m_PropertyDestroyers.Add(setter);
        }

        protected void RegisterEntityReferenceDestroyer(Action<EntityReferenceViewModelCollection> setter)
        {
            this.m_PropertyDestroyers.Add(setter);
        }

        protected void RegisterCommandDestroyer(Action<ICommand> setter)
        {
            // Combining with a null field yields setter itself, and later calls extend the chain
            // that InternalDispose invokes once with null.
            this.m_CommandDestroyer = (Action<ICommand>) Delegate.Combine(this.m_CommandDestroyer, setter);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.InternalDispose();
                }
                finally
                {
                    try
                    {
                        // The observer handle is disposed before the model handle. The inner
                        // finally still frees the model record if releasing the observer throws.
                        this.m_spModelObserverImpl.Dispose();
                    }
                    finally
                    {
                        this.m_spNativeModel.Dispose();
                    }
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Events
        public virtual event PropertyChangedEventHandler PropertyChanged;

        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        // Properties
        public unsafe IToolpathLatheBAxisBasicMotionControl* RawNativeModel
        {
            get
            {
                IToolpathLatheBAxisBasicMotionControl* model = this.m_spNativeModel.GetNativeModel();
                // KeepAlive keeps this object reachable until the pointer has been read from the
                // handle.
                GC.KeepAlive(this);
                return model;
            }
        }
    }
}
