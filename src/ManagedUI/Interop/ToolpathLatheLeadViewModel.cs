/*
 * Wraps native lathe-lead settings in bindable view models. Small handle classes each own a native
 * record that holds a model or observer pointer. NativeBackedViewModel pairs a feed-rate-unit
 * model handle with an observer handle and supplies change and error notifications, and its
 * subclasses add commands, native-backed flags and an enum Value. ToolpathLatheLeadViewModel
 * builds one child view model for each editable field of a native lead model. Children and
 * commands are assigned through private setters that register destroyer delegates. Disposal calls
 * these destroyers with null, which clears each property, raises PropertyChanged and disposes the
 * object it replaced.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Input;
using System.Collections.Generic;

public sealed partial class NativeFeedRateUnitHandle : IDisposable
{
    
    /// <summary>
    /// Native record created from the model pointer. Its first pointer-sized slot holds the model
    /// pointer that GetNativeModel reads. On release the field takes whatever FreeModelRecord
    /// returns.
    /// </summary>
    private unsafe NativeLayouts.RawRecord49* pPtr;

    /// <summary>
    /// The record is allocated here, so each instance owns exactly one record from construction
    /// until DestroyNative runs.
    /// </summary>
    public unsafe NativeFeedRateUnitHandle(IToolpathLatheLead.IEditableFeedRateUnit* model)
    {
        this.pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord49>(model);
    }

    /// <summary>
    /// Stores the free call's result back into pPtr, so the field no longer holds the address that
    /// was just passed in for release.
    /// </summary>
    private unsafe void DestroyNative() => this.pPtr = NativeRecords.FreeModelRecord(this.pPtr);

    /// <summary>
    /// Does the same release as DestroyNative. Dispose(false) routes here, so both disposal paths
    /// free the record identically.
    /// </summary>
    private void FinalizeNative() => this.DestroyNative();
    
    public unsafe IToolpathLatheLead.IEditableFeedRateUnit * GetNativeModel()
    {
        // Treats the record as a pointer to a pointer and reads its first slot, which holds the
        // model pointer. This is only meaningful while pPtr still points at a live record.
        IToolpathLatheLead.IEditableFeedRateUnit * pRet = *(IToolpathLatheLead.IEditableFeedRateUnit * *) this.pPtr;
        // Keeps this handle reachable until after pPtr has been dereferenced, so it cannot be
        // collected part-way through the read.
        GC.KeepAlive(this);
        return pRet;
    }
    
    /// <summary>
    /// Returns the same pointer as GetNativeModel, under an operator-style name marked SpecialName.
    /// </summary>
    [SpecialName]
    public unsafe IToolpathLatheLead.IEditableFeedRateUnit * op_MemberSelection()
    {
        IToolpathLatheLead.IEditableFeedRateUnit * pRet = *(IToolpathLatheLead.IEditableFeedRateUnit * *) this.pPtr;
        GC.KeepAlive(this);
        return pRet;
    }
    
    public unsafe void reset()
    {
        // Passes the record to the native module to reset the model it refers to. The record
        // itself stays allocated until Dispose.
        NativeModule.ResetFeedRateUnit(this.pPtr);
        GC.KeepAlive(this);
    }
    
    /// <summary>
    /// Both branches release the record, so the flag value has no effect on what gets freed.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            this.DestroyNative();
        }
        else
        {
            this.FinalizeNative();
        }
    }
    
    /// <summary>
    /// Releases the record first, then stops the GC from running finalization for an object whose
    /// cleanup has already happened.
    /// </summary>
    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}

public sealed partial class NativeModelObserverHandle : IDisposable
{
    
    /// <summary>
    /// Native record built from an untyped model pointer. reset later installs an observer into it.
    /// </summary>
    private unsafe NativeLayouts.RawRecord119* pPtr;

    /// <summary>
    /// NativeBackedViewModel passes the same model pointer here that it gives to its model handle,
    /// so both records refer to one native model.
    /// </summary>
    public unsafe NativeModelObserverHandle(void* model)
    {
        this.pPtr = NativeRecords.NewObserverRecord<NativeLayouts.RawRecord119>(model);
    }

    private unsafe void DestroyNative() => this.pPtr = NativeRecords.FreeObserverRecord(this.pPtr);

    private void FinalizeNative() => this.DestroyNative();
    
    /// <summary>
    /// Hands the record and a managed-built observer to the native module. The record keeps its
    /// allocation until Dispose.
    /// </summary>
    public unsafe void reset(ManagedUI.Interop.NativeModelObserver * ptr)
    {
        NativeModule.ResetModelObserver(this.pPtr, ptr);
        GC.KeepAlive(this);
    }
    
    /// <summary>
    /// As with the model handle, both branches free the record the same way.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            this.DestroyNative();
        }
        else
        {
            this.FinalizeNative();
        }
    }
    
    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}

public sealed partial class NativeBAxisManagerHandle : IDisposable
{
    
    /// <summary>
    /// Same ownership pattern as NativeFeedRateUnitHandle, but for a B-axis manager model pointer.
    /// </summary>
    private unsafe NativeLayouts.RawRecord40* pPtr;

    public unsafe NativeBAxisManagerHandle(IToolpathLatheBAxisManager* model)
    {
        this.pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord40>(model);
    }

    private unsafe void DestroyNative() => this.pPtr = NativeRecords.FreeModelRecord(this.pPtr);

    private void FinalizeNative() => this.DestroyNative();
    
    /// <summary>
    /// Reads the model pointer from the record's first slot, exactly as GetNativeModel does for the
    /// feed-rate-unit handle.
    /// </summary>
    public unsafe IToolpathLatheBAxisManager* @get()
    {
        IToolpathLatheBAxisManager* pRet = *(IToolpathLatheBAxisManager* *) this.pPtr;
        GC.KeepAlive(this);
        return pRet;
    }
    
    [SpecialName]
    public unsafe IToolpathLatheBAxisManager* op_MemberSelection()
    {
        IToolpathLatheBAxisManager* pRet = *(IToolpathLatheBAxisManager* *) this.pPtr;
        GC.KeepAlive(this);
        return pRet;
    }
    
    public unsafe void reset()
    {
        // Resets the native model through the record. The record stays allocated until disposal.
        NativeModule.ResetBAxisManager(this.pPtr);
        GC.KeepAlive(this);
    }
    
    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            this.DestroyNative();
        }
        else
        {
            this.FinalizeNative();
        }
    }
    
    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}

public sealed partial class NativeBAxisObserverHandle : IDisposable
{
    
    /// <summary>
    /// Observer-record counterpart for the B-axis manager, following the same layout as
    /// NativeModelObserverHandle.
    /// </summary>
    private unsafe NativeLayouts.RawRecord110* pPtr;

    public unsafe NativeBAxisObserverHandle(void* model)
    {
        this.pPtr = NativeRecords.NewObserverRecord<NativeLayouts.RawRecord110>(model);
    }

    private unsafe void DestroyNative() => this.pPtr = NativeRecords.FreeObserverRecord(this.pPtr);

    private void FinalizeNative() => this.DestroyNative();
    
    /// <summary>
    /// Installs a B-axis observer into the record through the native module.
    /// </summary>
    public unsafe void reset(ManagedUI.Interop.NativeBAxisObserver * ptr)
    {
        NativeModule.ResetBAxisObserver(this.pPtr, ptr);
        GC.KeepAlive(this);
    }
    
    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            this.DestroyNative();
        }
        else
        {
            this.FinalizeNative();
        }
    }
    
    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}

namespace ManagedUI.Interop
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class NativeBackedViewModel : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        
        /// <summary>
        /// Backing delegate for PropertyChanged. It is combined and removed only inside the
        /// synchronized event accessors.
        /// </summary>
        private PropertyChangedEventHandler m_PropertyChangedHandler;
        
        private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChangedHandler;
        
        /// <summary>
        /// Owns the native feed-rate-unit model. Subclasses reach the model only through
        /// RawNativeModel, which reads it from this handle.
        /// </summary>
        protected readonly global::NativeFeedRateUnitHandle m_spNativeModel;
        
        /// <summary>
        /// Observer handle built on the same model pointer. Dispose releases it before
        /// m_spNativeModel.
        /// </summary>
        private readonly global::NativeModelObserverHandle m_spModelObserverImpl;
        
        /// <summary>
        /// Set by DestroyModel at the end of teardown.
        /// </summary>
        private bool m_IsDisposed;
        
        /// <summary>
        /// Multicast delegate made of command-property setters. Invoking it with null clears every
        /// registered command property in one call.
        /// </summary>
        private Action<ICommand> m_CommandDestroyer;
        
        /// <summary>
        /// Destroyers in this list are called through DynamicInvoke with a single null argument, so
        /// each one must take exactly one parameter.
        /// </summary>
        private readonly List<Delegate> m_PropertyDestroyers;

        /// <summary>
        /// Order matters here. The model handle is created first, then the observer handle on the
        /// same pointer, then the observer is installed, and only then can the instance report
        /// changes.
        /// </summary>
        public unsafe NativeBackedViewModel(global::IToolpathLatheLead.IEditableFeedRateUnit* model)
        {
            this.m_spNativeModel = new global::NativeFeedRateUnitHandle(model);
            this.m_PropertyDestroyers = new List<Delegate>();
            this.m_spModelObserverImpl = new global::NativeModelObserverHandle(model);
            // The observer is built from this instance's RaisePropertyChanged and the name
            // "Value", so its callback target is a Value notification on this view model.
            this.m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeModelObserver>(this.RaisePropertyChanged, "Value"));
        }

        /// <summary>
        /// Reports no per-property errors. It returns null for every name, including null or empty
        /// entity-level requests.
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName) => null;
        
        /// <summary>
        /// Teardown run from Dispose(true) before either handle is released. It clears commands
        /// first, then list destroyers, then resets the native model.
        /// </summary>
        private void DestroyModel()
        {
            Action<ICommand> commandDestroyer = this.m_CommandDestroyer;
            if (commandDestroyer != null)
            {
                // Every setter combined into the delegate receives null. Each one skips
                // registration, stores null, raises its property change and disposes the old
                // command if it is IDisposable. The field is then cleared, so a second
                // DestroyModel call skips this step.
                commandDestroyer(null);
                this.m_CommandDestroyer = null;
            }
            List<Delegate>.Enumerator enumerator = this.m_PropertyDestroyers.GetEnumerator();
            if (enumerator.MoveNext())
            {
                do
                {
                    Delegate destroyer = enumerator.Current;
                    object[] args = new object[1];
                    args[0] = null;
                    // Late-bound call with one null argument. A destroyer that takes a different
                    // number of parameters makes DynamicInvoke throw
                    // TargetParameterCountException, which stops the loop before the native reset.
                    destroyer.DynamicInvoke(args);
                }
                while (enumerator.MoveNext());
            }
            // Resets the native model only after the managed children and commands have been
            // cleared.
            this.m_spNativeModel.reset();
            if (!this.m_IsDisposed)
            {
                this.m_IsDisposed = true;
            }
        }
        
        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized locks on this instance, so concurrent subscribes and unsubscribes
            // cannot overwrite each other's combined delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_PropertyChangedHandler = (PropertyChangedEventHandler) Delegate.Combine(this.m_PropertyChangedHandler, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_PropertyChangedHandler = (PropertyChangedEventHandler) Delegate.Remove(this.m_PropertyChangedHandler, value);
                GC.KeepAlive(this);
            }
        }
        
        [SpecialName]
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Copying the handler to a local means an unsubscription between the null check and
            // the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = this.m_PropertyChangedHandler;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
        
        /// <summary>
        /// The sender is this view model in every case. Overrides can change how the event is
        /// raised, but not the argument built here.
        /// </summary>
        public virtual void RaisePropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        
        /// <summary>
        /// Get-only and never assigned by the constructor, so it reads false.
        /// </summary>
        public virtual bool HasErrors
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
        }
        
        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Same synchronized combine as PropertyChanged, kept in a separate backing
                // delegate.
                this.m_ErrorsChangedHandler = (EventHandler<DataErrorsChangedEventArgs>) Delegate.Combine(this.m_ErrorsChangedHandler, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_ErrorsChangedHandler = (EventHandler<DataErrorsChangedEventArgs>) Delegate.Remove(this.m_ErrorsChangedHandler, value);
                GC.KeepAlive(this);
            }
        }
        
        [SpecialName]
        protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            // Uses the same local copy to guard against a concurrent unsubscription.
            EventHandler<DataErrorsChangedEventArgs> handler = this.m_ErrorsChangedHandler;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
        
        public void RaiseErrorsChanged(string propertyName)
        {
            raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }
        
        /// <summary>
        /// Returns the pointer stored in the model handle's record. It is only usable until
        /// m_spNativeModel is disposed.
        /// </summary>
        public unsafe global::IToolpathLatheLead.IEditableFeedRateUnit * RawNativeModel
        {
            get
            {
                IToolpathLatheLead.IEditableFeedRateUnit * pRet = m_spNativeModel.GetNativeModel();
                GC.KeepAlive(this);
                return pRet;
            }
        }
        
        protected void RegisterCommandDestroyer(Action<ICommand> setter)
        {
            // Setters call this on every non-null assignment, so one setter can be combined more
            // than once. For example, if AssignValueCommand is assigned twice, DestroyModel calls
            // its setter twice with null. The second call sees null equal to null and changes
            // nothing.
            this.m_CommandDestroyer = (Action<ICommand>) Delegate.Combine(m_CommandDestroyer, setter);
            GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Only the disposing path frees anything. With false, this level does nothing. The nested
        /// finally blocks make sure both handle disposals run even if DestroyModel or the observer
        /// disposal throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DestroyModel();
                }
                finally
                {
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
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
    
    /// <summary>
    /// Abstract layer that adds an enter-key command, a Value slot and lock/enable flags that
    /// forward straight to the native model.
    /// </summary>
    public abstract class LeadFeedRateUnitViewModelBase : NativeBackedViewModel, IDisposable
    {
        protected unsafe LeadFeedRateUnitViewModelBase(global::IToolpathLatheLead.IEditableFeedRateUnit* model) : base(model) { }

        
        /// <summary>
        /// Holds null until a subclass assigns a command. Only the private setter writes it.
        /// </summary>
        private ICommand m_EnterKeyCommand;
        
        /// <summary>
        /// Backs Value only for classes that don't override it. EditableEnumValueViewModel's
        /// override reads and writes the native model and ignores this field.
        /// </summary>
        private global::BriraTro.Interop.Toolpath.ToolpathLatheLeadViewModel.FeedRateUnit m_Value;
        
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
                    // Registers a lambda that calls back into this same setter, so DestroyModel
                    // can later clear the property by passing null.
                    this.RegisterCommandDestroyer(new Action<ICommand>(command => this.EnterKeyCommand = command));
                }
                IDisposable disposable;
                ICommand current = m_EnterKeyCommand;
                // Compares by reference. Assigning the same command again changes nothing except
                // adding one more destroyer registration.
                if (!ReferenceEquals(current, value))
                {
                    this.m_EnterKeyCommand = value;
                    this.RaisePropertyChanged("EnterKeyCommand");
                    // The old command is disposed after the change notification, so handlers
                    // already see the new value by the time the old one is disposed.
                    disposable = current as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }
        
        /// <summary>
        /// Plain field access that raises no PropertyChanged. Subclasses override it to reach the
        /// native model.
        /// </summary>
        public virtual global::BriraTro.Interop.Toolpath.ToolpathLatheLeadViewModel.FeedRateUnit Value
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
        /// Each get and set goes straight to the native model. Nothing is cached and no change
        /// notification is raised from here.
        /// </summary>
        public unsafe bool IsEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => RawNativeModel->IsEnabled;
            [param: MarshalAs(UnmanagedType.U1)]
            set => RawNativeModel->IsEnabled = value;
        }
        
        public unsafe bool IsHardLocked
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => RawNativeModel->IsHardLocked;
            [param: MarshalAs(UnmanagedType.U1)]
            set => RawNativeModel->IsHardLocked = value;
        }
        
        public unsafe bool IsSoftLocked
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => RawNativeModel->IsSoftLocked;
            [param: MarshalAs(UnmanagedType.U1)]
            set => RawNativeModel->IsSoftLocked = value;
        }
        
        /// <summary>
        /// Managed-only auto-property. Unlike the flags around it, it is not forwarded to the
        /// native model.
        /// </summary>
        public bool HasSyntaxError
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }
        
        /// <summary>
        /// Forwards to the native HasValue on every access, like the other forwarded flags.
        /// </summary>
        public unsafe bool HasValue
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => RawNativeModel->HasValue;
            [param: MarshalAs(UnmanagedType.U1)]
            set => RawNativeModel->HasValue = value;
        }
        
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Passes the flag through unchanged. This level has no state of its own to release.
            if (disposing)
            {
                base.Dispose(true);
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
    
    public class EditableEnumValueViewModel : LeadFeedRateUnitViewModelBase
    {
        /// <summary>
        /// Builds the assign command and stores it through the private setter, which registers it
        /// for clearing in DestroyModel.
        /// </summary>
        public unsafe EditableEnumValueViewModel(global::IToolpathLatheLead.IEditableFeedRateUnit* model) : base(model)
        {
            // The command parameter is cast to string before parsing. A non-string argument throws
            // InvalidCastException before Enum.Parse runs.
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
                    // Same self-routing destroyer as EnterKeyCommand, so disposal sets this
                    // property to null and disposes the old command.
                    this.RegisterCommandDestroyer(new Action<ICommand>(command => this.AssignValueCommand = command));
                }
                IDisposable disposable;
                ICommand current = m_AssignValueCommand;
                if (!ReferenceEquals(current, value))
                {
                    this.m_AssignValueCommand = value;
                    this.RaisePropertyChanged("AssignValueCommand");
                    disposable = current as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }
        
        /// <summary>
        /// Reads the native int and casts it to the enum. Values with no named member pass through
        /// unchanged, so native 5 becomes (FeedRateUnit)5. Writes go back as int, so UnitsPerMinute
        /// is stored as 1.
        /// </summary>
        public override unsafe global::BriraTro.Interop.Toolpath.ToolpathLatheLeadViewModel.FeedRateUnit Value {get => (global::BriraTro.Interop.Toolpath.ToolpathLatheLeadViewModel.FeedRateUnit)RawNativeModel->Value; set => RawNativeModel->Value = (int)value;}
        
        private void OnAssignValueCommand(string value)
        {
            // Enum.Parse takes either a member name or a numeric string. "UnitsPerMinute" and "1"
            // both store 1 through Value, and "7" stores 7. The match is case-sensitive, unknown
            // names throw ArgumentException and null throws ArgumentNullException.
            this.Value = (global::BriraTro.Interop.Toolpath.ToolpathLatheLeadViewModel.FeedRateUnit) Enum.Parse(typeof(global::BriraTro.Interop.Toolpath.ToolpathLatheLeadViewModel.FeedRateUnit), value);
            GC.KeepAlive(this);
        }
        
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}

namespace BriraTro.Interop.Toolpath
{
    
    /// <summary>
    /// Top-level view model for one native lathe lead. It owns one child view model per editable
    /// native field, plus the list of feed-rate units and the metric flag.
    /// </summary>
    public class ToolpathLatheLeadViewModel : ManagedUI.Interop.LatheLeadViewModelBase
    {
        public unsafe ToolpathLatheLeadViewModel(IToolpathLatheLead* model) : base(model)
        {
            // Each child wraps the matching field pointer of the native lead model. Assigning it
            // through its private setter registers a destroyer with the base class.
            VectorIsEnabled = new ManagedUI.Interop.EditableBoolViewModel(model->VectorIsEnabled);
            LeadDirectionAngle = new ManagedUI.Interop.EditableDoubleViewModel(model->LeadDirectionAngle);
            LeadLength = new ManagedUI.Interop.EditableDoubleViewModel(model->LeadLength);
            LeadAngleResolution = new ManagedUI.Interop.EditableDoubleViewModel(model->LeadAngleResolution);
            LeadFeedRateType = new EditableFeedRateTypeViewModel(model->LeadFeedRateType);
            UserDefinedFeedRate = new ManagedUI.Interop.EditableDoubleViewModel(model->UserDefinedFeedRate);
            // The feed-rate-unit child goes through EditableEnumValueViewModel, so its Value reads
            // and writes the native int directly.
            UserDefinedFeedRateCalculationType = new EditableFeedRateUnitViewModel(model->UserDefinedFeedRateCalculationType);
            ExtendOrShortenContourIsEnabled = new ManagedUI.Interop.EditableBoolViewModel(model->ExtendOrShortenContourIsEnabled);
            LeadContourModificationType = new EditableContourModificationTypeViewModel(model->LeadContourModificationType);
            ExtendOrShortenContourDistance = new ManagedUI.Interop.EditableDoubleViewModel(model->ExtendOrShortenContourDistance);
            // Enum.GetValues orders members by value, so the list is UnitsPerRevolution (0) then
            // UnitsPerMinute (1). The array is stored through the IEnumerable-typed property.
            FeedRateUnits = (FeedRateUnit[])Enum.GetValues(typeof(FeedRateUnit));
            // Copied once. Only this constructor assigns IsMetric, so later changes on the native
            // side are not reflected.
            IsMetric = model->IsMetric;
        }

        
        /// <summary>
        /// Set at the start of Dispose(true). Base disposal runs regardless of its value.
        /// </summary>
        private bool m_IsDisposed;
        
        private ManagedUI.Interop.EditableBoolViewModel m_VectorIsEnabled;
        
        private ManagedUI.Interop.EditableDoubleViewModel m_LeadDirectionAngle;
        
        private ManagedUI.Interop.EditableDoubleViewModel m_LeadLength;
        
        private ManagedUI.Interop.EditableDoubleViewModel m_LeadAngleResolution;
        
        private ToolpathLatheLeadViewModel.EditableFeedRateTypeViewModel m_LeadFeedRateType;
        
        private ManagedUI.Interop.EditableDoubleViewModel m_UserDefinedFeedRate;
        
        private ToolpathLatheLeadViewModel.EditableFeedRateUnitViewModel m_UserDefinedFeedRateCalculationType;
        
        private ManagedUI.Interop.EditableBoolViewModel m_ExtendOrShortenContourIsEnabled;
        
        private ToolpathLatheLeadViewModel.EditableContourModificationTypeViewModel m_LeadContourModificationType;
        
        private ManagedUI.Interop.EditableDoubleViewModel m_ExtendOrShortenContourDistance;
        
        private IEnumerable<ToolpathLatheLeadViewModel.FeedRateUnit> m_FeedRateUnits;
        
        private bool m_IsMetric;
        
        public ManagedUI.Interop.EditableBoolViewModel VectorIsEnabled
        {
            get
            {
                return m_VectorIsEnabled;
            }
            private set
            {
                if (value != null)
                {
                    // The registered lambda calls this same setter. Calling it with null clears
                    // VectorIsEnabled and disposes the child it held.
                    this.RegisterBoolDestroyer(new Action<ManagedUI.Interop.EditableBoolViewModel>(item => this.VectorIsEnabled = item));
                }
                ManagedUI.Interop.EditableBoolViewModel oldValue;
                ManagedUI.Interop.EditableBoolViewModel current = m_VectorIsEnabled;
                // Compares by reference, so re-assigning the same child neither raises a change
                // nor disposes it.
                if (!ReferenceEquals(current, value))
                {
                    oldValue = current;
                    this.m_VectorIsEnabled = value;
                    this.RaisePropertyChanged("VectorIsEnabled");
                    // oldValue is null on the first assignment from the constructor, so nothing is
                    // disposed then.
                    if (oldValue != null)
                    {
                        oldValue.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }
        
        public ManagedUI.Interop.EditableDoubleViewModel LeadDirectionAngle
        {
            get
            {
                return m_LeadDirectionAngle;
            }
            private set
            {
                if (value != null)
                {
                    // Same replace, notify, dispose sequence as VectorIsEnabled, registered
                    // through the double-typed destroyer method.
                    this.RegisterDoubleDestroyer(new Action<ManagedUI.Interop.EditableDoubleViewModel>(item => this.LeadDirectionAngle = item));
                }
                ManagedUI.Interop.EditableDoubleViewModel oldValue;
                ManagedUI.Interop.EditableDoubleViewModel current = m_LeadDirectionAngle;
                if (!ReferenceEquals(current, value))
                {
                    oldValue = current;
                    this.m_LeadDirectionAngle = value;
                    this.RaisePropertyChanged("LeadDirectionAngle");
                    if (oldValue != null)
                    {
                        oldValue.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }
        
        public ManagedUI.Interop.EditableDoubleViewModel LeadLength
        {
            get
            {
                return m_LeadLength;
            }
            private set
            {
                if (value != null)
                {
                    // Same self-routing destroyer, so clearing with null disposes the current
                    // LeadLength child.
                    this.RegisterDoubleDestroyer(new Action<ManagedUI.Interop.EditableDoubleViewModel>(item => this.LeadLength = item));
                }
                ManagedUI.Interop.EditableDoubleViewModel oldValue;
                ManagedUI.Interop.EditableDoubleViewModel current = m_LeadLength;
                if (!ReferenceEquals(current, value))
                {
                    oldValue = current;
                    this.m_LeadLength = value;
                    this.RaisePropertyChanged("LeadLength");
                    if (oldValue != null)
                    {
                        oldValue.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }
        
        public ManagedUI.Interop.EditableDoubleViewModel LeadAngleResolution
        {
            get
            {
                return m_LeadAngleResolution;
            }
            private set
            {
                if (value != null)
                {
                    // Same pattern again. Each double child registers through
                    // RegisterDoubleDestroyer in the same way.
                    this.RegisterDoubleDestroyer(new Action<ManagedUI.Interop.EditableDoubleViewModel>(item => this.LeadAngleResolution = item));
                }
                ManagedUI.Interop.EditableDoubleViewModel oldValue;
                ManagedUI.Interop.EditableDoubleViewModel current = m_LeadAngleResolution;
                if (!ReferenceEquals(current, value))
                {
                    oldValue = current;
                    this.m_LeadAngleResolution = value;
                    this.RaisePropertyChanged("LeadAngleResolution");
                    if (oldValue != null)
                    {
                        oldValue.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }
        
        public ToolpathLatheLeadViewModel.EditableFeedRateTypeViewModel LeadFeedRateType
        {
            get
            {
                return m_LeadFeedRateType;
            }
            private set
            {
                if (value != null)
                {
                    // Registered through the feed-rate-type destroyer method, which matches this
                    // nested child type.
                    this.RegisterFeedRateTypeDestroyer(new Action<global::BriraTro.Interop.Toolpath.ToolpathLatheLeadViewModel.EditableFeedRateTypeViewModel>(item => this.LeadFeedRateType = item));
                }
                global::BriraTro.Interop.Toolpath.ToolpathLatheLeadViewModel.EditableFeedRateTypeViewModel oldValue;
                global::BriraTro.Interop.Toolpath.ToolpathLatheLeadViewModel.EditableFeedRateTypeViewModel current = m_LeadFeedRateType;
                if (!ReferenceEquals(current, value))
                {
                    oldValue = current;
                    this.m_LeadFeedRateType = value;
                    this.RaisePropertyChanged("LeadFeedRateType");
                    if (oldValue != null)
                    {
                        oldValue.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }
        
        public ManagedUI.Interop.EditableDoubleViewModel UserDefinedFeedRate
        {
            get
            {
                return m_UserDefinedFeedRate;
            }
            private set
            {
                if (value != null)
                {
                    // Same pattern as the other double children.
                    this.RegisterDoubleDestroyer(new Action<ManagedUI.Interop.EditableDoubleViewModel>(item => this.UserDefinedFeedRate = item));
                }
                ManagedUI.Interop.EditableDoubleViewModel oldValue;
                ManagedUI.Interop.EditableDoubleViewModel current = m_UserDefinedFeedRate;
                if (!ReferenceEquals(current, value))
                {
                    oldValue = current;
                    this.m_UserDefinedFeedRate = value;
                    this.RaisePropertyChanged("UserDefinedFeedRate");
                    if (oldValue != null)
                    {
                        oldValue.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }
        
        public ToolpathLatheLeadViewModel.EditableFeedRateUnitViewModel UserDefinedFeedRateCalculationType
        {
            get
            {
                return m_UserDefinedFeedRateCalculationType;
            }
            private set
            {
                if (value != null)
                {
                    // Registered through the feed-rate-unit destroyer method. Disposing the old
                    // child also tears down its own commands and native handles.
                    this.RegisterFeedRateUnitDestroyer(new Action<global::BriraTro.Interop.Toolpath.ToolpathLatheLeadViewModel.EditableFeedRateUnitViewModel>(item => this.UserDefinedFeedRateCalculationType = item));
                }
                global::BriraTro.Interop.Toolpath.ToolpathLatheLeadViewModel.EditableFeedRateUnitViewModel oldValue;
                global::BriraTro.Interop.Toolpath.ToolpathLatheLeadViewModel.EditableFeedRateUnitViewModel current = m_UserDefinedFeedRateCalculationType;
                if (!ReferenceEquals(current, value))
                {
                    oldValue = current;
                    this.m_UserDefinedFeedRateCalculationType = value;
                    this.RaisePropertyChanged("UserDefinedFeedRateCalculationType");
                    if (oldValue != null)
                    {
                        oldValue.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }
        
        public ManagedUI.Interop.EditableBoolViewModel ExtendOrShortenContourIsEnabled
        {
            get
            {
                return m_ExtendOrShortenContourIsEnabled;
            }
            private set
            {
                if (value != null)
                {
                    // Same pattern as VectorIsEnabled, through the bool destroyer method.
                    this.RegisterBoolDestroyer(new Action<ManagedUI.Interop.EditableBoolViewModel>(item => this.ExtendOrShortenContourIsEnabled = item));
                }
                ManagedUI.Interop.EditableBoolViewModel oldValue;
                ManagedUI.Interop.EditableBoolViewModel current = m_ExtendOrShortenContourIsEnabled;
                if (!ReferenceEquals(current, value))
                {
                    oldValue = current;
                    this.m_ExtendOrShortenContourIsEnabled = value;
                    this.RaisePropertyChanged("ExtendOrShortenContourIsEnabled");
                    if (oldValue != null)
                    {
                        oldValue.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }
        
        public ToolpathLatheLeadViewModel.EditableContourModificationTypeViewModel LeadContourModificationType
        {
            get
            {
                return m_LeadContourModificationType;
            }
            private set
            {
                if (value != null)
                {
                    // Registered through the contour-modification-type destroyer method.
                    this.RegisterContourModificationTypeDestroyer(new Action<global::BriraTro.Interop.Toolpath.ToolpathLatheLeadViewModel.EditableContourModificationTypeViewModel>(item => this.LeadContourModificationType = item));
                }
                global::BriraTro.Interop.Toolpath.ToolpathLatheLeadViewModel.EditableContourModificationTypeViewModel oldValue;
                global::BriraTro.Interop.Toolpath.ToolpathLatheLeadViewModel.EditableContourModificationTypeViewModel current = m_LeadContourModificationType;
                if (!ReferenceEquals(current, value))
                {
                    oldValue = current;
                    this.m_LeadContourModificationType = value;
                    this.RaisePropertyChanged("LeadContourModificationType");
                    if (oldValue != null)
                    {
                        oldValue.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }
        
        public ManagedUI.Interop.EditableDoubleViewModel ExtendOrShortenContourDistance
        {
            get
            {
                return m_ExtendOrShortenContourDistance;
            }
            private set
            {
                if (value != null)
                {
                    // Last double child, using the same replace, notify, dispose sequence.
                    this.RegisterDoubleDestroyer(new Action<ManagedUI.Interop.EditableDoubleViewModel>(item => this.ExtendOrShortenContourDistance = item));
                }
                ManagedUI.Interop.EditableDoubleViewModel oldValue;
                ManagedUI.Interop.EditableDoubleViewModel current = m_ExtendOrShortenContourDistance;
                if (!ReferenceEquals(current, value))
                {
                    oldValue = current;
                    this.m_ExtendOrShortenContourDistance = value;
                    this.RaisePropertyChanged("ExtendOrShortenContourDistance");
                    if (oldValue != null)
                    {
                        oldValue.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }
        
        public IEnumerable<ToolpathLatheLeadViewModel.FeedRateUnit> FeedRateUnits
        {
            get
            {
                return m_FeedRateUnits;
            }
            private set
            {
                // Compares by reference only. No destroyer is registered and the replaced sequence
                // is not disposed.
                if (!ReferenceEquals(this.m_FeedRateUnits, value))
                {
                    this.m_FeedRateUnits = value;
                    this.RaisePropertyChanged("FeedRateUnits");
                }
            }
        }
        
        public bool IsMetric
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_IsMetric;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            private set
            {
                // Raises a notification only on a real change, so the constructor assigning false
                // onto the default false raises nothing.
                if (this.m_IsMetric != value)
                {
                    this.m_IsMetric = value;
                    this.RaisePropertyChanged("IsMetric");
                }
            }
        }
        
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Runs before base disposal. The finally block makes sure base.Dispose(true)
                    // still runs if this block throws.
                    if (!m_IsDisposed)
                    {
                        this.m_IsDisposed = true;
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        
        /// <summary>
        /// Thin subclass for the feed-rate-type native field. It only adds its own disposal step.
        /// </summary>
        public class EditableFeedRateTypeViewModel : ManagedUI.Interop.FeedRateTypeViewModel
        {
            public unsafe EditableFeedRateTypeViewModel(IToolpathLatheLead.IEditableFeedRateType* model) : base(model) { }

            
            private bool m_IsDisposed;
            
            [HandleProcessCorruptedStateExceptions]
            protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                // Flag first, then base disposal in a finally so the native handles are still
                // released if the flag step throws.
                if (disposing)
                {
                    try
                    {
                        if (!m_IsDisposed)
                        {
                            this.m_IsDisposed = true;
                        }
                    }
                    finally
                    {
                        base.Dispose(true);
                    }
                }
                else
                {
                    base.Dispose(false);
                }
            }
        }
        
        public class EditableContourModificationTypeViewModel : ManagedUI.Interop.ContourModificationTypeViewModel
        {
            /// <summary>
            /// Thin subclass for the contour-modification native field. It follows the same
            /// disposal ordering as EditableFeedRateTypeViewModel.
            /// </summary>
            public unsafe EditableContourModificationTypeViewModel(IToolpathLatheLead.IEditableContourModificationType* model) : base(model) { }

            bool m_IsDisposed;
            
            [HandleProcessCorruptedStateExceptions]
            protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    try
                    {
                        if (!m_IsDisposed)
                        {
                            m_IsDisposed = true;
                        }
                    }
                    finally
                    {
                        base.Dispose(true);
                    }
                }
                else
                {
                    base.Dispose(false);
                }
            }
        }
        
        public class EditableFeedRateUnitViewModel : ManagedUI.Interop.EditableEnumValueViewModel
        {
            /// <summary>
            /// Binds the feed-rate-unit native field to EditableEnumValueViewModel, which handles
            /// parsing and int conversion.
            /// </summary>
            public unsafe EditableFeedRateUnitViewModel(IToolpathLatheLead.IEditableFeedRateUnit* model) : base(model) { }


            private bool m_IsDisposed;

            [HandleProcessCorruptedStateExceptions]
            protected override void Dispose(bool disposing)
            {
                // Same flag-then-base ordering as the other nested view models.
                if (disposing)
                {
                    try
                    {
                        if (!m_IsDisposed)
                        {
                            m_IsDisposed = true;
                        }
                    }
                    finally
                    {
                        base.Dispose(true);
                    }
                }
                else
                {
                    base.Dispose(false);
                }
            }
        }
        
        public enum ContourModificationType
        {
            
            /// <summary>
            /// Starts at 0, so a zero-initialized value reads as Lengthen.
            /// </summary>
            Lengthen = 0,
            
            Shorten = 1
        }
        
        /// <summary>
        /// Declared in descending value order. Enum.GetValues on this type would list UserDefined
        /// (0) first.
        /// </summary>
        public enum FeedRateType
        {
            
            UseToolpath = 2,
            
            UseRapid = 1,
            
            UserDefined = 0
        }
        
        /// <summary>
        /// These values are the ints EditableEnumValueViewModel writes to the native model, so
        /// renumbering them changes what gets stored.
        /// </summary>
        public enum FeedRateUnit
        {
            
            UnitsPerRevolution = 0,
            
            UnitsPerMinute = 1
        }
    }
}
