/*
 * Supplies the native-backed view model base. It holds a handle to a host model and a second
 * handle to an observer that calls RaisePropertyChanged with a fixed property name whenever the
 * host reports a change. Subclasses register each command and child as a setter; Dispose calls
 * every setter with null, then resets the model handle and disposes the observer and model
 * handles, each step in a finally so a failure does not stop the rest. NativeEditableViewModelBase
 * adds Value and the lock and enabled flags, read from the native editable on every access, and
 * the typed bases fix the editable kind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows.Input;
using ManagedUI.Shared;

namespace ManagedUI.Interop
{
    /// <summary>
    /// A view model over a host model, with the members of WorkOffsetMethodModelBase and its
    /// siblings, for the bases that have no handle pair of their own. A change made by the model
    /// raises PropertyChanged(changedProperty).
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract unsafe class NativeBackedViewModelBase<TModel> : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
        where TModel : unmanaged
    {
        private PropertyChangedEventHandler m_PropertyChangedHandler;
        private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChangedHandler;
        protected readonly NativeEditableModelHandle<TModel> m_spNativeModel;
        private readonly global::NativeEditableObserverHandle m_spModelObserverImpl;
        private bool m_IsDisposed;
        /// <summary>
        /// One multicast delegate holds all command setters, so a single call with null clears
        /// every command.
        /// </summary>
        private Action<ICommand> m_CommandDestroyer;
        /// <summary>
        /// Setters of differing child types are kept as Delegate; each gets one call with null on
        /// release, in the order registered.
        /// </summary>
        private readonly List<Delegate> m_PropertyDestroyers = new List<Delegate>();

        protected NativeBackedViewModelBase(TModel* model, string changedProperty)
        {
            m_spNativeModel = new NativeEditableModelHandle<TModel>(model);
            m_spModelObserverImpl = new global::NativeEditableObserverHandle(model);
            // The observer's callback is RaisePropertyChanged with changedProperty. Editors pass
            // "Value", so a host edit raises PropertyChanged("Value"); pages pass an empty string,
            // which listeners such as WPF read as every property having changed.
            m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeModelObserver>(RaisePropertyChanged, changedProperty));
        }

        /// <summary>
        /// Clears the commands, then the children, then resets the native model, in the order of
        /// the other bases.
        /// </summary>
        private void ReleaseNativeResources()
        {
            Action<ICommand> cmdDestroyer = m_CommandDestroyer;
            if (cmdDestroyer != null)
            {
                cmdDestroyer(null);
                m_CommandDestroyer = null;
            }
            foreach (Delegate propDestroyer in m_PropertyDestroyers)
            {
                // DynamicInvoke with one null argument fits every registered setter whatever its
                // parameter type, since all those types are classes; each setter then stores null
                // in its property.
                propDestroyer.DynamicInvoke(new object[] { null });
            }
            // The model handle is reset only after commands and children are cleared, so children
            // are released while the model is still attached.
            m_spNativeModel.reset();
            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
            }
        }

        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized locks on this instance, so a concurrent add and remove cannot lose a
            // handler while the combined delegate is rebuilt.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_PropertyChangedHandler = (PropertyChangedEventHandler)Delegate.Combine(m_PropertyChangedHandler, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_PropertyChangedHandler = (PropertyChangedEventHandler)Delegate.Remove(m_PropertyChangedHandler, value);
                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The field is read once, so a handler removed on another thread between the check and
            // the call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = m_PropertyChangedHandler;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public virtual void RaisePropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Get-only and never assigned here, so it is false unless a subclass overrides it;
        /// GetErrors likewise returns null for every name.
        /// </summary>
        public virtual bool HasErrors { get; }

        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_ErrorsChangedHandler = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine(m_ErrorsChangedHandler, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_ErrorsChangedHandler = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove(m_ErrorsChangedHandler, value);
                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            EventHandler<DataErrorsChangedEventArgs> handler = m_ErrorsChangedHandler;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public void RaiseErrorsChanged(string propertyName)
        {
            raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

        public IEnumerable GetErrors(string propertyName) => null;

        public TModel* RawNativeModel
        {
            get
            {
                // KeepAlive keeps this object, and so its handle, reachable until the pointer has
                // been read.
                TModel* nativeModel = m_spNativeModel.@get();
                GC.KeepAlive(this);
                return nativeModel;
            }
        }

        protected void RegisterCommandDestroyer(Action<ICommand> setter)
        {
            // Combine with a null first argument returns the setter itself, so the first
            // registration needs no special case.
            m_CommandDestroyer = (Action<ICommand>)Delegate.Combine(m_CommandDestroyer, setter);
            GC.KeepAlive(this);
        }

        protected void RegisterPropertyDestroyer(Delegate setter)
        {
            m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Dispose(false) releases nothing; only an explicit Dispose runs the release.
            if (disposing)
            {
                try
                {
                    ReleaseNativeResources();
                }
                finally
                {
                    // Nested finally blocks ensure the observer handle is disposed even if the
                    // release throws, and the model handle even if that throws; the observer goes
                    // first.
                    try
                    {
                        m_spModelObserverImpl.Dispose();
                    }
                    finally
                    {
                        m_spNativeModel.Dispose();
                    }
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// The members of the value editors over a host editable, as WorkOffsetMethodViewModelBase and
    /// WorkOffsetMethodModelBase have them. Value and IsEnabled read and write the native editable.
    /// </summary>
    public abstract unsafe class NativeEditableViewModelBase<TModel, TValue> : NativeBackedViewModelBase<TModel>
        where TModel : unmanaged, IEditable<TValue>
    {
        private ICommand m_EnterKeyCommand;

        protected NativeEditableViewModelBase(TModel* model) : base(model, "Value")
        {
            // Enter raises PropertyChanged("Value") again so that bindings read the value back
            // from the model.
            EnterKeyCommand = new DelegateCommand(parameter => RaisePropertyChanged("Value"));
        }

        public virtual TValue Value
        {
            // Nothing is cached: each get reads the native editable and each set writes it. The
            // setter raises no notice itself; a change reported by the host comes through the
            // observer.
            get { return RawNativeModel->Value; }
            set { RawNativeModel->Value = value; }
        }

        public bool IsEnabled
        {
            get { return RawNativeModel->IsEnabled; }
            set { RawNativeModel->IsEnabled = value; }
        }

        public bool IsHardLocked => RawNativeModel->IsHardLocked;

        public bool IsSoftLocked => RawNativeModel->IsSoftLocked;

        /// <summary>
        /// Kept only on the managed side; it is never sent to the model.
        /// </summary>
        public bool HasSyntaxError { get; set; }

        public bool HasValue => RawNativeModel->HasValue;

        [DisplayName("EnterKey")]
        public ICommand EnterKeyCommand
        {
            get { return m_EnterKeyCommand; }
            private set
            {
                if (value != null)
                {
                    RegisterCommandDestroyer(command => this.EnterKeyCommand = command);
                }
                ICommand oldobj = m_EnterKeyCommand;
                if (oldobj != value)
                {
                    m_EnterKeyCommand = value;
                    RaisePropertyChanged("EnterKeyCommand");
                    IDisposable disposable = oldobj as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }
                GC.KeepAlive(this);
            }
        }
    }

    public abstract unsafe class EditableDoubleViewModelBase : NativeEditableViewModelBase<IEditableDouble, double>
    {
        protected EditableDoubleViewModelBase(IEditableDouble* model) : base(model) { }
    }

    public abstract unsafe class EditableIntViewModelBase : NativeEditableViewModelBase<IEditableInt, int>
    {
        protected EditableIntViewModelBase(IEditableInt* model) : base(model) { }
    }

    public abstract unsafe class EditableBoolViewModelBase : NativeEditableViewModelBase<IEditableBool, bool>
    {
        protected EditableBoolViewModelBase(IEditableBool* model) : base(model) { }
    }

    public abstract unsafe class EditableStringViewModelBase : NativeEditableViewModelBase<IEditableString, string>
    {
        protected EditableStringViewModelBase(IEditableString* model) : base(model) { }
    }
}
