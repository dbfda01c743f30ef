/*
 * Wraps a native lathe multi-start threading model, and its editable start-action and start-point
 * entries, as bindable objects that implement INotifyPropertyChanged and INotifyDataErrorInfo.
 * Each model base owns two handles built from the same native pointer: a model handle whose record
 * holds that pointer, and an observer handle reset with callback data tied to the wrapper's
 * RaisePropertyChanged. Subclasses register setters for their commands and child view models, and
 * Dispose(true) calls those setters with null, resets the native model, then disposes the observer
 * handle and finally the model handle. The editor classes read and write their enum Value and lock
 * flags straight through the native pointer, and their AssignValue command parses a string into
 * that enum. GC.KeepAlive(this) after native access keeps the wrapper, and so its handles,
 * reachable until the pointer has been used.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace ManagedUI.Interop
{

    using BriraTro.Interop;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Input;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class ToolpathLatheThreadMultiStartViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        /// <summary>
        /// Owns the record that holds the native model pointer; RawNativeModel reads through it,
        /// and Dispose(true) first resets it and then disposes it.
        /// </summary>
        protected readonly NativeMultiStartHandle m_spNativeModel;

        /// <summary>
        /// Built from the same native pointer as m_spNativeModel and reset in the constructor with
        /// callback data bound to RaisePropertyChanged; it is disposed before the model handle.
        /// </summary>
        private readonly NativeMultiStartObserverHandle m_spModelObserverImpl;

        /// <summary>
        /// Set only after the command and property setters and the native reset all finish without
        /// throwing, so a repeated Dispose(true) skips those steps.
        /// </summary>
        private bool m_IsDisposed;
        /// <summary>
        /// Multicast of every setter passed to RegisterCommandDestroyer; Dispose invokes it once
        /// with null and then clears it.
        /// </summary>
        private Action<ICommand> m_CommandDestroyer;
        /// <summary>
        /// Holds setters of differing delegate types, which is why Dispose must call them through
        /// DynamicInvoke with a single null argument.
        /// </summary>
        private readonly List<Delegate> m_PropertyDestroyers;

        /// <summary>
        /// The model handle is created before the observer is wired, and the observer reset passes
        /// RaisePropertyChanged with string.Empty as the name, whereas the start-action and
        /// start-point models pass "Value".
        /// </summary>
        public unsafe ToolpathLatheThreadMultiStartViewModelBase(global::IToolpathLatheThreadMultiStart* model)
        {
            m_spNativeModel = new NativeMultiStartHandle(model);
            m_PropertyDestroyers = new List<Delegate>();
            m_spModelObserverImpl = new NativeMultiStartObserverHandle(model);
            m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeMultiStartObserverCallbacks>(RaisePropertyChanged, string.Empty));
        }

        public virtual bool HasErrors { get; }

        /// <summary>
        /// Returns null for every property name, so no per-property errors are reported.
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName) => null;

        /// <summary>
        /// In this class Dispose(false) does nothing, so a finalized wrapper leaves the records to
        /// be freed by the handles' own finalizers.
        /// </summary>
        ~ToolpathLatheThreadMultiStartViewModelBase()
        {
            Dispose(false);
        }


        unsafe public global::IToolpathLatheThreadMultiStart* RawNativeModel
        {
            get
            {
                global::IToolpathLatheThreadMultiStart* native = m_spNativeModel.get();

                // Keeps this wrapper reachable until the pointer has been read, so the handle it
                // references cannot be finalized in between.
                GC.KeepAlive(this);
                return native;
            }
        }

        /// <summary>
        /// Stores an Action&lt;EditableDoubleViewModel&gt; that Dispose(true) invokes with null;
        /// entries are never removed, so registering a setter twice makes it run twice.
        /// </summary>
        protected void RegisterEditableDoubleDestroyer(Action<EditableDoubleViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same as RegisterEditableDoubleDestroyer, for EditableIntViewModel setters.
        /// </summary>
        protected void RegisterEditableIntDestroyer(Action<EditableIntViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same as RegisterEditableDoubleDestroyer, for start-action view model setters.
        /// </summary>
        protected void RegisterStartActionDestroyer(Action<BriraTro.Interop.ToolpathLatheThreadMultiStartViewModel.EditableStartActionViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same as RegisterEditableDoubleDestroyer, for start-point view model setters.
        /// </summary>
        protected void RegisterStartPointDestroyer(Action<BriraTro.Interop.ToolpathLatheThreadMultiStartViewModel.EditableStartPointViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Combines the setter into the multicast delegate instead of the list; a setter registered
        /// twice is called twice at dispose.
        /// </summary>
        protected void RegisterCommandDestroyer(Action<ICommand> setter)
        {
            m_CommandDestroyer += setter;

            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            // Only the explicit path does work: a call with false skips everything here, including
            // the handle disposal in the finally blocks.
            if (disposing)
            {
                try
                {
                    if (!m_IsDisposed)
                    {
                        // Commands are released before child view models and before the native
                        // reset, while the native model is still intact.
                        if (m_CommandDestroyer != null)
                        {
                            m_CommandDestroyer(null);
                            m_CommandDestroyer = null;
                        }

                        foreach (var propDestroyerSetter in m_PropertyDestroyers)
                        {
                            // Each setter receives null; an exception arrives wrapped in
                            // TargetInvocationException, stops the loop and leaves m_IsDisposed
                            // false, though the finally block still disposes both handles.
                            propDestroyerSetter.DynamicInvoke(new object[] { null });
                        }
                        m_spNativeModel.reset();

                        m_IsDisposed = true;
                    }

                    // The return still runs the finally block, so both handles are disposed on
                    // every Dispose(true) call, including one made after m_IsDisposed is set.
                    return;
                }
                finally
                {
                    try
                    {
                        // The observer handle goes first, and the nested finally still disposes
                        // the model handle if this call throws.
                        m_spModelObserverImpl.Dispose();
                    }
                    finally
                    {
                        try
                        {
                            m_spNativeModel.Dispose();
                        }
                        finally
                        {
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppresses finalization once explicit cleanup has run, so the finalizer will not
            // call Dispose(false) later.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        #region INotifyPropertyChanged
        private PropertyChangedEventHandler m_PropertyChanged;

        virtual public event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
            // on the same object are serialized; raising does not take that lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_PropertyChanged += value;

                GC.KeepAlive(this);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_PropertyChanged -= value;

                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (m_PropertyChanged != null)
            {
                m_PropertyChanged(sender, e);
            }
        }

        /// <summary>
        /// Virtual and also handed to the observer callback data in the constructor, so an override
        /// changes what that callback path raises.
        /// </summary>
        virtual public void RaisePropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region INotifyDataErrorInfo
        private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;

        virtual public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_ErrorsChanged += value;

                GC.KeepAlive(this);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_ErrorsChanged -= value;

                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            if (m_ErrorsChanged != null)
            {
                m_ErrorsChanged(sender, e);
            }
        }

        public void RaiseErrorsChanged(string propertyName)
        {
            raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }
        #endregion
    }
}

public sealed partial class EditableStartActionHandle : IDisposable
{
    /// <summary>
    /// Points at a native record whose first field is the action pointer; GetNativeAction and
    /// op_MemberSelection both read it as a pointer-to-pointer.
    /// </summary>
    unsafe private global::NativeLayouts.RawRecord78* pPtr;

    public unsafe EditableStartActionHandle(global::IToolpathLatheThreadMultiStart.IEditableStartAction* model)
    {
        // Allocates the record around the given native action pointer; the handle owns it until
        // DestroyHandle frees it.
        pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord78>(model);
    }

    /// <summary>
    /// pPtr takes the value FreeModelRecord returns rather than keeping the old address.
    /// </summary>
    private unsafe void DestroyHandle() => pPtr = NativeRecords.FreeModelRecord(pPtr);

    /// <summary>
    /// The finalizer route frees the record in the same way as explicit disposal.
    /// </summary>
    private void FinalizeHandle() => DestroyHandle();

    unsafe public global::IToolpathLatheThreadMultiStart.IEditableStartAction* GetNativeAction()
    {
        // Reads the first slot of the record as the raw native action pointer; pPtr is not checked
        // for null.
        global::IToolpathLatheThreadMultiStart.IEditableStartAction* result = (*(global::IToolpathLatheThreadMultiStart.IEditableStartAction**)pPtr);

        GC.KeepAlive(this);
        return result;
    }

    [SpecialName]
    unsafe public global::IToolpathLatheThreadMultiStart.IEditableStartAction* op_MemberSelection()
    {
        // Same read as GetNativeAction, exposed under the member-selection name.
        global::IToolpathLatheThreadMultiStart.IEditableStartAction* result = (*(global::IToolpathLatheThreadMultiStart.IEditableStartAction**)pPtr);

        GC.KeepAlive(this);
        return result;
    }

    unsafe public void reset()
    {
        // The model bases call this during Dispose(true), before this handle itself is disposed.
        NativeFunctions.ResetStartActionModel(pPtr);

        GC.KeepAlive(this);
    }

    ~EditableStartActionHandle()
    {
        // Unlike the model bases, this finalizer does free the record, through FinalizeHandle.
        Dispose(false);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
    {
        // Both branches end in DestroyHandle, so the flag only selects the route.
        if (disposing)
            DestroyHandle();
        else
            FinalizeHandle();
    }

    public void Dispose()
    {
        Dispose(true);
        // Stops the finalizer from freeing the record a second time after explicit disposal.
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}

namespace ManagedUI.Interop
{

    public sealed partial class StartActionObserverHandle : IDisposable
    {
        /// <summary>
        /// Observer record created from the model pointer; reset attaches the callback data to it.
        /// </summary>
        unsafe private global::NativeLayouts.NativeRecord26* pPtr;

        /// <summary>
        /// Takes an untyped pointer; EditableStartActionModelBase passes the same native action
        /// pointer it gave the model handle.
        /// </summary>
        public unsafe StartActionObserverHandle(void* model)
        {
            pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord26>(model);
        }

        private unsafe void DestroyHandle() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

        private void FinalizeHandle() => DestroyHandle();

        /// <summary>
        /// Hands the callback data built by NativeRecords.CreateObserver to the record; the model
        /// base calls this once, in its constructor.
        /// </summary>
        unsafe public void reset(global::ManagedUI.Interop.NativeStartActionData* ptr)
        {
            NativeFunctions.ResetStartActionObserver(pPtr, ptr);

            GC.KeepAlive(this);
        }

        ~StartActionObserverHandle()
        {
            Dispose(false);
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            // As in the model handle, both branches free the record.
            if (disposing)
                DestroyHandle();
            else
                FinalizeHandle();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}

namespace ManagedUI.Interop
{

    using BriraTro.Interop;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Input;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class EditableStartActionModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        /// <summary>
        /// Its record holds the native start-action pointer, and RawNativeModel, and through it the
        /// editor's Value and flag properties, read through this handle.
        /// </summary>
        protected readonly EditableStartActionHandle m_spNativeModel;

        private readonly StartActionObserverHandle m_spModelObserverImpl;

        private bool m_IsDisposed;
        private Action<ICommand> m_CommandDestroyer;
        private readonly List<Delegate> m_PropertyDestroyers;

        public unsafe EditableStartActionModelBase(global::IToolpathLatheThreadMultiStart.IEditableStartAction* model)
        {
            m_spNativeModel = new EditableStartActionHandle(model);
            m_PropertyDestroyers = new List<Delegate>();
            m_spModelObserverImpl = new StartActionObserverHandle(model);
            // Binds observer callbacks to RaisePropertyChanged with "Value", the name of the
            // editors' enum property, instead of the empty name the multi-start model uses.
            m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeStartActionData>(RaisePropertyChanged, "Value"));
        }

        public System.Collections.IEnumerable GetErrors(string propertyName) => null;

        ~EditableStartActionModelBase()
        {
            // Dispose(false) reaches the base implementation, which ignores a false flag; each
            // handle's own finalizer frees its record.
            Dispose(false);
        }


        #region INotifyPropertyChanged
        private PropertyChangedEventHandler m_PropertyChanged;

        virtual public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_PropertyChanged += value;

                GC.KeepAlive(this);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_PropertyChanged -= value;

                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (m_PropertyChanged != null)
            {
                m_PropertyChanged(sender, e);
            }
        }

        /// <summary>
        /// Virtual and passed into the observer callback data, so an override changes what the
        /// callback path raises.
        /// </summary>
        virtual public void RaisePropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region INotifyDataErrorInfo
        public virtual bool HasErrors
        {
            get;
        }

        private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;

        virtual public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_ErrorsChanged += value;

                GC.KeepAlive(this);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_ErrorsChanged -= value;

                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            if (m_ErrorsChanged != null)
            {
                m_ErrorsChanged(sender, e);
            }
        }

        public void RaiseErrorsChanged(string propertyName)
        {
            raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }
        #endregion

        unsafe public global::IToolpathLatheThreadMultiStart.IEditableStartAction* RawNativeModel
        {
            get
            {
                global::IToolpathLatheThreadMultiStart.IEditableStartAction* native = m_spNativeModel.GetNativeAction();

                // Keeps this wrapper, and so the handle, alive until the native pointer has been
                // read.
                GC.KeepAlive(this);
                return native;
            }
        }

        /// <summary>
        /// Each non-null assignment to a command property calls this again, so setting a command
        /// twice leaves two entries in the multicast.
        /// </summary>
        protected void RegisterCommandDestroyer(Action<ICommand> setter)
        {
            m_CommandDestroyer += setter;

            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (!m_IsDisposed)
                    {
                        if (m_CommandDestroyer != null)
                        {
                            // With the command setters in this file, each call assigns null,
                            // raises PropertyChanged for that command and disposes the old command
                            // if it is IDisposable.
                            m_CommandDestroyer(null);
                            m_CommandDestroyer = null;
                        }

                        foreach (var propDestroyerSetter in m_PropertyDestroyers)
                        {
                            propDestroyerSetter.DynamicInvoke(new object[] { null });
                        }
                        // Resets the native start-action model only after the managed commands are
                        // released.
                        m_spNativeModel.reset();

                        m_IsDisposed = true;
                    }

                    // The finally blocks run on each Dispose(true) call, including repeats after
                    // m_IsDisposed is set.
                    return;
                }
                finally
                {
                    try
                    {
                        // The observer handle is disposed before the model handle; the nested
                        // finally still frees the model record if this throws.
                        m_spModelObserverImpl.Dispose();
                    }
                    finally
                    {
                        try
                        {
                            m_spNativeModel.Dispose();
                        }
                        finally
                        {
                        }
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

    public abstract class EditableStartActionViewModelBase :
            EditableStartActionModelBase,
            IDisposable
    {
        protected unsafe EditableStartActionViewModelBase(global::IToolpathLatheThreadMultiStart.IEditableStartAction* model) : base(model) { }

        private ICommand m_EnterKeyCommand;

        [DisplayName("EnterKey")]
        public ICommand EnterKeyCommand
        {
            get
            {
                return m_EnterKeyCommand;
            }

            private set
            {
                // Registers a setter that writes back to this same property, so at Dispose(true) a
                // null passes through the change logic below; assigning null does not register
                // again.
                if (value != null)
                {
                    RegisterCommandDestroyer(command => EnterKeyCommand = command);
                }

                // Reference comparison: assigning the current command changes nothing beyond the
                // extra registration above.
                if (m_EnterKeyCommand != value)
                {
                    ICommand oldValue = m_EnterKeyCommand;
                    m_EnterKeyCommand = value;

                    // Subscribers see the new command before the old one is disposed.
                    RaisePropertyChanged("EnterKeyCommand");

                    // Only the replaced command is disposed, and only if it implements
                    // IDisposable.
                    var disposable = oldValue as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }

                GC.KeepAlive(this);
            }
        }


        /// <summary>
        /// StartActionEditor overrides Value to read and write the native model instead of this
        /// field.
        /// </summary>
        private BriraTro.Interop.ToolpathLatheThreadMultiStartViewModel.StartAction m_Value;

        /// <summary>
        /// Neither accessor raises PropertyChanged.
        /// </summary>
        virtual public BriraTro.Interop.ToolpathLatheThreadMultiStartViewModel.StartAction Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
            }
        }


        /// <summary>
        /// Each get and set goes straight to the native model, and no PropertyChanged is raised
        /// here.
        /// </summary>
        public unsafe bool IsEnabled
        {
            get => RawNativeModel->IsEnabled;
            set => RawNativeModel->IsEnabled = value;
        }


        /// <summary>
        /// Native pass-through, like IsEnabled.
        /// </summary>
        public unsafe bool IsHardLocked
        {
            get => RawNativeModel->IsHardLocked;
            set => RawNativeModel->IsHardLocked = value;
        }


        /// <summary>
        /// Native pass-through, like IsEnabled.
        /// </summary>
        public unsafe bool IsSoftLocked
        {
            get => RawNativeModel->IsSoftLocked;
            set => RawNativeModel->IsSoftLocked = value;
        }


        /// <summary>
        /// Kept only in managed memory, unlike the flags around it, and raises no change
        /// notification.
        /// </summary>
        public bool HasSyntaxError
        {
            get;
            set;
        }


        /// <summary>
        /// Native pass-through, like IsEnabled.
        /// </summary>
        public unsafe bool HasValue
        {
            get => RawNativeModel->HasValue;
            set => RawNativeModel->HasValue = value;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            // Both branches pass the same flag on to the base, and the try/finally adds no cleanup
            // of its own.
            if (disposing)
            {
                try
                {
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }

            try
            {
            }
            finally
            {
                base.Dispose(false);
            }
        }
    }

    public class StartActionEditor :
            EditableStartActionViewModelBase
    {
        public unsafe StartActionEditor(global::IToolpathLatheThreadMultiStart.IEditableStartAction* model) : base(model)
        {
            // Assigning through the private setter registers the command for release at Dispose;
            // the lambda casts the parameter to string, so a non-string parameter throws
            // InvalidCastException.
            AssignValueCommand = new ManagedUI.Shared.DelegateCommand(value => OnAssignValueCommand((string)value));
        }

        private ICommand m_AssignValueCommand;

        [DisplayName("AssignValue")]
        public ICommand AssignValueCommand
        {
            get
            {
                return m_AssignValueCommand;
            }

            private set
            {
                if (value != null)
                {
                    // Same registration rule as EnterKeyCommand: a non-null assignment adds a
                    // setter that Dispose later calls with null.
                    RegisterCommandDestroyer(command => AssignValueCommand = command);
                }

                if (m_AssignValueCommand != value)
                {
                    ICommand oldValue = m_AssignValueCommand;
                    m_AssignValueCommand = value;

                    RaisePropertyChanged("AssignValueCommand");

                    var disposable = oldValue as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }

                GC.KeepAlive(this);
            }
        }


        /// <summary>
        /// The native value is an int cast to and from StartAction, so an int with no matching
        /// member comes back as an undefined enum value instead of an error.
        /// </summary>
        override unsafe public ToolpathLatheThreadMultiStartViewModel.StartAction Value
        {
            get
            {
                return (ToolpathLatheThreadMultiStartViewModel.StartAction)RawNativeModel->Value;
            }
            set
            {
                // The enum is written to native as its int, and this setter raises no
                // PropertyChanged.
                RawNativeModel->Value = (int)value;
            }
        }

        private void OnAssignValueCommand(string value)
        {
            // Parses against typeof(StartAction), taken from the Rough member: "Rough" yields
            // StartAction.Rough, whose int the Value setter writes natively. Names are
            // case-sensitive, a numeric string is accepted even when no member has that value, and
            // null or an unknown name throws.
            Value = (ToolpathLatheThreadMultiStartViewModel.StartAction)Enum.Parse(ToolpathLatheThreadMultiStartViewModel.StartAction.Rough.GetType(), value);

            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            // Forwards the flag to EditableStartActionViewModelBase.Dispose, which forwards it
            // again to the model base.
            if (disposing)
            {
                try
                {
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }

            try
            {
            }
            finally
            {
                base.Dispose(false);
            }
        }
    }

}

namespace ManagedUI.Interop
{

    public sealed partial class EditableStartPointHandle : IDisposable
    {
        /// <summary>
        /// Same layout as the start-action record: the first field holds the native start-point
        /// pointer that GetNativePoint reads.
        /// </summary>
        unsafe private global::NativeLayouts.RawRecord79* pPtr;

        public unsafe EditableStartPointHandle(global::IToolpathLatheThreadMultiStart.IEditableStartPoint* model)
        {
            // Allocates the record around the native start-point pointer; the handle owns it until
            // DestroyHandle.
            pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord79>(model);
        }

        /// <summary>
        /// pPtr takes the value FreeModelRecord returns rather than keeping the old address.
        /// </summary>
        private unsafe void DestroyHandle() => pPtr = NativeRecords.FreeModelRecord(pPtr);

        private void FinalizeHandle() => DestroyHandle();

        unsafe public global::IToolpathLatheThreadMultiStart.IEditableStartPoint* GetNativePoint()
        {
            global::IToolpathLatheThreadMultiStart.IEditableStartPoint* result = (*(global::IToolpathLatheThreadMultiStart.IEditableStartPoint**)pPtr);

            GC.KeepAlive(this);
            return result;
        }

        [SpecialName]
        unsafe public global::IToolpathLatheThreadMultiStart.IEditableStartPoint* op_MemberSelection()
        {
            global::IToolpathLatheThreadMultiStart.IEditableStartPoint* result = (*(global::IToolpathLatheThreadMultiStart.IEditableStartPoint**)pPtr);

            GC.KeepAlive(this);
            return result;
        }

        unsafe public void reset()
        {
            // EditableStartPointModelBase calls this during Dispose(true), before disposing the
            // handle.
            NativeFunctions.ResetStartPointModel(pPtr);

            GC.KeepAlive(this);
        }

        /// <summary>
        /// This finalizer frees the record through FinalizeHandle, unlike the model base's
        /// finalizer.
        /// </summary>
        ~EditableStartPointHandle()
        {
            Dispose(false);
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            if (disposing)
                DestroyHandle();
            else
                FinalizeHandle();
        }

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from freeing the record again after explicit disposal.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }

    public sealed partial class StartPointObserverHandle : IDisposable
    {
        unsafe private global::NativeLayouts.NativeRecord27* pPtr;

        /// <summary>
        /// Receives the same native start-point pointer as the model handle, passed as an untyped
        /// pointer.
        /// </summary>
        public unsafe StartPointObserverHandle(void* model)
        {
            pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord27>(model);
        }

        private unsafe void DestroyHandle() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

        private void FinalizeHandle() => DestroyHandle();

        /// <summary>
        /// Attaches the callback data built once in the EditableStartPointModelBase constructor.
        /// </summary>
        unsafe public void reset(global::ManagedUI.Interop.NativeStartPointData* ptr)
        {
            NativeFunctions.ResetStartPointObserver(pPtr, ptr);

            GC.KeepAlive(this);
        }

        ~StartPointObserverHandle()
        {
            Dispose(false);
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            if (disposing)
                DestroyHandle();
            else
                FinalizeHandle();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}

namespace ManagedUI.Interop
{

    using BriraTro.Interop;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Input;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class EditableStartPointModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        protected readonly EditableStartPointHandle m_spNativeModel;

        private readonly StartPointObserverHandle m_spModelObserverImpl;

        private bool m_IsDisposed;
        private Action<ICommand> m_CommandDestroyer;
        private readonly List<Delegate> m_PropertyDestroyers;

        public unsafe EditableStartPointModelBase(global::IToolpathLatheThreadMultiStart.IEditableStartPoint* model)
        {
            m_spNativeModel = new EditableStartPointHandle(model);
            m_PropertyDestroyers = new List<Delegate>();
            // Observer callbacks are bound to RaisePropertyChanged with "Value", matching the
            // start-point editor's enum property.
            m_spModelObserverImpl = new StartPointObserverHandle(model);
            m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeStartPointData>(RaisePropertyChanged, "Value"));
        }

        public System.Collections.IEnumerable GetErrors(string propertyName) => null;

        ~EditableStartPointModelBase()
        {
            // The base Dispose ignores a false flag; the handles' finalizers free their records.
            Dispose(false);
        }


        #region INotifyPropertyChanged
        private PropertyChangedEventHandler m_PropertyChanged;

        virtual public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_PropertyChanged += value;

                GC.KeepAlive(this);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_PropertyChanged -= value;

                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (m_PropertyChanged != null)
            {
                m_PropertyChanged(sender, e);
            }
        }

        /// <summary>
        /// Virtual and passed into the observer callback data in the constructor.
        /// </summary>
        virtual public void RaisePropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region INotifyDataErrorInfo
        public virtual bool HasErrors
        {
            get;
        }

        private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;

        virtual public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_ErrorsChanged += value;

                GC.KeepAlive(this);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_ErrorsChanged -= value;

                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            if (m_ErrorsChanged != null)
            {
                m_ErrorsChanged(sender, e);
            }
        }

        public void RaiseErrorsChanged(string propertyName)
        {
            raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }
        #endregion

        unsafe public global::IToolpathLatheThreadMultiStart.IEditableStartPoint* RawNativeModel
        {
            get
            {
                global::IToolpathLatheThreadMultiStart.IEditableStartPoint* native = m_spNativeModel.GetNativePoint();

                // Keeps the wrapper and its handle alive until the pointer has been read.
                GC.KeepAlive(this);
                return native;
            }
        }

        /// <summary>
        /// Every non-null command assignment adds another setter to the multicast.
        /// </summary>
        protected void RegisterCommandDestroyer(Action<ICommand> setter)
        {
            m_CommandDestroyer += setter;

            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (!m_IsDisposed)
                    {
                        if (m_CommandDestroyer != null)
                        {
                            // Each setter assigns null to its command property, raising
                            // PropertyChanged and disposing an IDisposable old command.
                            m_CommandDestroyer(null);
                            m_CommandDestroyer = null;
                        }

                        foreach (var propDestroyerSetter in m_PropertyDestroyers)
                        {
                            propDestroyerSetter.DynamicInvoke(new object[] { null });
                        }
                        // Resets the native start-point model after the managed commands are
                        // cleared.
                        m_spNativeModel.reset();

                        m_IsDisposed = true;
                    }

                    // The finally blocks run on every Dispose(true), including repeats after
                    // m_IsDisposed is set.
                    return;
                }
                finally
                {
                    try
                    {
                        // The observer handle goes first; the nested finally still disposes the
                        // model handle if this throws.
                        m_spModelObserverImpl.Dispose();
                    }
                    finally
                    {
                        try
                        {
                            m_spNativeModel.Dispose();
                        }
                        finally
                        {
                        }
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

    public abstract class EditableStartPointViewModelBase :
            EditableStartPointModelBase,
            IDisposable
    {
        protected unsafe EditableStartPointViewModelBase(global::IToolpathLatheThreadMultiStart.IEditableStartPoint* model) : base(model) { }

        private ICommand m_EnterKeyCommand;

        [DisplayName("EnterKey")]
        public ICommand EnterKeyCommand
        {
            get
            {
                return m_EnterKeyCommand;
            }

            private set
            {
                if (value != null)
                {
                    // Registers a setter aimed at this property so Dispose(true) sends null
                    // through the same change path; a null assignment registers nothing.
                    RegisterCommandDestroyer(command => EnterKeyCommand = command);
                }

                if (m_EnterKeyCommand != value)
                {
                    ICommand oldValue = m_EnterKeyCommand;
                    m_EnterKeyCommand = value;

                    // Subscribers are notified before the replaced command is disposed.
                    RaisePropertyChanged("EnterKeyCommand");

                    var disposable = oldValue as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }

                GC.KeepAlive(this);
            }
        }


        /// <summary>
        /// StartPointEditor overrides Value to go to the native model instead of this field.
        /// </summary>
        private BriraTro.Interop.ToolpathLatheThreadMultiStartViewModel.StartPoint m_Value;

        virtual public BriraTro.Interop.ToolpathLatheThreadMultiStartViewModel.StartPoint Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
            }
        }


        /// <summary>
        /// Read and written on the native model each time, with no PropertyChanged raised here.
        /// </summary>
        public unsafe bool IsEnabled
        {
            get => RawNativeModel->IsEnabled;
            set => RawNativeModel->IsEnabled = value;
        }


        public unsafe bool IsHardLocked
        {
            get => RawNativeModel->IsHardLocked;
            set => RawNativeModel->IsHardLocked = value;
        }


        public unsafe bool IsSoftLocked
        {
            get => RawNativeModel->IsSoftLocked;
            set => RawNativeModel->IsSoftLocked = value;
        }


        /// <summary>
        /// Managed-only flag with no change notification.
        /// </summary>
        public bool HasSyntaxError
        {
            get;
            set;
        }


        public unsafe bool HasValue
        {
            get => RawNativeModel->HasValue;
            set => RawNativeModel->HasValue = value;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            // Both branches pass the same flag to the base; nothing else is released here.
            if (disposing)
            {
                try
                {
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }

            try
            {
            }
            finally
            {
                base.Dispose(false);
            }
        }
    }

    public class StartPointEditor :
            EditableStartPointViewModelBase
    {
        public unsafe StartPointEditor(global::IToolpathLatheThreadMultiStart.IEditableStartPoint* model) : base(model)
        {
            // The private setter registers the command for release at Dispose; a non-string
            // parameter makes the cast throw InvalidCastException.
            AssignValueCommand = new ManagedUI.Shared.DelegateCommand(value => OnAssignValueCommand((string)value));
        }

        private ICommand m_AssignValueCommand;

        [DisplayName("AssignValue")]
        public ICommand AssignValueCommand
        {
            get
            {
                return m_AssignValueCommand;
            }

            private set
            {
                if (value != null)
                {
                    RegisterCommandDestroyer(command => AssignValueCommand = command);
                }

                if (m_AssignValueCommand != value)
                {
                    ICommand oldValue = m_AssignValueCommand;
                    m_AssignValueCommand = value;

                    RaisePropertyChanged("AssignValueCommand");

                    var disposable = oldValue as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }

                GC.KeepAlive(this);
            }
        }


        /// <summary>
        /// Casts the native int to StartPoint, so an int with no matching member is returned as an
        /// undefined enum value.
        /// </summary>
        override unsafe public ToolpathLatheThreadMultiStartViewModel.StartPoint Value
        {
            get
            {
                return (ToolpathLatheThreadMultiStartViewModel.StartPoint)RawNativeModel->Value;
            }
            set
            {
                RawNativeModel->Value = (int)value;
            }
        }

        private void OnAssignValueCommand(string value)
        {
            // Parses against typeof(StartPoint), taken from the Furthest member: "Furthest"
            // becomes StartPoint.Furthest, whose int is written natively. Matching is
            // case-sensitive, numeric strings pass even when undefined, and null or unknown names
            // throw.
            Value = (ToolpathLatheThreadMultiStartViewModel.StartPoint)Enum.Parse(ToolpathLatheThreadMultiStartViewModel.StartPoint.Furthest.GetType(), value);

            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            // Same forwarding as StartActionEditor, except that the false case calls the base
            // directly without an empty try.
            if (disposing)
            {
                try
                {
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }

            base.Dispose(false);
        }
    }

}
