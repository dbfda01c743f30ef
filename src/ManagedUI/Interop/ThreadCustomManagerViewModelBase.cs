/*
 * Wraps a native thread-custom manager pointer in a managed view model that forwards native change
 * notifications as PropertyChanged events and frees its child editors and commands when disposed.
 * The constructor hands the same pointer to two handles: one gives access to the model, and the
 * other holds an observer built around RaisePropertyChanged. Property and command setters are
 * recorded through the Register methods as values are assigned. Dispose(true) then runs
 * DestroyPayload, which calls every recorded setter with null and resets the model handle, before
 * it disposes the observer handle and finally the model handle. RawNativeModel reads the pointer
 * from the model handle on each call, so it reflects that reset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.ComponentModel;

namespace ManagedUI.Interop
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class ThreadCustomManagerViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        #region Events
        /// <summary>
        /// Holds the combined PropertyChanged handlers and is null when nobody is subscribed;
        /// raise_PropertyChanged reads it without taking the lock the accessors use.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler m_eventHandlerPropertyChanged;

        /// <summary>
        /// Add and remove are synchronized, so concurrent subscribers do not lose each other's
        /// handlers.
        /// </summary>
        public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized on an instance accessor locks on this object, so add and remove exclude
            // each other and any other Synchronized instance member of this object.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                // Combine with a null field returns the new handler itself, and a null value
                // leaves the field unchanged; subscribing the same handler twice makes it run
                // twice per notification.
                m_eventHandlerPropertyChanged = (System.ComponentModel.PropertyChangedEventHandler) System.Delegate.Combine(m_eventHandlerPropertyChanged, value);
                // Keeps this object reachable until the field write is finished.
                global::System.GC.KeepAlive(this);
            }

            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                // Remove drops only the last matching occurrence, leaves the field unchanged for a
                // handler that was never added, and yields null once the last handler is gone.
                m_eventHandlerPropertyChanged = (System.ComponentModel.PropertyChangedEventHandler) System.Delegate.Remove(m_eventHandlerPropertyChanged, value);
                global::System.GC.KeepAlive(this);
            }
        }
        
        /// <summary>
        /// SpecialName only flags the method in metadata, and the method can still be called and
        /// overridden. Because RaisePropertyChanged routes through here, an override sees every
        /// notification, including those from the native observer.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Copies the delegate first so a handler removed on another thread between check and
            // call cannot cause a null call.
            System.ComponentModel.PropertyChangedEventHandler evt = m_eventHandlerPropertyChanged;
            if (!(evt == null))
            {
                // Handlers run synchronously on the raising thread in subscription order; if one
                // throws, the later ones are skipped and the exception reaches the caller of
                // RaisePropertyChanged.
                evt(sender, e);
            }
        }
        
        /// <summary>
        /// This method is the callback given to the observer in the constructor, so overriding it
        /// also changes what happens on native-side notifications.
        /// </summary>
        public virtual void RaisePropertyChanged(string propertyName)
        {
            // Sender is always this object, and the name passes through unchanged; by the
            // INotifyPropertyChanged convention, a null or empty name means all properties
            // changed.
            this.raise_PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        
        /// <summary>
        /// Backing list for ErrorsChanged, guarded by the same Synchronized locking and
        /// null-when-empty rules as the PropertyChanged field.
        /// </summary>
        private System.EventHandler<DataErrorsChangedEventArgs> m_DataErrorsChangedEventHandler;

        /// <summary>
        /// Same accessor pattern as PropertyChanged: Combine and Remove under a lock on this
        /// object.
        /// </summary>
        public virtual event System.EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                m_DataErrorsChangedEventHandler = (EventHandler<DataErrorsChangedEventArgs>) Delegate.Combine(m_DataErrorsChangedEventHandler, value);
                global::System.GC.KeepAlive(this);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                m_DataErrorsChangedEventHandler = (EventHandler<DataErrorsChangedEventArgs>) Delegate.Remove(m_DataErrorsChangedEventHandler, value);
                global::System.GC.KeepAlive(this);
            }
        }

        
        /// <summary>
        /// An override here intercepts every call made through RaiseErrorsChanged.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_ErrorsChanged(object sender, global::System.ComponentModel.DataErrorsChangedEventArgs e)
        {
            // Copied before the null check for the same reason as PropertyChanged.
            var evt = m_DataErrorsChangedEventHandler;
            if (!(evt == null))
            {
                evt(sender, e);
            }
        }

        /// <summary>
        /// Unlike RaisePropertyChanged this is not virtual, so derived classes change error
        /// notification by overriding raise_ErrorsChanged.
        /// </summary>
        public void RaiseErrorsChanged(string propertyName)
        {
            this.raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }
        #endregion Events

        /// <summary>
        /// Returns a raw pointer into native memory; it is valid only while this object and its
        /// handle are alive.
        /// </summary>
        public unsafe global::IToolpathLatheThreadCustomManager* RawNativeModel
        {
            // Asks the handle on every read instead of caching the pointer, so a reset performed
            // during teardown is visible to later reads.
            get
            {
                var retVal = this.m_spNativeModel.GetNativeModel();
                // Placed after the native call so this object, and the handle it owns, cannot be
                // finalized while GetNativeModel is running.
                global::System.GC.KeepAlive(this);
                return retVal;
            }
        }

        #region Construction and destruction
        #pragma warning disable 219
        /// <summary>
        /// Becomes true at the end of the first DestroyPayload and is never set back. Dispose
        /// itself does not consult it.
        /// </summary>
        private bool m_IsDisposed = false;
        /// <summary>
        /// Tear-down order: commands are nulled first, then property editors, then the native model
        /// is reset, so no editor outlives the native data it wraps.
        /// </summary>
        private void DestroyPayload()
        {
            // Null when no command was ever registered or when an earlier teardown already ran.
            if (this.m_CommandDestroyer != null)
            {
                // Calling the combined delegate with null runs every registered command setter,
                // and each one disposes the command it held.
                this.m_CommandDestroyer(null);
                // Cleared so a second teardown does not call the setters again.
                this.m_CommandDestroyer = null;
            }

            // Runs in registration order. The list is not cleared here, so a later teardown calls
            // every setter with null again. DynamicInvoke wraps a setter's exception in
            // TargetInvocationException, which stops the loop and skips the reset below; the
            // finally blocks in Dispose still dispose both handles.
            foreach (System.Delegate destroyer in this.m_PropertyDestroyers)
            {
                // DynamicInvoke is needed because the list holds setters of many different
                // Action<T> types; each one gets null, which disposes its current editor.
                destroyer.DynamicInvoke(new object[] { null });
            }
        	// Runs only after every editor is released, because editors may still refer to the
        	// native model.
        	this.m_spNativeModel.reset();
            
            // This check only records completion; nothing else in this method depends on the flag.
            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
            }
        }
        #pragma warning restore 219
        #endregion Construction and destruction
            
        #region Payload
        
        
        
        /// <summary>
        /// Readonly, so the field always refers to the handle made in the constructor; reset clears
        /// what the handle wraps, not the field. Protected so derived code can reach the native
        /// model through it.
        /// </summary>
        protected readonly global::NativeCustomManagerHandle m_spNativeModel;
        /// <summary>
        /// Wraps the same native pointer as the model handle and owns the observer that calls
        /// RaisePropertyChanged; Dispose releases it before the model handle.
        /// </summary>
        private readonly global::NativeCustomManagerObserverHandle m_spModelObserverImpl;
        /// <summary>
        /// One multicast delegate for all command setters, null until the first
        /// RegisterCommandDestroyer call.
        /// </summary>
        private System.Action<global::System.Windows.Input.ICommand> m_CommandDestroyer;

        /// <summary>
        /// Holds one entry per non-null property assignment, and it is never cleared, so destroyers
        /// pile up on repeated sets.
        /// </summary>
        private readonly System.Collections.Generic.List<System.Delegate> m_PropertyDestroyers = new System.Collections.Generic.List<System.Delegate>();

        /// <summary>
        /// The pointer is not checked here; it is passed straight to both handles, so they refer to
        /// the same native object.
        /// </summary>
        public unsafe ThreadCustomManagerViewModelBase(global::IToolpathLatheThreadCustomManager* model)
        {
            // Created first so the model handle exists before any observer can deliver a
            // notification.
            this.m_spNativeModel = new global::NativeCustomManagerHandle(model);
            this.m_spModelObserverImpl = new global::NativeCustomManagerObserverHandle(model);
            // The observer is built from RaisePropertyChanged and an empty string and installed
            // into the observer handle; from then on, native notifications can reach
            // PropertyChanged subscribers.
            this.m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeModelObserverCallback>(this.RaisePropertyChanged, string.Empty));
        }

        /// <summary>
        /// A get-only auto property that no code here assigns, so it returns false.
        /// </summary>
        public virtual bool HasErrors { get; }

        /// <summary>
        /// Returns null for every name, including null or empty, so binding engines that query it
        /// receive no error entries.
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName) => null;

        #region Command value setter method
        
        
        /// <summary>
        /// Registers a command setter that is called with null when this view model is disposed.
        /// </summary>
        /// <param name="setter">The command setter.</param>
        protected void RegisterCommandDestroyer(Action<ICommand> setter)
        {
            // Commands share a single multicast delegate, so one call with null clears all of
            // them.
            m_CommandDestroyer = (Action<ICommand>) Delegate.Combine(m_CommandDestroyer, setter);
            // Keeps this object reachable until the delegate field has been written.
            global::System.GC.KeepAlive(this);
        }
        #endregion Command value setter methods

        #region Property value setter methods
        
        
        /// <summary>
        /// Registers a property setter that is called with null when this view model is disposed.
        /// </summary>
        /// <param name="setter">The property setter.</param>
        protected void RegisterEditableBoolDestroyer(Action<EditableBoolViewModel> setter)
        {
            // Each register method only appends; the Action type ties the setter to the property
            // type, while teardown treats them all alike.
            m_PropertyDestroyers.Add(setter);
            // Example: a property assigned a non-null editor three times registers its setter
            // three times, so DestroyPayload passes null to that setter three times.
            global::System.GC.KeepAlive(this);
        }
        
        
        
        /// <summary>
        /// This and the following Register methods differ only in the Action parameter type, which
        /// makes the compiler check each setter against its property's type; at teardown all of
        /// them are called with null through DynamicInvoke.
        /// </summary>
        protected void RegisterHomePositionDestroyer(Action<global::BriraTro.Interop.ToolpathLatheHomePositionViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterReferencePointDestroyer(Action<global::BriraTro.Interop.ToolpathLatheReferencePointViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterOutputDestroyer(Action<global::BriraTro.Interop.ToolpathLatheOutputViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterCommentDestroyer(Action<global::BriraTro.Interop.ToolpathLatheCommentViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterAxisCombinationDestroyer(Action<global::MCCoreBase.Interop.Toolpath.ToolpathAxisCombinationViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterSpindleOriginDestroyer(Action<global::BriraTro.Interop.ToolpathLatheSpindleOriginViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterToolAngleDestroyer(Action<global::BriraTro.Interop.ToolpathLatheToolAngleViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterToolOrientationDestroyer(Action<global::BriraTro.Interop.ToolpathLatheToolOrientationOnMachineViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterCuttingDirectionDestroyer(Action<global::BriraTro.Interop.ToolpathLatheCuttingDirectionViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterTurretIndexPositionDestroyer(Action<global::BriraTro.Interop.ToolpathLatheTurretIndexPositionViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterToolSelectionDestroyer(Action<global::BriraTro.Interop.ToolpathLatheToolViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterToolDataDestroyer(Action<global::BriraTro.Interop.ToolpathLatheToolDataViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterCoolantReferenceDestroyer(Action<global::MCCoreBase.Interop.Toolpath.CoolantReferenceViewModelCollection> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterCannedTextDestroyer(Action<global::BriraTro.Interop.ToolpathCannedTextViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterThreadShapeTypeDestroyer(Action<global::BriraTro.Interop.ToolpathLatheThreadShapeTypeViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterShapeParametricCategoryDestroyer(Action<ShapeCategoryCollection> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Wraps the native collection in a new ShapeCategoryCollection and passes it to the
        /// setter, whose property setter then owns it.
        /// </summary>
        protected unsafe void SetShapeParametricCategories(Action<ShapeCategoryCollection> setter, global::IToolpathLatheThreadCustomShapeParametricCategoryCollection* collection)
        {
            // The pointer cast reinterprets the address without conversion, and each call builds a
            // fresh wrapper; whatever the setter does with the previous value decides what happens
            // to it.
            setter(new ShapeCategoryCollection((global::NativeShapeCategoryCollection*)collection));
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterThreadOrientationDestroyer(Action<global::BriraTro.Interop.ToolpathLatheThreadOrientationViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Same append-only registration as the other Register methods.
        /// </summary>
        protected void RegisterThreadCustomShapeParametricDestroyer(Action<global::BriraTro.Interop.ToolpathLatheThreadCustomShapeParametricViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterThreadCustomShapeChainDestroyer(Action<global::BriraTro.Interop.ToolpathLatheThreadCustomShapeChainViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterThreadCustomRoughMotionDestroyer(Action<global::BriraTro.Interop.ToolpathLatheThreadCustomRoughMotionControlViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        protected void RegisterThreadCustomFinishMotionDestroyer(Action<global::BriraTro.Interop.ToolpathLatheThreadCustomFinishMotionControlViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterThreadAccelerationClearanceDestroyer(Action<global::BriraTro.Interop.ToolpathLatheThreadAccelerationClearanceViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterThreadOvercutDestroyer(Action<global::BriraTro.Interop.ToolpathLatheThreadOvercutViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterThreadAllowanceDestroyer(Action<global::BriraTro.Interop.ToolpathLatheThreadAllowanceViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterThreadParametersDestroyer(Action<global::BriraTro.Interop.ToolpathLatheThreadParametersViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterThreadMultiStartDestroyer(Action<global::BriraTro.Interop.ToolpathLatheThreadMultiStartViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterThreadRetractMotionDestroyer(Action<global::BriraTro.Interop.ToolpathLatheThreadRetractMotionViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterThreadCustomToolCheckPositionDestroyer(Action<global::BriraTro.Interop.ToolpathLatheThreadCustomToolCheckPositionViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterThreadCustomConditionsDestroyer(Action<global::BriraTro.Interop.ToolpathLatheThreadCustomConditionsViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterStockClearanceDestroyer(Action<global::BriraTro.Interop.ToolpathLatheStockClearanceViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterStockUpdateDestroyer(Action<global::BriraTro.Interop.ToolpathLatheStockUpdateViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterMiscellaneousValuesOptionsDestroyer(Action<global::BriraTro.Interop.MiscellaneousValuesOptionsViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterMiscellaneousIntegerCollectionDestroyer(Action<global::MCCoreBase.Interop.Toolpath.MiscellaneousIntegerViewModelCollection> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterMiscellaneousRealCollectionDestroyer(Action<global::MCCoreBase.Interop.Toolpath.MiscellaneousRealViewModelCollection> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        
        
        protected void RegisterToolDisplayDestroyer(Action<global::BriraTro.Interop.ToolpathLatheToolDisplayViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }
        
        #endregion Property value setter methods
        #endregion Payload
        
        #region Construction and destruction
        /// <summary>
        /// The method catches nothing, so an exception from teardown propagates to the caller once
        /// the finally blocks have run.
        /// </summary>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // A finalizer call does nothing here; native handles clean themselves up through their
            // own finalize paths.
            if (disposing)
            {
                // If DestroyPayload throws partway, the remaining setters and the model reset are
                // skipped, but the handle disposals below still run.
                try
                {
                    // Payload goes first so property setters and editors can still reach live
                    // native objects while they are released.
                    this.DestroyPayload();
                }
                finally
                {
                    // The nested finally blocks make sure the observer and the native model are
                    // both disposed even if an earlier step throws.
                    try
                    {
                        // Disposed before the model handle, so no native notification can call
                        // into RaisePropertyChanged while the model handle is being torn down.
                        this.m_spModelObserverImpl.Dispose();
                    }
                    finally
                    {
                        // Disposed last so the observer is detached before the model it observes
                        // is destroyed.
                        this.m_spNativeModel.Dispose();
                    }
                }
            }
        }

        #pragma warning disable 0465
        public void Dispose()
        {
            // Each call repeats the teardown: DestroyPayload runs again and both handles are
            // disposed again.
            this.Dispose(true);
            // All cleanup runs on the disposing path, so the finalizer is suppressed.
            global::System.GC.SuppressFinalize(this);
            // Keeps this object reachable through the whole disposal, so a finalizer cannot run
            // while it is in progress.
            global::System.GC.KeepAlive(this);
        }
        #pragma warning restore 0465
        #endregion Construction and destruction
    }
}
