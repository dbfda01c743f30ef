/*
 * Manages native lathe thread records through small disposable handles and builds two more
 * bindable view model bases on top of them. Each handle holds one pointer to a record that
 * NativeRecords creates from a model pointer. Model handles read the model pointer back from the
 * record's first slot and offer reset to release the native object; observer handles use reset to
 * install an observer target. ToolpathLatheRetractMotionViewModelBase and
 * EditableRetractMethodViewModelBase each pair one model handle with one observer handle in the
 * same lifecycle as the finish motion base: create both, then on Dispose(true) run destroyers,
 * reset the model, and dispose the observer and then the model handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;

#region class NativeFinishMotionControlHandle
public sealed partial class NativeFinishMotionControlHandle : IDisposable
{
    // pimpl idiom -- class just holds a pointer
    private unsafe NativeLayouts.RawRecord64* pPtr;

    /// <summary>
    /// Allocates a record for the model through NativeRecords; every later member reads or releases
    /// through pPtr.
    /// </summary>
    public unsafe NativeFinishMotionControlHandle(IToolpathLatheThreadCustomFinishMotionControl* model)
    {
        pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord64>(model);
    }

    /// <summary>
    /// Replaces pPtr with whatever FreeModelRecord returns, so later reads use that value instead
    /// of the freed address.
    /// </summary>
    private unsafe void ReleaseNative() => pPtr = NativeRecords.FreeModelRecord(pPtr);

    /// <summary>
    /// The finalization path forwards to the same release as explicit disposal.
    /// </summary>
    private void FinalizeNative() => ReleaseNative();

    public unsafe IToolpathLatheThreadCustomFinishMotionControl* GetMotionControl()
    {
        // Reinterprets the record as a pointer to a pointer and reads its first pointer-sized slot
        // as the model pointer.
        IToolpathLatheThreadCustomFinishMotionControl* ptr = *(IToolpathLatheThreadCustomFinishMotionControl**)pPtr;
        GC.KeepAlive(this);
        return ptr;
    }

    // member selection on ManagedPointer<T>
    [SpecialName]
    public unsafe IToolpathLatheThreadCustomFinishMotionControl* op_MemberSelection()
    {
        // Performs the same read as GetMotionControl, exposed under the special operator name.
        IToolpathLatheThreadCustomFinishMotionControl* ptr = *(IToolpathLatheThreadCustomFinishMotionControl**)pPtr;
        GC.KeepAlive(this);
        return ptr;
    }

    public unsafe void reset()
    {
        // Releases the native motion control through NativeMethods but does not free the record or
        // change pPtr; only Dispose frees the record.
        NativeMethods.ReleaseFinishMotionControl(pPtr);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Both branches end in ReleaseNative, so the flag does not change what is freed.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            ReleaseNative();
        else
            FinalizeNative();
    }

    /// <summary>
    /// Frees the record, then suppresses finalization; KeepAlive keeps the handle reachable until
    /// both steps are done.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}
#endregion

#region class NativeFinishMotionControlObserverHandle
public sealed partial class NativeFinishMotionControlObserverHandle : IDisposable
{
    // pimpl idiom -- class just holds a pointer
    private unsafe NativeLayouts.NativeRecord12* pPtr;

    /// <summary>
    /// Takes an untyped pointer; the view model bases pass the same model pointer they give their
    /// model handle.
    /// </summary>
    public unsafe NativeFinishMotionControlObserverHandle(void* model)
    {
        pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord12>(model);
    }

    /// <summary>
    /// Like the model handle, it stores FreeObserverRecord's result back into pPtr.
    /// </summary>
    private unsafe void ReleaseNative() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

    private void FinalizeNative() => ReleaseNative();

    /// <summary>
    /// Installs the observer target that the view model base created through
    /// NativeRecords.CreateObserver.
    /// </summary>
    public unsafe void reset(ManagedUI.Interop.NativeFinishMotionObserverTarget* ptr)
    {
        NativeMethods.ResetModelObserver(pPtr, ptr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Both branches free the observer record in the same way.
        if (disposing)
            ReleaseNative();
        else
            FinalizeNative();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}
#endregion

#region class NativeRetractMotionHandle
public sealed partial class NativeRetractMotionHandle : IDisposable
{
    // pimpl idiom -- class just holds a pointer
    private unsafe NativeLayouts.RawRecord88* pPtr;

    /// <summary>
    /// Has the same shape as NativeFinishMotionControlHandle, over a retract motion model and its
    /// own record layout.
    /// </summary>
    public unsafe NativeRetractMotionHandle(IToolpathLatheThreadRetractMotion* model)
    {
        pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord88>(model);
    }

    private unsafe void ReleaseNative() => pPtr = NativeRecords.FreeModelRecord(pPtr);

    private void FinalizeNative() => ReleaseNative();

    public unsafe IToolpathLatheThreadRetractMotion* GetRetractMotion()
    {
        // Reads the first pointer-sized slot of the record as the retract motion pointer.
        IToolpathLatheThreadRetractMotion* ptr = *(IToolpathLatheThreadRetractMotion**)pPtr;
        GC.KeepAlive(this);
        return ptr;
    }

    // member selection on ManagedPointer<T>
    [SpecialName]
    public unsafe IToolpathLatheThreadRetractMotion* op_MemberSelection()
    {
        IToolpathLatheThreadRetractMotion* ptr = *(IToolpathLatheThreadRetractMotion**)pPtr;
        GC.KeepAlive(this);
        return ptr;
    }

    public unsafe void reset()
    {
        // Releases the retract motion object but leaves the record and pPtr untouched.
        NativeMethods.ReleaseRetractMotion(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            ReleaseNative();
        else
            FinalizeNative();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}
#endregion

#region class NativeRetractObserverHandle
public sealed partial class NativeRetractObserverHandle : IDisposable
{
    // pimpl idiom -- class just holds a pointer
    private unsafe NativeLayouts.NativeRecord36* pPtr;

    /// <summary>
    /// Observer record for a retract motion model, paired with NativeRetractMotionHandle in
    /// ToolpathLatheRetractMotionViewModelBase.
    /// </summary>
    public unsafe NativeRetractObserverHandle(void* model)
    {
        pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord36>(model);
    }

    private unsafe void ReleaseNative() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

    private void FinalizeNative() => ReleaseNative();

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            ReleaseNative();
        else
            FinalizeNative();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Although declared after Dispose, it is called right after construction, from the view model
    /// base's constructor, to install the observer target.
    /// </summary>
    public unsafe void reset(ManagedUI.Interop.NativeRetractObserverTarget* ptr)
    {
        NativeMethods.ResetRetractObserver(pPtr, ptr);
        GC.KeepAlive(this);
    }
}
#endregion

namespace ManagedUI.Interop
{
    #region ViewModelBase
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class ToolpathLatheRetractMotionViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        private PropertyChangedEventHandler m_propertyChanged;

        private EventHandler<DataErrorsChangedEventArgs> m_errorsChanged;

        protected readonly NativeRetractMotionHandle m_spNativeModel;

        private readonly NativeRetractObserverHandle m_spModelObserverImpl;

        private bool m_IsDisposed;

        private Action<ICommand> m_CommandDestroyer;

        private readonly List<Delegate> m_PropertyDestroyers;

        /// <summary>
        /// Follows the same construction order as the finish motion base: model handle, destroyer
        /// list, observer handle on the same pointer, then the observer target built from
        /// RaisePropertyChanged.
        /// </summary>
        public unsafe ToolpathLatheRetractMotionViewModelBase(global::IToolpathLatheThreadRetractMotion* model)
        {
            m_spNativeModel = new NativeRetractMotionHandle(model);
            m_PropertyDestroyers = new List<Delegate>();
            m_spModelObserverImpl = new NativeRetractObserverHandle(model);
            m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeRetractObserverTarget>(RaisePropertyChanged, string.Empty));
        }

        /// <summary>
        /// Not set here, so it reads false unless overridden; GetErrors likewise returns null for
        /// every name.
        /// </summary>
        public virtual bool HasErrors { get; }

        public System.Collections.IEnumerable GetErrors(string propertyName) => null;

        /// <summary>
        /// Runs only from Dispose(true). Command destroyer first, then every registered setter with
        /// null, then reset releases the native retract motion after the children are cleared.
        /// </summary>
        private void Teardown()
        {
            Action<ICommand> commandDestroyer = m_CommandDestroyer;
            if (commandDestroyer != null)
            {
                commandDestroyer(null);
                m_CommandDestroyer = null;
            }

            // Setters registered through the three Register methods below are called in
            // registration order, each with a single null argument.
            foreach (Delegate propertyDestroyer in m_PropertyDestroyers)
            {
                propertyDestroyer.DynamicInvoke(new object[] { null });
            }
            m_spNativeModel.reset();

            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
            }
        }

        private void Init()
        {
        }

        // these are the key methods to allow derivations
        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            // Locks this instance so that concurrent subscriptions cannot lose a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(m_propertyChanged, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(m_propertyChanged, value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// The local copy keeps a concurrent unsubscribe from nulling the delegate between the
        /// check and the call.
        /// </summary>
        [SpecialName]
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler ev = m_propertyChanged;
            if (ev != null)
                ev(sender, e);
        }

        /// <summary>
        /// Also used as the source of the observer target, so it must stay callable for as long as
        /// the observer handle lives.
        /// </summary>
        public virtual void RaisePropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_errorsChanged = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine(m_errorsChanged, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_errorsChanged = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove(m_errorsChanged, value);
                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            EventHandler<DataErrorsChangedEventArgs> ev = m_errorsChanged;
            if (ev != null)
                ev(sender, e);
        }

        public void RaiseErrorsChanged(string propertyName)
        {
            raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

        // this allows escape to some of the internals of the wrap.
        public unsafe global::IToolpathLatheThreadRetractMotion* RawNativeModel
        {
            get
            {
                // Reads the model pointer out of the handle's record; KeepAlive keeps this view
                // model reachable until the read is done.
                global::IToolpathLatheThreadRetractMotion* ptr = m_spNativeModel.GetRetractMotion();
                GC.KeepAlive(this);
                return ptr;
            }
        }

        /// <summary>
        /// Typed overloads for the nested editable view models of
        /// ToolpathLatheThreadRetractMotionViewModel and for doubles. Each call appends one entry
        /// that Teardown will call with null; nothing removes entries.
        /// </summary>
        protected void RegisterRetractMethodSetter(Action<BriraTro.Interop.ToolpathLatheThreadRetractMotionViewModel.EditableRetractMethodViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        protected void RegisterDoubleSetter(Action<EditableDoubleViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        protected void RegisterFeedRateUnitSetter(Action<BriraTro.Interop.ToolpathLatheThreadRetractMotionViewModel.EditableFeedRateUnitViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Nested finally blocks dispose the observer handle and then the model handle even if an
        /// earlier step throws. Disposing false does nothing here.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Teardown();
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

        /// <summary>
        /// Full teardown followed by suppressing finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
    #endregion
}

#region class NativeEditableRetractMethodHandle
public sealed partial class NativeEditableRetractMethodHandle : IDisposable
{
    // pimpl idiom -- class just holds a pointer
    private unsafe NativeLayouts.RawRecord87* pPtr;

    /// <summary>
    /// Wraps an editable retract method model nested in the retract motion interface, using its own
    /// record layout.
    /// </summary>
    public unsafe NativeEditableRetractMethodHandle(IToolpathLatheThreadRetractMotion.IEditableRetractMethod* model)
    {
        pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord87>(model);
    }

    private unsafe void ReleaseNative() => pPtr = NativeRecords.FreeModelRecord(pPtr);

    private void FinalizeNative() => ReleaseNative();

    public unsafe IToolpathLatheThreadRetractMotion.IEditableRetractMethod* GetEditableRetractMethod()
    {
        // Reads the first pointer-sized slot of the record as the editable retract method pointer.
        IToolpathLatheThreadRetractMotion.IEditableRetractMethod* ptr = *(IToolpathLatheThreadRetractMotion.IEditableRetractMethod**)pPtr;
        GC.KeepAlive(this);
        return ptr;
    }

    // member selection on ManagedPointer<T>
    [SpecialName]
    public unsafe IToolpathLatheThreadRetractMotion.IEditableRetractMethod* op_MemberSelection()
    {
        IToolpathLatheThreadRetractMotion.IEditableRetractMethod* ptr = *(IToolpathLatheThreadRetractMotion.IEditableRetractMethod**)pPtr;
        GC.KeepAlive(this);
        return ptr;
    }

    public unsafe void reset()
    {
        // Releases the editable retract method object without freeing the record.
        NativeMethods.ReleaseEditableRetractMethod(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Either flag frees the record through the same call.
        if (disposing)
            ReleaseNative();
        else
            FinalizeNative();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}
#endregion

#region class NativeEditableRetractObserverHandle
public sealed partial class NativeEditableRetractObserverHandle : IDisposable
{
    // pimpl idiom -- class just holds a pointer
    private unsafe NativeLayouts.NativeRecord35* pPtr;

    /// <summary>
    /// Observer record for an editable retract method, paired with
    /// NativeEditableRetractMethodHandle in EditableRetractMethodViewModelBase.
    /// </summary>
    public unsafe NativeEditableRetractObserverHandle(void* model)
    {
        pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord35>(model);
    }

    private unsafe void ReleaseNative() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

    private void FinalizeNative() => ReleaseNative();

    public unsafe void reset(ManagedUI.Interop.NativeEditableRetractObserverTarget* ptr)
    {
        // Installs the observer target made by EditableRetractMethodViewModelBase's constructor.
        NativeMethods.ResetEditableRetractObserver(pPtr, ptr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            ReleaseNative();
        else
            FinalizeNative();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}
#endregion

namespace ManagedUI.Interop
{
    #region ViewModelBase
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class EditableRetractMethodViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        private PropertyChangedEventHandler m_propertyChanged;

        private EventHandler<DataErrorsChangedEventArgs> m_errorsChanged;

        protected readonly NativeEditableRetractMethodHandle m_spNativeModel;

        private readonly NativeEditableRetractObserverHandle m_spModelObserverImpl;

        private bool m_IsDisposed;

        private Action<ICommand> m_CommandDestroyer;

        private readonly List<Delegate> m_PropertyDestroyers;

        /// <summary>
        /// Uses the same construction order as the other bases, but passes "Value" to
        /// CreateObserver alongside RaisePropertyChanged where the others pass string.Empty.
        /// </summary>
        public unsafe EditableRetractMethodViewModelBase(global::IToolpathLatheThreadRetractMotion.IEditableRetractMethod* model)
        {
            m_spNativeModel = new NativeEditableRetractMethodHandle(model);
            m_PropertyDestroyers = new List<Delegate>();
            m_spModelObserverImpl = new NativeEditableRetractObserverHandle(model);
            m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeEditableRetractObserverTarget>(RaisePropertyChanged, "Value"));
        }

        /// <summary>
        /// Reports no errors for any property name.
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName) => null;

        private void Teardown()
        {
            // Every delegate combined through RegisterCommandDestroyer runs here, in registration
            // order, with a null argument. The field is then cleared, so a repeated Teardown calls
            // none of them again.
            Action<ICommand> commandDestroyer = m_CommandDestroyer;
            if (commandDestroyer != null)
            {
                commandDestroyer(null);
                m_CommandDestroyer = null;
            }

            foreach (Delegate propertyDestroyer in m_PropertyDestroyers)
            {
                propertyDestroyer.DynamicInvoke(new object[] { null });
            }
            // Released after the command destroyers and property destroyers have run.
            m_spNativeModel.reset();

            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
            }
        }

        private void Init()
        {
        }

        // these are the key methods to allow derivations
        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(m_propertyChanged, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(m_propertyChanged, value);
                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler ev = m_propertyChanged;
            if (ev != null)
                ev(sender, e);
        }

        /// <summary>
        /// The observer target is built from this method, so native notifications and direct calls
        /// reach subscribers through the same overridable path.
        /// </summary>
        public virtual void RaisePropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Has no setter and is not set in the constructor, so it reads false unless overridden.
        /// </summary>
        public virtual bool HasErrors { get; }

        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_errorsChanged = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine(m_errorsChanged, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_errorsChanged = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove(m_errorsChanged, value);
                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            EventHandler<DataErrorsChangedEventArgs> ev = m_errorsChanged;
            if (ev != null)
                ev(sender, e);
        }

        public void RaiseErrorsChanged(string propertyName)
        {
            raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

        // this allows escape to some of the internals of the wrap.
        public unsafe global::IToolpathLatheThreadRetractMotion.IEditableRetractMethod* RawNativeModel
        {
            get
            {
                // Reads the editable retract method pointer from the handle's record; KeepAlive
                // holds this view model until the read completes.
                global::IToolpathLatheThreadRetractMotion.IEditableRetractMethod* ptr = m_spNativeModel.GetEditableRetractMethod();
                GC.KeepAlive(this);
                return ptr;
            }
        }

        /// <summary>
        /// Combines rather than replaces: Delegate.Combine(null, A) yields A, and a second call
        /// with B yields a delegate that runs A and then B. Teardown therefore calls every
        /// registered command setter once with null.
        /// </summary>
        protected void RegisterCommandDestroyer(Action<ICommand> setter)
        {
            m_CommandDestroyer = (Action<ICommand>)Delegate.Combine(m_CommandDestroyer, setter);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// As in the other bases, Teardown runs first, then the observer handle and the model
        /// handle are disposed inside nested finally blocks; disposing false does nothing.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Teardown();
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

        /// <summary>
        /// Runs Dispose(true), then suppresses finalization; KeepAlive keeps this object reachable
        /// until both calls return.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
    #endregion
}
