/*
 * Gives each page and editor kind a base over its own host model type, and fixes which property
 * name the observer raises: pages pass an empty name, the int editors pass "Value". The Register
 * methods take a setter typed to the child it clears and forward it to RegisterPropertyDestroyer,
 * which stores it for a null call when the view model is disposed.
 */
using System;
using BriraTro.Interop;
using MCCoreBase.Interop.Planes;

namespace ManagedUI.Interop
{
    // Bases of pages and editors, each over its host model and with the typed Register methods its
    // subclass calls.

    public abstract unsafe class ThreadConditionsViewModelBase : NativeBackedViewModelBase<IToolpathLatheThreadCustomConditions>
    {
        protected ThreadConditionsViewModelBase(IToolpathLatheThreadCustomConditions* model) : base(model, string.Empty) { }

        protected void RegisterPassMethodDestroyer(Action<ToolpathLatheThreadCustomConditionsViewModel.EditablePassMethodViewModel> setter) => RegisterPropertyDestroyer(setter);

        protected void RegisterBoolDestroyer(Action<EditableBoolViewModel> setter) => RegisterPropertyDestroyer(setter);

        protected void RegisterIntDestroyer(Action<EditableIntViewModel> setter) => RegisterPropertyDestroyer(setter);
    }

    public abstract unsafe class ToolpathViewModelBase : NativeBackedViewModelBase<IToolpathLatheThreadOrientation>
    {
        protected ToolpathViewModelBase(IToolpathLatheThreadOrientation* model) : base(model, string.Empty) { }
    }

    public abstract unsafe class ObservableValueViewModelBase : NativeBackedViewModelBase<IEditableInt>
    {
        /// <summary>
        /// Raises "Value" rather than an empty name, since this base wraps a single int editable.
        /// </summary>
        protected ObservableValueViewModelBase(IEditableInt* model) : base(model, "Value") { }
    }

    public abstract unsafe class NativeViewModelBase : NativeBackedViewModelBase<IToolpathLatheReferencePoint>
    {
        protected NativeViewModelBase(IToolpathLatheReferencePoint* model) : base(model, string.Empty) { }

        /// <summary>
        /// The base prefix is needed. This overload taking Action&lt;EditableDoubleViewModel&gt; is
        /// applicable to its own argument, and C# then drops the base candidate, so an unqualified
        /// call would pick itself and recurse without end.
        /// </summary>
        protected void RegisterPropertyDestroyer(Action<EditableDoubleViewModel> setter) => base.RegisterPropertyDestroyer(setter);
    }

    public abstract unsafe class SpindleOriginViewModelBase : NativeBackedViewModelBase<IToolpathLatheSpindleOrigin>
    {
        protected SpindleOriginViewModelBase(IToolpathLatheSpindleOrigin* model) : base(model, string.Empty) { }

        protected void RegisterDoubleDestroyer(Action<EditableDoubleViewModel> setter) => RegisterPropertyDestroyer(setter);

        protected void RegisterStringDestroyer(Action<EditableStringViewModel> setter) => RegisterPropertyDestroyer(setter);

        protected void RegisterBoolDestroyer(Action<EditableBoolViewModel> setter) => RegisterPropertyDestroyer(setter);

        protected void RegisterWorkOffsetMethodDestroyer(Action<ToolpathLatheSpindleOriginViewModel.EditableWorkOffsetMethodViewModel> setter) => RegisterPropertyDestroyer(setter);

        protected void RegisterIntDestroyer(Action<EditableIntViewModel> setter) => RegisterPropertyDestroyer(setter);

        protected void RegisterPlaneReferencesDestroyer(Action<PlaneReferenceViewModelCollection> setter) => RegisterPropertyDestroyer(setter);
    }

    /// <summary>The feed-rate-unit editor of the feeds and speeds page; the unit is kept as int.</summary>
    public abstract unsafe class EditableFeedRateUnitViewModelBase : NativeBackedViewModelBase<IEditableInt>
    {
        /// <summary>
        /// "Value" is the name raised when the host changes this editable, matching the Value
        /// property below.
        /// </summary>
        protected EditableFeedRateUnitViewModelBase(IEditableInt* model) : base(model, "Value") { }

        public ToolpathLatheFeedsAndSpeedsViewModel.FeedRateUnit Value
        {
            // The int is cast without checking that it names a FeedRateUnit member, so an
            // undefined number passes through unchanged; a set writes the member's integer back.
            get { return (ToolpathLatheFeedsAndSpeedsViewModel.FeedRateUnit)RawNativeModel->Value; }
            set { RawNativeModel->Value = (int)value; }
        }
    }
}
