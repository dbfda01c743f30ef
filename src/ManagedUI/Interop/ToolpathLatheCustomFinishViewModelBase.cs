/*
 * Wraps a native custom thread finish motion control in a bindable view model and tears it down in
 * a fixed order. The base class owns two native handles, one for the model and one for an observer
 * built from RaisePropertyChanged, and implements change notification with lock-protected event
 * accessors. ToolpathLatheFinishCutViewModel builds one child view model per native sub-object
 * through private setters, and each setter given a non-null value registers itself in the base's
 * destroyer list. On Dispose(true) the base calls each destroyer with null, which disposes the
 * children, then releases the native model and disposes the observer and model handles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace ManagedUI.Interop
{
    #region ViewModelBase
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class ToolpathLatheCustomFinishViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        /// <summary>
        /// Backing delegate for PropertyChanged; the custom add and remove accessors below replace
        /// it under a lock instead of using a field-like event.
        /// </summary>
        private PropertyChangedEventHandler m_propertyChanged;

        private EventHandler<DataErrorsChangedEventArgs> m_errorsChanged;

        /// <summary>
        /// Owns the native model record. Teardown calls reset on it, and Dispose(true) disposes it
        /// last, after the observer handle.
        /// </summary>
        protected readonly NativeFinishMotionControlHandle m_spNativeModel;

        /// <summary>
        /// Observer handle built on the same model pointer. Its target is installed once in the
        /// constructor, and it is disposed before m_spNativeModel.
        /// </summary>
        private readonly NativeFinishMotionControlObserverHandle m_spModelObserverImpl;

        private bool m_IsDisposed;

        /// <summary>
        /// Called once with a null argument during Teardown and then set to null, so a second
        /// Teardown skips it.
        /// </summary>
        private Action<ICommand> m_CommandDestroyer;

        /// <summary>
        /// Holds Action&lt;T&gt; setters with different T as plain Delegate so they can share one
        /// list; because the type is lost, Teardown calls them through DynamicInvoke with a single
        /// null argument.
        /// </summary>
        private readonly List<Delegate> m_PropertyDestroyers;

        /// <summary>
        /// Construction order is the model handle, then the destroyer list, then the observer
        /// handle on the same pointer, and finally the observer target that
        /// NativeRecords.CreateObserver builds from RaisePropertyChanged.
        /// </summary>
        public unsafe ToolpathLatheCustomFinishViewModelBase(global::IToolpathLatheThreadCustomFinishMotionControl* model)
        {
            m_spNativeModel = new NativeFinishMotionControlHandle(model);
            m_PropertyDestroyers = new List<Delegate>();
            m_spModelObserverImpl = new NativeFinishMotionControlObserverHandle(model);
            m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeFinishMotionObserverTarget>(RaisePropertyChanged, string.Empty));
        }

        /// <summary>
        /// Has no setter and is not set in the constructor, so it reads false unless a subclass
        /// overrides it. Together with GetErrors returning null, the base reports no validation
        /// errors.
        /// </summary>
        public virtual bool HasErrors { get; }

        public System.Collections.IEnumerable GetErrors(string propertyName) => null;

        /// <summary>
        /// Reached only from Dispose(true). It clears commands first, then the child view models,
        /// then the native model.
        /// </summary>
        private void Teardown()
        {
            Action<ICommand> commandDestroyer = m_CommandDestroyer;
            if (commandDestroyer != null)
            {
                commandDestroyer(null);
                m_CommandDestroyer = null;
            }

            // Each entry is one of the derived class's private setters. Calling it with null swaps
            // the field to null, raises PropertyChanged for that name and disposes the old child.
            // Example: after construction FinishCut holds five entries, so this loop fires five
            // PropertyChanged events and disposes five children.
            foreach (Delegate propertyDestroyer in m_PropertyDestroyers)
            {
                propertyDestroyer.DynamicInvoke(new object[] { null });
            }
            // Runs after the loop, so the child wrappers built from members of this model are
            // disposed before the model itself is released.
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
            // Synchronized locks this instance for the accessor, so concurrent add and remove
            // calls cannot overwrite each other's Combine or Remove result.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(m_propertyChanged, value);
                // Keeps this instance reachable until the field write has completed.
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
        /// Reads the delegate into a local once, so a handler removed on another thread between the
        /// null check and the call cannot turn the call into a null invocation. Subclasses may
        /// override this to change how the event is delivered.
        /// </summary>
        [SpecialName]
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler ev = m_propertyChanged;
            if (ev != null)
                ev(sender, e);
        }

        /// <summary>
        /// Also handed to the observer in the constructor. Each call builds fresh
        /// PropertyChangedEventArgs and routes them through the overridable raise_PropertyChanged.
        /// </summary>
        public virtual void RaisePropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            // Uses the same locked accessor pattern as PropertyChanged, for the
            // INotifyDataErrorInfo event.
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

        /// <summary>
        /// Raises ErrorsChanged for one property name through the overridable raise_ErrorsChanged.
        /// </summary>
        public void RaiseErrorsChanged(string propertyName)
        {
            raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

        // this allows escape to some of the internals of the wrap.
        public unsafe global::IToolpathLatheThreadCustomFinishMotionControl* RawNativeModel
        {
            // Reads the model pointer out of the handle's record. KeepAlive holds this object, and
            // with it the handle, reachable until the read is done.
            get
            {
                global::IToolpathLatheThreadCustomFinishMotionControl* ptr = m_spNativeModel.GetMotionControl();
                GC.KeepAlive(this);
                return ptr;
            }
        }

        /// <summary>
        /// The four Register methods differ only in the Action&lt;T&gt; they accept, so each setter
        /// lambda binds to the right delegate type, and all of them append to the same list.
        /// Entries are never removed or deduplicated; a setter registered twice finds its field
        /// already null on the second Teardown call and does nothing.
        /// </summary>
        protected void RegisterDoubleSetter(Action<EditableDoubleViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        protected void RegisterIntSetter(Action<EditableIntViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        protected void RegisterStockToLeaveSetter(Action<BriraTro.Interop.ToolpathLatheStockToLeaveViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        protected void RegisterFeedsAndSpeedsSetter(Action<BriraTro.Interop.ToolpathLatheFeedsAndSpeedsViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Nested finally blocks ensure the observer handle and then the model handle are disposed
        /// even if Teardown or the observer disposal throws. With disposing false this level does
        /// nothing.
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
        /// Runs the full teardown, then tells the GC that no finalization is needed for this
        /// object.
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

namespace BriraTro.Interop
{
    #region ViewModel
    /// <summary>
    /// Exposes the native model's feeds and speeds, step, depth-cut count, cut depth and stock to
    /// leave as child view models that it owns and disposes.
    /// </summary>
    public class ToolpathLatheFinishCutViewModel : ManagedUI.Interop.ToolpathLatheCustomFinishViewModelBase
    {
        /// <summary>
        /// Protected, so only subclasses can construct it. Each native member is wrapped and
        /// assigned through its private setter, after the base constructor has created the
        /// destroyer list, so this constructor registers five destroyers.
        /// </summary>
        protected unsafe ToolpathLatheFinishCutViewModel(IToolpathLatheThreadCustomFinishMotionControl* model) : base(model)
        {
            FeedsAndSpeeds = new ToolpathLatheFeedsAndSpeedsViewModel(model->FeedsAndSpeeds);
            Step = new ManagedUI.Interop.EditableDoubleViewModel(model->Step);
            NumberOfDepthCuts = new ManagedUI.Interop.EditableIntViewModel(model->NumberOfDepthCuts);
            CutDepth = new ManagedUI.Interop.EditableDoubleViewModel(model->CutDepth);
            StockToLeave = new ToolpathLatheStockToLeaveViewModel(model->StockToLeave);
        }

        /// <summary>
        /// Choices offered through CutDirections; this class never fills that list itself.
        /// </summary>
        public enum CutDirection
        {
            Positive = 0,
            Negative = 1,
            Alternating = 2,
            PositiveFirst = 3,
            NegativeFirst = 4
        }

        private bool m_IsDisposed;

        private ToolpathLatheFeedsAndSpeedsViewModel m_FeedsAndSpeeds;
        private ManagedUI.Interop.EditableDoubleViewModel m_Step;
        private ManagedUI.Interop.EditableIntViewModel m_NumberOfDepthCuts;
        private ManagedUI.Interop.EditableDoubleViewModel m_CutDepth;
        private ToolpathLatheStockToLeaveViewModel m_StockToLeave;

        /// <summary>
        /// Left null here, so CutDirections returns null unless a subclass assigns it.
        /// </summary>
        protected IEnumerable<CutDirection> m_CutDirections;

        private void Teardown()
        {
            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
            }
        }

        private void Init()
        {
        }

        /// <summary>
        /// All five properties share one setter pattern: register a destroyer when given a non-null
        /// value, swap only on a new reference, notify, then dispose the replaced child.
        /// </summary>
        public ToolpathLatheFeedsAndSpeedsViewModel FeedsAndSpeeds
        {
            get { return m_FeedsAndSpeeds; }
            private set
            {
                if (value != null)
                {
                    // The lambda re-enters this setter. Teardown later calls it with null, and
                    // that call is the path that disposes the current child.
                    RegisterFeedsAndSpeedsSetter(newValue => FeedsAndSpeeds = newValue);
                }
                var destroyer = m_FeedsAndSpeeds;
                // Assigning the same instance again skips notification and disposal. Null over
                // null also stops here, which makes repeated destroyer calls harmless.
                if (!object.ReferenceEquals(destroyer, value))
                {
                    m_FeedsAndSpeeds = value;
                    // Listeners are told about the change before the old child is disposed.
                    RaisePropertyChanged("FeedsAndSpeeds");
                    if (destroyer != null)
                    {
                        destroyer.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        public ManagedUI.Interop.EditableDoubleViewModel Step
        {
            get { return m_Step; }
            private set
            {
                if (value != null)
                {
                    // Example: the constructor sets Step from null to a new
                    // EditableDoubleViewModel, which adds one destroyer, raises "Step" and
                    // disposes nothing. At Teardown that destroyer sets Step to null, raises
                    // "Step" again and disposes the instance.
                    RegisterDoubleSetter(newValue => Step = newValue);
                }
                var destroyer = m_Step;
                if (!object.ReferenceEquals(destroyer, value))
                {
                    m_Step = value;
                    RaisePropertyChanged("Step");
                    if (destroyer != null)
                    {
                        destroyer.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        public ManagedUI.Interop.EditableIntViewModel NumberOfDepthCuts
        {
            get { return m_NumberOfDepthCuts; }
            private set
            {
                if (value != null)
                {
                    RegisterIntSetter(newValue => NumberOfDepthCuts = newValue);
                }
                var destroyer = m_NumberOfDepthCuts;
                if (!object.ReferenceEquals(destroyer, value))
                {
                    m_NumberOfDepthCuts = value;
                    RaisePropertyChanged("NumberOfDepthCuts");
                    if (destroyer != null)
                    {
                        destroyer.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        public ManagedUI.Interop.EditableDoubleViewModel CutDepth
        {
            get { return m_CutDepth; }
            private set
            {
                if (value != null)
                {
                    RegisterDoubleSetter(newValue => CutDepth = newValue);
                }
                var destroyer = m_CutDepth;
                if (!object.ReferenceEquals(destroyer, value))
                {
                    m_CutDepth = value;
                    RaisePropertyChanged("CutDepth");
                    if (destroyer != null)
                    {
                        destroyer.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        public ToolpathLatheStockToLeaveViewModel StockToLeave
        {
            get { return m_StockToLeave; }
            private set
            {
                if (value != null)
                {
                    RegisterStockToLeaveSetter(newValue => StockToLeave = newValue);
                }
                var destroyer = m_StockToLeave;
                if (!object.ReferenceEquals(destroyer, value))
                {
                    m_StockToLeave = value;
                    RaisePropertyChanged("StockToLeave");
                    if (destroyer != null)
                    {
                        destroyer.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Read-only view of m_CutDirections; it is null unless a subclass has assigned the field.
        /// </summary>
        public IEnumerable<CutDirection> CutDirections
        {
            get { return m_CutDirections; }
        }

        /// <summary>
        /// Marks this level disposed before the base releases the children and native handles. The
        /// finally block still reaches base.Dispose(true) if Teardown throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Teardown();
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
    #endregion
}
