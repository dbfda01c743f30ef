/*
 * Exposes one native B-axis advanced motion control object to data binding. The constructor wraps
 * five numeric settings in EditableDoubleViewModel children, wraps the insert-depth choice in the
 * nested EditableMaxInsertDepthTypeViewModel, and wraps two native actions in commands. Every
 * property setter follows one sequence. It first registers a clearing setter with the base when
 * the new value is non-null. Then, only when the reference changes, it stores the value, raises
 * PropertyChanged with the property's name, and disposes the old value. Assigning null through a
 * setter therefore detaches and releases that child.
 */
namespace BriraTro.Interop.Toolpath.BAxis
{
    using ManagedUI.Interop;
    using System;
    using System.ComponentModel;
    using System.Runtime.ExceptionServices;
    using System.Windows.Input;

    /// <summary>
    /// The children are created once, in the constructor. The private setters are reached only from
    /// the constructor and from the lambdas handed to the base's registration methods.
    /// </summary>
    public class ToolpathLatheBAxisAdvancedMotionControlViewModel : ViewModelBase
    {
        /// <summary>
        /// Each model-&gt; member is passed to a child view model's constructor. The two command
        /// lambdas capture the raw model pointer, so each later execution calls the native method
        /// on this same object. Both lambdas ignore the command parameter.
        /// </summary>
        public unsafe ToolpathLatheBAxisAdvancedMotionControlViewModel(IToolpathLatheBAxisAdvancedMotionControl* model)
        {
            this.CutTolerance = new EditableDoubleViewModel(model->CutTolerance);
            this.MaxDistanceBetweenPoints = new EditableDoubleViewModel(model->MaxDistanceBetweenPoints);
            this.MaxAngleStep = new EditableDoubleViewModel(model->MaxAngleStep);
            this.HolderClearance = new EditableDoubleViewModel(model->HolderClearance);
            this.UserDefinedMaxInsertDepth = new EditableDoubleViewModel(model->UserDefinedMaxInsertDepth);
            // The nested wrapper turns the native int choice into the MaxInsertDepthType enum. It
            // also offers an AssignValue command that sets the choice from a member name.
            this.MaximumInsertDepthType = new EditableMaxInsertDepthTypeViewModel(model->MaximumInsertDepthType);
            this.ManualEditInsertDepthCommand = new ManagedUI.Shared.DelegateCommand(value => model->ManualEditInsertDepth());
            this.PreviewInsertDepthCommand = new ManagedUI.Shared.DelegateCommand(value => model->PreviewInsertDepth());
        }

        private bool m_IsDisposed;
        private EditableDoubleViewModel m_CutTolerance;
        private EditableDoubleViewModel m_MaxDistanceBetweenPoints;
        private EditableDoubleViewModel m_MaxAngleStep;
        private EditableDoubleViewModel m_HolderClearance;
        private EditableDoubleViewModel m_UserDefinedMaxInsertDepth;
        private ToolpathLatheBAxisAdvancedMotionControlViewModel.EditableMaxInsertDepthTypeViewModel m_MaximumInsertDepthType;
        private ICommand m_ManualEditInsertDepthCommand;
        private ICommand m_PreviewInsertDepthCommand;

        // Methods
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // On the explicit path, the flag is set inside try so that base.Dispose(true) still
            // runs from finally if that step throws. The finalizer path (disposing false) touches
            // no local state and only forwards false to the base.
            if (disposing)
            {
                try
                {
                    if (!this.m_IsDisposed)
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

        // Properties
        public EditableDoubleViewModel CutTolerance
        {
            get
            {
                return this.m_CutTolerance;
            }
            private set
            {
                // Registration happens before the reference check, so every non-null assignment
                // adds another destroyer, even when the same instance is assigned again. A null
                // assignment never registers, so calling this setter with null adds no entry.
                if (value != null)
                {
                    base.RegisterEditableDoubleDestroyer(new Action<EditableDoubleViewModel>(viewModel => this.CutTolerance = viewModel));
                }
                EditableDoubleViewModel previous = this.m_CutTolerance;
                // The comparison is by reference rather than Equals. Only a different instance
                // causes the notification and disposal, so reassigning the current object changes
                // nothing apart from the registration above.
                if (!object.ReferenceEquals(previous, value))
                {
                    this.m_CutTolerance = value;
                    // The notification is raised before the old value is disposed, so listeners
                    // learn of the new value first.
                    this.RaisePropertyChanged("CutTolerance");
                    if (previous != null)
                    {
                        // The setter owns the old child. Example: a destroyer called with null
                        // reads previous as the current CutTolerance instance, stores null, raises
                        // "CutTolerance", then disposes that previous instance exactly once.
                        previous.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// MaxDistanceBetweenPoints, MaxAngleStep, HolderClearance and UserDefinedMaxInsertDepth
        /// repeat the CutTolerance sequence. Each raises PropertyChanged with its own name string,
        /// and that string must equal the property name for bindings to refresh.
        /// </summary>
        public EditableDoubleViewModel MaxDistanceBetweenPoints
        {
            get
            {
                return this.m_MaxDistanceBetweenPoints;
            }
            private set
            {
                if (value != null)
                {
                    base.RegisterEditableDoubleDestroyer(new Action<EditableDoubleViewModel>(viewModel => this.MaxDistanceBetweenPoints = viewModel));
                }
                EditableDoubleViewModel previous = this.m_MaxDistanceBetweenPoints;
                if (!object.ReferenceEquals(previous, value))
                {
                    this.m_MaxDistanceBetweenPoints = value;
                    this.RaisePropertyChanged("MaxDistanceBetweenPoints");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
            }
        }

        public EditableDoubleViewModel MaxAngleStep
        {
            get
            {
                return this.m_MaxAngleStep;
            }
            private set
            {
                if (value != null)
                {
                    base.RegisterEditableDoubleDestroyer(new Action<EditableDoubleViewModel>(viewModel => this.MaxAngleStep = viewModel));
                }
                EditableDoubleViewModel previous = this.m_MaxAngleStep;
                if (!object.ReferenceEquals(previous, value))
                {
                    this.m_MaxAngleStep = value;
                    this.RaisePropertyChanged("MaxAngleStep");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
            }
        }

        public EditableDoubleViewModel HolderClearance
        {
            get
            {
                return this.m_HolderClearance;
            }
            private set
            {
                if (value != null)
                {
                    base.RegisterEditableDoubleDestroyer(new Action<EditableDoubleViewModel>(viewModel => this.HolderClearance = viewModel));
                }
                EditableDoubleViewModel previous = this.m_HolderClearance;
                if (!object.ReferenceEquals(previous, value))
                {
                    this.m_HolderClearance = value;
                    this.RaisePropertyChanged("HolderClearance");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
            }
        }

        public EditableDoubleViewModel UserDefinedMaxInsertDepth
        {
            get
            {
                return this.m_UserDefinedMaxInsertDepth;
            }
            private set
            {
                if (value != null)
                {
                    base.RegisterEditableDoubleDestroyer(new Action<EditableDoubleViewModel>(viewModel => this.UserDefinedMaxInsertDepth = viewModel));
                }
                EditableDoubleViewModel previous = this.m_UserDefinedMaxInsertDepth;
                if (!object.ReferenceEquals(previous, value))
                {
                    this.m_UserDefinedMaxInsertDepth = value;
                    this.RaisePropertyChanged("UserDefinedMaxInsertDepth");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
            }
        }

        public ToolpathLatheBAxisAdvancedMotionControlViewModel.EditableMaxInsertDepthTypeViewModel MaximumInsertDepthType
        {
            get
            {
                return this.m_MaximumInsertDepthType;
            }
            private set
            {
                if (value != null)
                {
                    // The destroyer goes through a registration method typed for the nested view
                    // model rather than EditableDoubleViewModel. The null, compare, notify and
                    // dispose behaviour is otherwise identical.
                    base.RegisterMaxInsertDepthTypeDestroyer(new Action<ToolpathLatheBAxisAdvancedMotionControlViewModel.EditableMaxInsertDepthTypeViewModel>(viewModel => this.MaximumInsertDepthType = viewModel));
                }
                ToolpathLatheBAxisAdvancedMotionControlViewModel.EditableMaxInsertDepthTypeViewModel previous = this.m_MaximumInsertDepthType;
                if (!object.ReferenceEquals(previous, value))
                {
                    this.m_MaximumInsertDepthType = value;
                    this.RaisePropertyChanged("MaximumInsertDepthType");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// DisplayName supplies the name that property-descriptor based UIs show instead of the
        /// property name.
        /// </summary>
        [DisplayName("ManualEditInsertDepth")]
        public ICommand ManualEditInsertDepthCommand
        {
            get
            {
                return this.m_ManualEditInsertDepthCommand;
            }
            private set
            {
                if (value != null)
                {
                    // Commands register through RegisterCommandDestroyer, separately from the
                    // child view model destroyers.
                    base.RegisterCommandDestroyer(new Action<ICommand>(command => this.ManualEditInsertDepthCommand = command));
                }
                ICommand previous = this.m_ManualEditInsertDepthCommand;
                if (!object.ReferenceEquals(previous, value))
                {
                    IDisposable disposable;
                    this.m_ManualEditInsertDepthCommand = value;
                    this.RaisePropertyChanged("ManualEditInsertDepthCommand");
                    // The "as IDisposable" cast yields null both for a null previous value and for
                    // commands that do not implement IDisposable, so one check covers both cases.
                    // Such commands are simply dropped.
                    if ((disposable = previous as IDisposable) != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// This follows the same pattern as ManualEditInsertDepthCommand, with its own display name
        /// and property name.
        /// </summary>
        [DisplayName("PreviewInsertDepth")]
        public ICommand PreviewInsertDepthCommand
        {
            get
            {
                return this.m_PreviewInsertDepthCommand;
            }
            private set
            {
                if (value != null)
                {
                    base.RegisterCommandDestroyer(new Action<ICommand>(command => this.PreviewInsertDepthCommand = command));
                }
                ICommand previous = this.m_PreviewInsertDepthCommand;
                if (!object.ReferenceEquals(previous, value))
                {
                    IDisposable disposable;
                    this.m_PreviewInsertDepthCommand = value;
                    this.RaisePropertyChanged("PreviewInsertDepthCommand");
                    if ((disposable = previous as IDisposable) != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        // Nested Types
        public class EditableMaxInsertDepthTypeViewModel : AssignableValueViewModel
        {
            /// <summary>
            /// Passing the native pointer to AssignableValueViewModel gives this wrapper its enum
            /// Value, the AssignValue command and the native-backed flags from
            /// EditableValueViewModel.
            /// </summary>
            public unsafe EditableMaxInsertDepthTypeViewModel(IToolpathLatheBAxisAdvancedMotionControl.IEditableMaxInsertDepthType* model) : base(model) { }

            private bool m_IsDisposed;

            // Methods
            [HandleProcessCorruptedStateExceptions]
            protected override void Dispose(bool disposing)
            {
                // This mirrors the outer Dispose: the flag is set on the explicit path, and the
                // base chain is always reached through finally. The chain ends in
                // AdvancedNativeViewModelBase, which releases the observer handle and the model
                // handle.
                if (disposing)
                {
                    try
                    {
                        if (!this.m_IsDisposed)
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

        /// <summary>
        /// Member order fixes the numbers: UseDepth is 0 and UseManual is 1.
        /// AssignableValueViewModel.Value casts to and from the native int using these numbers, so
        /// reordering the members changes what stored values mean.
        /// </summary>
        public enum MaxInsertDepthType
        {
            UseDepth,
            UseManual
        }
    }
}
