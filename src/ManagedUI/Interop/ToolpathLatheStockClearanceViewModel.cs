/*
 * Ties native lathe toolpath models to data binding through small handle classes and observable
 * view-model bases. Each model handle allocates a native record holding the model pointer, reads
 * that pointer back from the record's first slot, and frees the record on disposal. Each observer
 * handle allocates an observer record and installs a listener in it. The view-model bases create
 * both handles and build that listener from RaisePropertyChanged. They also collect setter
 * delegates that later receive null to dispose editable sub-models, and tear down in the order
 * cleanup, observer, model. ToolpathLatheStockClearanceViewModel builds on one base and wraps the
 * native StockClearance value.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security.Policy;
using System.Collections.Generic;
using ManagedUI.Interop;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

public sealed partial class StockClearanceNativeHandle : IDisposable
{
    /// <summary>
    /// Points at the record returned by NewModelRecord; its first pointer-sized slot holds the
    /// model pointer.
    /// </summary>
    private unsafe NativeLayouts.RawRecord55* pPtr;

    public unsafe StockClearanceNativeHandle(IToolpathLatheStockClearance* model)
    {
        this.pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord55>(model);
    }

    /// <summary>
    /// Stores whatever FreeModelRecord returns in place of the freed address, so after disposal
    /// pPtr holds that result.
    /// </summary>
    private unsafe void Destroy() => this.pPtr = NativeRecords.FreeModelRecord(this.pPtr);

    private void FinalizeNative() => this.Destroy();

    public unsafe IToolpathLatheStockClearance* GetNativeModel()
    {
        // Reads the model pointer from the start of the record, so it relies on pPtr still
        // pointing at a live record.
        IToolpathLatheStockClearance* nativeModel = *(IToolpathLatheStockClearance**)this.pPtr;
        // Keeps the handle reachable until the pointer has been read out of its record.
        GC.KeepAlive(this);
        return nativeModel;
    }

    [SpecialName]
    public unsafe IToolpathLatheStockClearance* op_MemberSelection()
    {
        IToolpathLatheStockClearance* nativeModel = *(IToolpathLatheStockClearance**)this.pPtr;
        GC.KeepAlive(this);
        return nativeModel;
    }

    public unsafe void reset() {
    // Passes the record itself to native code; the view-model bases call this from Cleanup, before
    // the handle is disposed.
    NativeModule.ResetStockClearanceModel(this.pPtr);
    GC.KeepAlive(this);
  }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Both branches end in Destroy, so the record is freed the same way whether disposing is
        // true or false.
        if (disposing)
            this.Destroy();
        else
            this.FinalizeNative();
    }

    public void Dispose() {
    this.Dispose(true);
    // Once the record has been freed, SuppressFinalize removes this object from finalization.
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }
}

public sealed partial class StockClearanceObserverHandle : IDisposable
{
    /// <summary>
    /// Points at the observer record; the listener is stored through it by reset.
    /// </summary>
    private unsafe NativeLayouts.NativeRecord03* pPtr;

    /// <summary>
    /// Takes the model as an untyped pointer. The record is allocated here, but no listener is
    /// attached until reset is called.
    /// </summary>
    public unsafe StockClearanceObserverHandle(void* model)
    {
        this.pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord03>(model);
    }

    private unsafe void Destroy() => this.pPtr = NativeRecords.FreeObserverRecord(this.pPtr);

    private void FinalizeNative() => this.Destroy();

    public unsafe void reset(NativeStockClearanceListener* ptr)
    {
        // Installs the listener pointer into the observer record; each base calls this once, right
        // after constructing the handle.
        NativeModule.ResetStockClearanceObserver(this.pPtr, ptr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            this.Destroy();
        else
            this.FinalizeNative();
    }

    public void Dispose() {
    this.Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }
}

namespace ManagedUI.Interop
{
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public partial class StockClearanceViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        protected readonly StockClearanceNativeHandle m_spNativeModel;
        private readonly StockClearanceObserverHandle m_spModelObserverImpl;
        private bool m_IsDisposed;
        /// <summary>
        /// Multicast chain of command setters; Cleanup invokes it once with null and then drops it.
        /// </summary>
        private Action<ICommand> m_CommandDestroyer;
        /// <summary>
        /// Setters added by derived property setters. Cleanup calls each with null through
        /// DynamicInvoke, which fits every registered delegate type because each takes a single
        /// reference-type argument.
        /// </summary>
        private readonly List<Delegate> m_PropertyDestroyers;

        /// <summary>
        /// The observer handle is created only after the model handle and the destroyer list exist.
        /// The listener given to reset is built from RaisePropertyChanged, with an empty string as
        /// its second argument.
        /// </summary>
        public unsafe StockClearanceViewModelBase(global::IToolpathLatheStockClearance* model)
        {
            this.m_spNativeModel = new StockClearanceNativeHandle(model);
            this.m_PropertyDestroyers = new List<Delegate>();
            this.m_spModelObserverImpl = new StockClearanceObserverHandle(model);
            this.m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeStockClearanceListener>(this.RaisePropertyChanged, string.Empty));
        }

        /// <summary>
        /// Never assigned here, so it reports false unless a derived class overrides it; GetErrors
        /// likewise returns null for every property.
        /// </summary>
        public virtual bool HasErrors { get; }

        public System.Collections.IEnumerable GetErrors(string propertyName) => null;

        private void Cleanup()
        {
            Action<ICommand> commandDestroyer = this.m_CommandDestroyer;
            if (commandDestroyer != null)
            {
                // Invokes every combined command setter with null; each stores null and disposes
                // its old command.
                commandDestroyer(null);
                this.m_CommandDestroyer = (Action<ICommand>) null;
            }
            // Setters receiving null skip registration, so the list is not modified while it is
            // being enumerated; an added entry here would make MoveNext throw. DynamicInvoke wraps
            // any setter exception in TargetInvocationException.
            List<Delegate>.Enumerator enumerator = this.m_PropertyDestroyers.GetEnumerator();
            if (enumerator.MoveNext())
            {
                do
                {
                    enumerator.Current.DynamicInvoke(new object[1]
                    {
                        null
                    });
                }
                while (enumerator.MoveNext());
            }
            // The native model is reset only after the managed sub-models have been released.
            this.m_spNativeModel.reset();
            // m_IsDisposed only records the first call; the steps above run again on every call.
            if (this.m_IsDisposed)
                return;
            this.m_IsDisposed = true;
        }

        /// <summary>
        /// Synchronized makes the event's add and remove accessors lock on this instance.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public virtual event PropertyChangedEventHandler PropertyChanged;

        [SpecialName]
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Copying the handler to a local means an unsubscribe on another thread after the null
            // check cannot leave a null delegate to call.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler == null)
                return;
            handler(sender, args);
        }

        public virtual void RaisePropertyChanged(string propertyName) => this.raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        [SpecialName]
        protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs args)
        {
            EventHandler<DataErrorsChangedEventArgs> handler = this.ErrorsChanged;
            if (handler == null)
                return;
            handler(sender, args);
        }

        public void RaiseErrorsChanged(string propertyName) => this.raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));

        public unsafe global::IToolpathLatheStockClearance* RawNativeModel
        {
            get
            {
                // Each read goes back through the handle, so it reflects the pointer currently
                // stored in the native record.
                global::IToolpathLatheStockClearance* nativeModel = this.m_spNativeModel.GetNativeModel();
                GC.KeepAlive(this);
                return nativeModel;
            }
        }

        /// <summary>
        /// Each non-null property assignment adds an entry, so a property set twice is nulled twice
        /// in Cleanup. The second call finds null already stored and does nothing.
        /// </summary>
        protected void RegisterPropertyDestroyer(Action<EditableDoubleViewModel> setter)
        {
            this.m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Nested finally blocks make sure the observer handle, then the model handle, are
            // disposed even if Cleanup or the observer's disposal throws. With disposing false
            // nothing is released here.
            if (disposing)
            {
                try
                {
                    this.Cleanup();
                }
                finally
                {
                    try
                    {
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
            GC.KeepAlive(this);
        }
    }
}

namespace BriraTro.Interop
{
    public class ToolpathLatheStockClearanceViewModel : ManagedUI.Interop.StockClearanceViewModelBase
    {
        /// <summary>
        /// The base constructor runs first, so the handles and the destroyer list already exist
        /// when the StockClearance setter registers.
        /// </summary>
        public unsafe ToolpathLatheStockClearanceViewModel(global::IToolpathLatheStockClearance* model) : base(model)
        {
            this.StockClearance = new EditableDoubleViewModel(model->StockClearance);
        }

        private bool m_IsDisposed;
        private EditableDoubleViewModel m_StockClearance;

        private void Cleanup() {
    if (this.m_IsDisposed)
      return;
    this.m_IsDisposed = true;
  }

        public EditableDoubleViewModel StockClearance
        {
            get => this.m_StockClearance;
            private set
            {
                // Registration only happens for non-null values, so the null passed from the base
                // Cleanup swaps and disposes without touching the list being enumerated.
                if (value != null)
                    this.RegisterPropertyDestroyer(v => this.StockClearance = v);
                EditableDoubleViewModel stockClearance = this.m_StockClearance;
                if (!object.ReferenceEquals(stockClearance, value))
                {
                    this.m_StockClearance = value;
                    this.RaisePropertyChanged("StockClearance");
                    // The old wrapper is disposed after the new one is stored and announced.
                    stockClearance?.Dispose();
                }
                GC.KeepAlive(this);
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Marks this object, then always passes the same flag to the base, which runs Cleanup
            // and frees both handles when it is true.
            if (disposing)
            {
                try
                {
                    if (!this.m_IsDisposed)
                        this.m_IsDisposed = true;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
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
}

public sealed partial class ThreadAccelerationNativeHandle : IDisposable
{
    /// <summary>
    /// Same record layout and handling as StockClearanceNativeHandle, applied to the thread
    /// acceleration clearance model.
    /// </summary>
    private unsafe NativeLayouts.RawRecord60* pPtr;

    public unsafe ThreadAccelerationNativeHandle(IToolpathLatheThreadAccelerationClearance* model)
    {
        this.pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord60>(model);
    }

    private unsafe void Destroy() => this.pPtr = NativeRecords.FreeModelRecord(this.pPtr);

    private void FinalizeNative() => this.Destroy();

    public unsafe IToolpathLatheThreadAccelerationClearance* GetNativeModel()
    {
        // Reads the model pointer from the start of the record; the record must still be live.
        IToolpathLatheThreadAccelerationClearance* nativeModel = *(IToolpathLatheThreadAccelerationClearance**)this.pPtr;
        GC.KeepAlive(this);
        return nativeModel;
    }

    [SpecialName]
    public unsafe IToolpathLatheThreadAccelerationClearance* op_MemberSelection()
    {
        IToolpathLatheThreadAccelerationClearance* nativeModel = *(IToolpathLatheThreadAccelerationClearance**)this.pPtr;
        GC.KeepAlive(this);
        return nativeModel;
    }

    public unsafe void reset() {
    // Called from the base's Cleanup once all registered setters have been run with null.
    NativeModule.ResetThreadAccelerationModel(this.pPtr);
    GC.KeepAlive(this);
  }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            this.Destroy();
        else
            this.FinalizeNative();
    }

    public void Dispose() {
    this.Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }
}

public sealed partial class ThreadAccelerationObserverHandle : IDisposable
{
    private unsafe NativeLayouts.NativeRecord08* pPtr;

    public unsafe ThreadAccelerationObserverHandle(void* model)
    {
        // Allocates the observer record; the listener arrives later through reset.
        this.pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord08>(model);
    }

    private unsafe void Destroy() => this.pPtr = NativeRecords.FreeObserverRecord(this.pPtr);

    private void FinalizeNative() => this.Destroy();

    public unsafe void reset(NativeThreadAccelerationListener* ptr)
    {
        // Stores the listener built from RaisePropertyChanged into the observer record.
        NativeModule.ResetThreadAccelerationObserver(this.pPtr, ptr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            this.Destroy();
        else
            this.FinalizeNative();
    }

    public void Dispose() {
    this.Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }
}

namespace ManagedUI.Interop
{
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public partial class NativeBackedThreadAccelerationViewModel : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        protected readonly ThreadAccelerationNativeHandle m_spNativeModel;
        private readonly ThreadAccelerationObserverHandle m_spModelObserverImpl;
        private bool m_IsDisposed;
        private Action<ICommand> m_CommandDestroyer;
        private readonly List<Delegate> m_PropertyDestroyers;

        /// <summary>
        /// Same construction order as StockClearanceViewModelBase: model handle, destroyer list,
        /// observer handle, then the listener.
        /// </summary>
        public unsafe NativeBackedThreadAccelerationViewModel(global::IToolpathLatheThreadAccelerationClearance* model)
        {
            this.m_spNativeModel = new ThreadAccelerationNativeHandle(model);
            this.m_PropertyDestroyers = new List<Delegate>();
            this.m_spModelObserverImpl = new ThreadAccelerationObserverHandle(model);
            this.m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeThreadAccelerationListener>(this.RaisePropertyChanged, string.Empty));
        }

        public virtual bool HasErrors { get; }

        public System.Collections.IEnumerable GetErrors(string propertyName) => null;

        private void Cleanup()
        {
            Action<ICommand> commandDestroyer = this.m_CommandDestroyer;
            if (commandDestroyer != null)
            {
                commandDestroyer(null);
                this.m_CommandDestroyer = (Action<ICommand>) null;
            }
            List<Delegate>.Enumerator enumerator = this.m_PropertyDestroyers.GetEnumerator();
            if (enumerator.MoveNext())
            {
                do
                {
                    enumerator.Current.DynamicInvoke(new object[1]
                    {
                        null
                    });
                }
                while (enumerator.MoveNext());
            }
            this.m_spNativeModel.reset();
            if (this.m_IsDisposed)
                return;
            this.m_IsDisposed = true;
        }

        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public virtual event PropertyChangedEventHandler PropertyChanged;

        [SpecialName]
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler == null)
                return;
            handler(sender, args);
        }

        public virtual void RaisePropertyChanged(string propertyName) => this.raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        [SpecialName]
        protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs args)
        {
            EventHandler<DataErrorsChangedEventArgs> handler = this.ErrorsChanged;
            if (handler == null)
                return;
            handler(sender, args);
        }

        public void RaiseErrorsChanged(string propertyName) => this.raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));

        public unsafe global::IToolpathLatheThreadAccelerationClearance* RawNativeModel
        {
            get
            {
                global::IToolpathLatheThreadAccelerationClearance* nativeModel = this.m_spNativeModel.GetNativeModel();
                GC.KeepAlive(this);
                return nativeModel;
            }
        }

        protected void RegisterClearanceMethodDestroyer(Action<BriraTro.Interop.ToolpathLatheThreadAccelerationClearanceViewModel.EditableClearanceMethodViewModel> setter)
        {
            // The three typed registrations share one list, so Cleanup nulls clearance-method,
            // double and clearance-unit properties in the order they registered.
            this.m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        protected void RegisterDoubleDestroyer(Action<EditableDoubleViewModel> setter)
        {
            this.m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        protected void RegisterClearanceUnitDestroyer(Action<BriraTro.Interop.ToolpathLatheThreadAccelerationClearanceViewModel.EditableClearanceUnitViewModel> setter)
        {
            this.m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        protected void RegisterCommandDestroyer(Action<ICommand> setter)
        {
            // Delegate.Combine starts from null on the first call and appends afterwards; Cleanup
            // invokes the whole chain with one null argument.
            this.m_CommandDestroyer = (Action<ICommand>) Delegate.Combine(this.m_CommandDestroyer, setter);
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Same teardown order as StockClearanceViewModelBase, with the model handle disposed
            // last in the innermost finally.
            if (disposing)
            {
                try
                {
                    this.Cleanup();
                }
                finally
                {
                    try
                    {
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
            GC.KeepAlive(this);
        }
    }
}

public sealed partial class EditableClearanceMethodHandle : IDisposable
{
    private unsafe NativeLayouts.RawRecord58* pPtr;

    /// <summary>
    /// Wraps the editable clearance-method sub-model in its own record, following the same pattern
    /// as the other model handles.
    /// </summary>
    public unsafe EditableClearanceMethodHandle(IToolpathLatheThreadAccelerationClearance.IEditableClearanceMethod* model)
    {
        this.pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord58>(model);
    }

    private unsafe void Destroy() => this.pPtr = NativeRecords.FreeModelRecord(this.pPtr);

    private void FinalizeNative() => this.Destroy();

    public unsafe IToolpathLatheThreadAccelerationClearance.IEditableClearanceMethod* GetNativeModel()
    {
        IToolpathLatheThreadAccelerationClearance.IEditableClearanceMethod* nativeModel = *(IToolpathLatheThreadAccelerationClearance.IEditableClearanceMethod**)this.pPtr;
        GC.KeepAlive(this);
        return nativeModel;
    }

    [SpecialName]
    public unsafe IToolpathLatheThreadAccelerationClearance.IEditableClearanceMethod* op_MemberSelection()
    {
        IToolpathLatheThreadAccelerationClearance.IEditableClearanceMethod* nativeModel = *(IToolpathLatheThreadAccelerationClearance.IEditableClearanceMethod**)this.pPtr;
        GC.KeepAlive(this);
        return nativeModel;
    }

    public unsafe void reset() {
    // Resets the clearance-method model through its record; GC.KeepAlive holds the handle until
    // the native call returns.
    NativeModule.ResetClearanceMethodModel(this.pPtr);
    GC.KeepAlive(this);
  }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            this.Destroy();
        else
            this.FinalizeNative();
    }

    public void Dispose() {
    this.Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }
}
