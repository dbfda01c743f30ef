/*
 * Presents a native custom lathe thread operation manager to the UI as one bindable object. The
 * constructor wraps native sub-objects reachable from the manager pointer in child view models,
 * and builds commands that call back into the native model or into the category and preset
 * handlers at the end of the class. Each child and command sits behind a private setter that
 * registers a destroyer callback, raises a change notification and disposes the value it replaces.
 * Category editing shares state: EditCategory fills the name and editing index, and AddCategory
 * renames or appends, then resets that state.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

using ManagedUI.Interop;
using ManagedUI.Shared;
using MCCoreBase.Interop;
using MCCoreBase.Interop.Toolpath;

namespace BriraTro.Interop
{
    /// <summary>
    /// A view model for creating a Lathe Thread Custom operation.
    /// </summary>
    public class ToolpathLatheThreadCustomManagerViewModel : ToolpathLatheDialogViewModel
    {
        /// <summary>
        /// Builds every child in one pass from the native manager pointer. Children that wrap a
        /// native sub-object read it through the model parameter now, while the command lambdas
        /// capture this and read RawNativeModel only when they execute. Each assignment goes
        /// through its private setter, so each non-null child also gets its destroyer registered
        /// here. HomePosition, ToolOrientationOnMachine, CuttingDirection, TurretIndexPosition,
        /// ToolData, ShapeType, ChainShape and ThreadAllowance are built with no native pointer at
        /// all.
        /// </summary>
        public unsafe ToolpathLatheThreadCustomManagerViewModel(IToolpathLatheThreadCustomManager* model) : base(model)
        {
            // SaveDefaults and LoadDefaults ignore the command parameter and go straight to the
            // native manager. No can-execute predicate is supplied for either of them here.
            SaveDefaultsCommand = new DelegateCommand(value => RawNativeModel->SaveDefaults());
            LoadDefaultsCommand = new DelegateCommand(value => RawNativeModel->LoadDefaults());
            // The four category commands also ignore their parameter and run the private handlers
            // below. The handlers work from state the view sets through binding, namely
            // AddCategoryName and SelectedCategory.
            AddCategoryCommand = new DelegateCommand(value => OnAddCategoryCommand());
            CancelAddCategoryCommand = new DelegateCommand(value => OnCancelAddCategoryCommand());
            EditCategoryCommand = new DelegateCommand(value => OnEditCategoryCommand());
            DeleteCategoryCommand = new DelegateCommand(value => OnDeleteCategoryCommand());
            // LaunchAddPreset is the only command given a can-execute check here. It reports false
            // while the category collection is empty, and the CollectionChanged subscription after
            // the categories are created makes the view re-ask whenever categories are added or
            // removed.
            LaunchAddPresetCommand = new DelegateCommand(value => OnLaunchAddPresetCommand(), value => CanLaunchAddPresetCommand());
            AddPresetCommand = new DelegateCommand(value => OnAddPresetCommand());
            HomePosition = new ToolpathLatheHomePositionViewModel();
            // Approach and retract points use the same view model type over two different native
            // sub-objects. Each one registers its own destroyer through its own property.
            ApproachReferencePoint = new ToolpathLatheReferencePointViewModel(model->ApproachReferencePoint);
            RetractReferencePoint = new ToolpathLatheReferencePointViewModel(model->RetractReferencePoint);
            Output = new ToolpathLatheOutputViewModel(model->Output);
            OperationComment = new ToolpathLatheCommentViewModel(model->OperationComment);
            AxisCombination = new ToolpathLatheAxisCombinationViewModel(model->AxisCombination);
            SpindleOrigin = new ToolpathLatheSpindleOriginViewModel(model->SpindleOrigin);
            ToolAngle = new ToolpathLatheToolAngleViewModel(model->ToolAngle);
            // These children take no native pointer, so their state does not come from the manager
            // passed in here.
            ToolOrientationOnMachine = new ToolpathLatheToolOrientationOnMachineViewModel();
            CuttingDirection = new ToolpathLatheCuttingDirectionViewModel();
            TurretIndexPosition = new ToolpathLatheTurretIndexPositionViewModel();
            ToolSelection = new ToolpathLatheToolViewModel(model->ToolSelection);
            ToolData = new ToolpathLatheToolDataViewModel();
            // NewCoolant builds one reference entry per native coolant state; its comments show
            // the mapping.
            Coolant = NewCoolant(model->Coolant);
            CannedTextCoolant = new ToolpathCannedTextViewModel(model->CannedTextCoolant);
            ShapeType = new ToolpathLatheThreadShapeTypeViewModel();
            // The category collection is handed back through a callback that assigns
            // ShapeCategories, so the property setter stores it, registers its destroyer and
            // raises the change. The next line casts ShapeCategories to INotifyCollectionChanged
            // and subscribes to it, which throws if the property is still null at that point.
            // These two lines must therefore stay in this order. The handler uses a
            // null-conditional call, so it does nothing while LaunchAddPresetCommand is not a
            // DelegateCommand.
            SetShapeParametricCategories(categories => ShapeCategories = categories, model->ShapeCategories);
            ((System.Collections.Specialized.INotifyCollectionChanged)ShapeCategories).CollectionChanged += (sender, e) => (LaunchAddPresetCommand as DelegateCommand)?.RaiseCanExecuteChanged();
            ThreadOrientation = new ToolpathLatheThreadOrientationViewModel(model->ThreadOrientation);
            CrossCenterLineCut = new EditableBoolViewModel(model->CrossCenterLineCut);
            // ParametricShape is read later by LaunchAddPreset, for the preset name, and by
            // AddPreset, for its native model.
            ParametricShape = new ToolpathLatheThreadCustomShapeParametricViewModel(model->ParametricShape);
            ChainShape = new ToolpathLatheThreadCustomShapeChainViewModel();
            RoughMotionControl = new ToolpathLatheThreadCustomRoughMotionControlViewModel(model->RoughMotionControl);
            FinishMotionControl = new ToolpathLatheThreadCustomFinishMotionControlViewModel(model->FinishMotionControl);
            AccelerationClearance = new ToolpathLatheThreadAccelerationClearanceViewModel(model->AccelerationClearance);
            Overcut = new ToolpathLatheThreadOvercutViewModel(model->Overcut);
            ThreadAllowance = new ToolpathLatheThreadAllowanceViewModel();
            ThreadParameters = new ToolpathLatheThreadParametersViewModel(model->ThreadParameters);
            MultiStart = new ToolpathLatheThreadMultiStartViewModel(model->MultiStart);
            RetractMotion = new ToolpathLatheThreadRetractMotionViewModel(model->RetractMotion);
            ToolCheckPosition = new ToolpathLatheThreadCustomToolCheckPositionViewModel(model->ToolCheckPosition);
            Conditions = new ToolpathLatheThreadCustomConditionsViewModel(model->Conditions);
            ToolInspectionComment = new ToolpathLatheCommentViewModel(model->ToolInspectionComment);
            StockClearance = new ToolpathLatheStockClearanceViewModel(model->StockClearance);
            StockUpdate = new ToolpathLatheStockUpdateViewModel(model->StockUpdate);
            CannedText = new ToolpathCannedTextViewModel(model->CannedText);
            // The options object gets its two commands through an object initializer. Their
            // lambdas read RawNativeModel->MiscellaneousValues when they execute, not when they
            // are built.
            MiscellaneousValuesOptions = new MiscellaneousValuesOptionsViewModel
            {
                SetToPostValuesCommand = new DelegateCommand(value => RawNativeModel->MiscellaneousValues->SetToPostValues()),
                SetToOperationDefaultsCommand = new DelegateCommand(value => RawNativeModel->MiscellaneousValues->SetToOperationDefaults())
            };
            // Both miscellaneous collections come from the same native values object, one from its
            // integer list and one from its real list. Their sizes are taken from the counts it
            // reports now.
            MiscellaneousIntegers = NewMiscellaneousIntegers(model->MiscellaneousValues);
            MiscellaneousReals = NewMiscellaneousReals(model->MiscellaneousValues);
            ToolDisplay = new ToolpathLatheToolDisplayViewModel(model->ToolDisplay);
        }

        // Command related fields
        private ICommand m_SaveDefaultsCommand;
        private ICommand m_LoadDefaultsCommand;
        private ICommand m_AddCategoryCommand;
        private ICommand m_CancelAddCategoryCommand;
        private ICommand m_EditCategoryCommand;
        private ICommand m_DeleteCategoryCommand;
        private ICommand m_LaunchAddPresetCommand;
        private ICommand m_AddPresetCommand;

        // Nested object view models
        private ToolpathLatheHomePositionViewModel m_HomePosition = null;
        private ToolpathLatheReferencePointViewModel m_ApproachReferencePoint = null;
        private ToolpathLatheReferencePointViewModel m_RetractReferencePoint = null;
        private ToolpathLatheOutputViewModel m_Output = null;
        private ToolpathLatheCommentViewModel m_OperationComment = null;
        private ToolpathAxisCombinationViewModel m_AxisCombination = null;
        private ToolpathLatheSpindleOriginViewModel m_SpindleOrigin = null;
        private ToolpathLatheToolAngleViewModel m_ToolAngle = null;
        private ToolpathLatheToolOrientationOnMachineViewModel m_ToolOrientationOnMachine = null;
        private ToolpathLatheCuttingDirectionViewModel m_CuttingDirection = null;
        private ToolpathLatheTurretIndexPositionViewModel m_TurretIndexPosition = null;
        private ToolpathLatheToolViewModel m_ToolSelection = null;
        private ToolpathLatheToolDataViewModel m_ToolData = null;
        private CoolantReferenceViewModelCollection m_Coolant = null;
        private ToolpathCannedTextViewModel m_CannedTextCoolant = null;
        private ToolpathLatheThreadShapeTypeViewModel m_ShapeType = null;
        private ShapeCategoryCollection m_ShapeCategories = null;
        /// <summary>
        /// The selection is not owned here: its setter registers no destroyer and does not dispose
        /// the value it replaces. It starts as null, meaning no category is selected.
        /// </summary>
        private ToolpathLatheThreadCustomShapeParametricCategoryViewModel m_SelectedCategory;
        private ToolpathLatheThreadOrientationViewModel m_ThreadOrientation = null;
        private EditableBoolViewModel m_CrossCenterLineCut = null;
        private ToolpathLatheThreadCustomShapeParametricViewModel m_ParametricShape = null;
        private ToolpathLatheThreadCustomShapeChainViewModel m_ChainShape = null;
        private ToolpathLatheThreadCustomRoughMotionControlViewModel m_RoughMotionControl = null;
        private ToolpathLatheThreadCustomFinishMotionControlViewModel m_FinishMotionControl = null;
        private ToolpathLatheThreadAccelerationClearanceViewModel m_AccelerationClearance = null;
        private ToolpathLatheThreadOvercutViewModel m_Overcut = null;
        private ToolpathLatheThreadAllowanceViewModel m_ThreadAllowance = null;
        private ToolpathLatheThreadParametersViewModel m_ThreadParameters = null;
        private ToolpathLatheThreadMultiStartViewModel m_MultiStart = null;
        private ToolpathLatheThreadRetractMotionViewModel m_RetractMotion = null;
        private ToolpathLatheThreadCustomToolCheckPositionViewModel m_ToolCheckPosition = null;
        private ToolpathLatheThreadCustomConditionsViewModel m_Conditions = null;
        private ToolpathLatheCommentViewModel m_ToolInspectionComment = null;
        private ToolpathLatheStockClearanceViewModel m_StockClearance = null;
        private ToolpathLatheStockUpdateViewModel m_StockUpdate = null;
        private ToolpathCannedTextViewModel m_CannedText = null;
        private MiscellaneousValuesOptionsViewModel m_MiscellaneousValuesOptions = null;
        private MiscellaneousIntegerViewModelCollection m_MiscellaneousIntegers = null;
        private MiscellaneousRealViewModelCollection m_MiscellaneousReals = null;
        private ToolpathLatheToolDisplayViewModel m_ToolDisplay = null;

        // Category and preset editing state
        private string m_AddCategoryName;
        /// <summary>
        /// Starts at 0, so AddPreset targets the first category until LaunchAddPreset copies a
        /// selected index into it or the view sets it.
        /// </summary>
        private int m_AddPresetCategoryIndex;
        private bool m_IsAddCategoryPopupOpen;
        private string m_AddPresetName;
        /// <summary>
        /// -1 means the popup appends a new category. A value of 0 or more is the index that
        /// OnAddCategoryCommand renames. EditCategory sets it, and OnCancelAddCategoryCommand
        /// restores -1.
        /// </summary>
        private int m_EditingCategoryIndex = -1;

        /// <summary>
        /// Records that managed disposal has run.
        /// </summary>
        bool m_IsDisposed = false;

        /// <summary>
        /// Disposes the managed resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The flag changes only on the managed path, where disposing is true.
            if (disposing)
            {
                // A second managed Dispose finds the flag already set and leaves it unchanged.
                if (!m_IsDisposed)
                {
                    m_IsDisposed = true;
                }
            }

            // base.Dispose receives the same disposing value on both paths, after the local flag
            // is handled.
            base.Dispose(disposing);
        }

        #region Command/Property Accessor Implementations

        /// <summary>
        /// Gets or sets the command that saves default settings.
        /// The setter sets a destroyer for the assigned command.
        /// </summary>
        [System.ComponentModel.DisplayName("SaveDefaults")]
        public ICommand SaveDefaultsCommand
        {

            get
            {
                return m_SaveDefaultsCommand;
            }

            // The destroyer is registered before the equality check, so every non-null assignment
            // registers it again, even one that repeats the current command. The callback writes
            // back through this setter. When it passes null, no new registration is made, the
            // field becomes null, the change is raised and the old command is disposed.
            private set
            {
                if (value != null)
                {
                    RegisterCommandDestroyer(v => this.SaveDefaultsCommand = v);
                }

                // The field is updated and PropertyChanged is raised before the previous command
                // is disposed, so bindings have moved to the new value before the old one is torn
                // down.
                if (m_SaveDefaultsCommand != value)
                {
                    ICommand previous = m_SaveDefaultsCommand;
                    m_SaveDefaultsCommand = value;
                    RaisePropertyChanged("SaveDefaultsCommand");
                    // A replaced command is disposed only when its runtime type implements
                    // IDisposable; any other ICommand is simply dropped.
                    if (previous as IDisposable != null)
                    {
                        ((IDisposable)previous).Dispose();
                    }
                }
                // GC.KeepAlive keeps this object reachable until the end of the setter, so it
                // cannot be collected while the setter above is still running.
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the command that loads default settings.
        /// The setter sets a destroyer for the assigned command.
        /// </summary>
        [System.ComponentModel.DisplayName("LoadDefaults")]
        public ICommand LoadDefaultsCommand
        {

            get
            {
                return m_LoadDefaultsCommand;
            }

            // Follows the same sequence as SaveDefaultsCommand. The registered callback targets
            // LoadDefaultsCommand, so a destroyer call with null clears and disposes only this
            // command.
            private set
            {
                if (value != null)
                {
                    RegisterCommandDestroyer(v => this.LoadDefaultsCommand = v);
                }

                if (m_LoadDefaultsCommand != value)
                {
                    ICommand previous = m_LoadDefaultsCommand;
                    m_LoadDefaultsCommand = value;
                    RaisePropertyChanged("LoadDefaultsCommand");
                    if (previous as IDisposable != null)
                    {
                        ((IDisposable)previous).Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the command that adds a category.
        /// The setter sets a destroyer for the assigned command.
        /// </summary>
        [System.ComponentModel.DisplayName("AddCategory")]
        public ICommand AddCategoryCommand
        {

            get
            {
                return m_AddCategoryCommand;
            }

            // Same pattern. The command stored here commits the popup by running
            // OnAddCategoryCommand, which either appends or renames.
            private set
            {
                if (value != null)
                {
                    RegisterCommandDestroyer(v => this.AddCategoryCommand = v);
                }

                if (m_AddCategoryCommand != value)
                {
                    ICommand previous = m_AddCategoryCommand;
                    m_AddCategoryCommand = value;
                    RaisePropertyChanged("AddCategoryCommand");
                    if (previous as IDisposable != null)
                    {
                        ((IDisposable)previous).Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the command that cancels adding a category.
        /// The setter sets a destroyer for the assigned command.
        /// </summary>
        [System.ComponentModel.DisplayName("CancelAddCategory")]
        public ICommand CancelAddCategoryCommand
        {

            get
            {
                return m_CancelAddCategoryCommand;
            }

            // Same pattern. The command stored here only resets the name and editing index; it
            // does not close the popup.
            private set
            {
                if (value != null)
                {
                    RegisterCommandDestroyer(v => this.CancelAddCategoryCommand = v);
                }

                if (m_CancelAddCategoryCommand != value)
                {
                    ICommand previous = m_CancelAddCategoryCommand;
                    m_CancelAddCategoryCommand = value;
                    RaisePropertyChanged("CancelAddCategoryCommand");
                    if (previous as IDisposable != null)
                    {
                        ((IDisposable)previous).Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the command that opens Edit Category popup.
        /// The setter sets a destroyer for the assigned command.
        /// </summary>
        [System.ComponentModel.DisplayName("EditCategory")]
        public ICommand EditCategoryCommand
        {

            get
            {
                return m_EditCategoryCommand;
            }

            // Same pattern. The command stored here opens the popup pre-filled for a rename, and
            // only when a category is selected.
            private set
            {
                if (value != null)
                {
                    RegisterCommandDestroyer(v => this.EditCategoryCommand = v);
                }

                if (m_EditCategoryCommand != value)
                {
                    ICommand previous = m_EditCategoryCommand;
                    m_EditCategoryCommand = value;
                    RaisePropertyChanged("EditCategoryCommand");
                    if (previous as IDisposable != null)
                    {
                        ((IDisposable)previous).Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the command that deletes a category.
        /// The setter sets a destroyer for the assigned command.
        /// </summary>
        [System.ComponentModel.DisplayName("DeleteCategory")]
        public ICommand DeleteCategoryCommand
        {

            get
            {
                return m_DeleteCategoryCommand;
            }

            // Same pattern. The command stored here removes the selected category through the
            // native collection.
            private set
            {
                if (value != null)
                {
                    RegisterCommandDestroyer(v => this.DeleteCategoryCommand = v);
                }

                if (m_DeleteCategoryCommand != value)
                {
                    ICommand previous = m_DeleteCategoryCommand;
                    m_DeleteCategoryCommand = value;
                    RaisePropertyChanged("DeleteCategoryCommand");
                    if (previous as IDisposable != null)
                    {
                        ((IDisposable)previous).Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the command that launches the Add Preset popup.
        /// The setter sets a destroyer for the assigned command.
        /// </summary>
        [System.ComponentModel.DisplayName("LaunchAddPreset")]
        public ICommand LaunchAddPresetCommand
        {

            get
            {
                return m_LaunchAddPresetCommand;
            }

            // Same pattern. Replacing this command after construction would leave the
            // constructor's CollectionChanged handler calling RaiseCanExecuteChanged on whatever
            // this property then holds, because the handler reads the property each time it fires.
            private set
            {
                if (value != null)
                {
                    RegisterCommandDestroyer(v => this.LaunchAddPresetCommand = v);
                }

                if (m_LaunchAddPresetCommand != value)
                {
                    ICommand previous = m_LaunchAddPresetCommand;
                    m_LaunchAddPresetCommand = value;
                    RaisePropertyChanged("LaunchAddPresetCommand");
                    if (previous as IDisposable != null)
                    {
                        ((IDisposable)previous).Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the command that adds a preset.
        /// The setter sets a destroyer for the assigned command.
        /// </summary>
        [System.ComponentModel.DisplayName("AddPreset")]
        public ICommand AddPresetCommand
        {

            get
            {
                return m_AddPresetCommand;
            }

            // Same pattern. The command stored here sends AddPresetName, AddPresetCategoryIndex
            // and the current parametric shape to native code.
            private set
            {
                if (value != null)
                {
                    RegisterCommandDestroyer(v => this.AddPresetCommand = v);
                }

                if (m_AddPresetCommand != value)
                {
                    ICommand previous = m_AddPresetCommand;
                    m_AddPresetCommand = value;
                    RaisePropertyChanged("AddPresetCommand");
                    if (previous as IDisposable != null)
                    {
                        ((IDisposable)previous).Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the HomePosition property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheHomePositionViewModel HomePosition
        {
            get
            {
                return m_HomePosition;
            }

            // Unlike the command setters, this setter disposes the previous child whenever it is
            // non-null, with no IDisposable test. The callback given to the HomePosition-specific
            // register method writes back through this setter, so a null from it disposes the
            // current home position.
            private set
            {
                if (value != null)
                {
                    RegisterHomePositionDestroyer(v => this.HomePosition = v);
                }

                if (m_HomePosition != value)
                {
                    ToolpathLatheHomePositionViewModel previous = m_HomePosition;
                    m_HomePosition = value;
                    RaisePropertyChanged("HomePosition");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the ApproachReferencePoint property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheReferencePointViewModel ApproachReferencePoint
        {
            get
            {
                return m_ApproachReferencePoint;
            }

            // The approach and retract points share RegisterReferencePointDestroyer. Each passes a
            // callback bound to its own property, so a destroyer call resets only the point it was
            // registered for.
            private set
            {
                if (value != null)
                {
                    RegisterReferencePointDestroyer(v => this.ApproachReferencePoint = v);
                }

                if (m_ApproachReferencePoint != value)
                {
                    ToolpathLatheReferencePointViewModel previous = m_ApproachReferencePoint;
                    m_ApproachReferencePoint = value;
                    RaisePropertyChanged("ApproachReferencePoint");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the RetractReferencePoint property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheReferencePointViewModel RetractReferencePoint
        {
            get
            {
                return m_RetractReferencePoint;
            }

            // Same as ApproachReferencePoint but over the native retract point. The old value is
            // disposed after the notification.
            private set
            {
                if (value != null)
                {
                    RegisterReferencePointDestroyer(v => this.RetractReferencePoint = v);
                }

                if (m_RetractReferencePoint != value)
                {
                    ToolpathLatheReferencePointViewModel previous = m_RetractReferencePoint;
                    m_RetractReferencePoint = value;
                    RaisePropertyChanged("RetractReferencePoint");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the Output property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheOutputViewModel Output
        {
            get
            {
                return m_Output;
            }

            // Wraps the native Output sub-object. Replacing it disposes the old wrapper once
            // bindings have been told of the change.
            private set
            {
                if (value != null)
                {
                    RegisterOutputDestroyer(v => this.Output = v);
                }

                if (m_Output != value)
                {
                    ToolpathLatheOutputViewModel previous = m_Output;
                    m_Output = value;
                    RaisePropertyChanged("Output");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the OperationComment property value.
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheCommentViewModel OperationComment
        {

            get
            {
                return m_OperationComment;
            }

            // OperationComment and ToolInspectionComment share RegisterCommentDestroyer and the
            // same view model type. The callback chosen here keeps the two comments independent.
            private set
            {
                if (value != null)
                {
                    RegisterCommentDestroyer(v => this.OperationComment = v);
                }

                if (m_OperationComment != value)
                {
                    ToolpathLatheCommentViewModel previous = m_OperationComment;
                    m_OperationComment = value;
                    RaisePropertyChanged("OperationComment");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the AxisCombination property value.
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathAxisCombinationViewModel AxisCombination
        {

            get
            {
                return m_AxisCombination;
            }

            // The property type is ToolpathAxisCombinationViewModel, while the constructor assigns
            // a ToolpathLatheAxisCombinationViewModel to it. The dispose and notify steps act
            // through the property type.
            private set
            {
                if (value != null)
                {
                    RegisterAxisCombinationDestroyer(v => this.AxisCombination = v);
                }

                if (m_AxisCombination != value)
                {
                    ToolpathAxisCombinationViewModel previous = m_AxisCombination;
                    m_AxisCombination = value;
                    RaisePropertyChanged("AxisCombination");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the SpindleOrigin property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheSpindleOriginViewModel SpindleOrigin
        {
            get
            {
                return m_SpindleOrigin;
            }

            // Wraps the native spindle origin. Same register, notify and dispose order as the
            // other children.
            private set
            {
                if (value != null)
                {
                    RegisterSpindleOriginDestroyer(v => this.SpindleOrigin = v);
                }

                if (m_SpindleOrigin != value)
                {
                    ToolpathLatheSpindleOriginViewModel previous = m_SpindleOrigin;
                    m_SpindleOrigin = value;
                    RaisePropertyChanged("SpindleOrigin");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the ToolAngle property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheToolAngleViewModel ToolAngle
        {
            get
            {
                return m_ToolAngle;
            }

            // Wraps the native tool angle. A destroyer call with null leaves this property null,
            // so bindings must tolerate a null ToolAngle after teardown.
            private set
            {
                if (value != null)
                {
                    RegisterToolAngleDestroyer(v => this.ToolAngle = v);
                }

                if (m_ToolAngle != value)
                {
                    ToolpathLatheToolAngleViewModel previous = m_ToolAngle;
                    m_ToolAngle = value;
                    RaisePropertyChanged("ToolAngle");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the ToolOrientationOnMachine property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheToolOrientationOnMachineViewModel ToolOrientationOnMachine
        {
            get
            {
                return m_ToolOrientationOnMachine;
            }

            // Built without a native pointer in the constructor. Its destroyer is registered
            // through RegisterToolOrientationDestroyer, not through a method named after the full
            // property.
            private set
            {
                if (value != null)
                {
                    RegisterToolOrientationDestroyer(v => this.ToolOrientationOnMachine = v);
                }

                if (m_ToolOrientationOnMachine != value)
                {
                    ToolpathLatheToolOrientationOnMachineViewModel previous = m_ToolOrientationOnMachine;
                    m_ToolOrientationOnMachine = value;
                    RaisePropertyChanged("ToolOrientationOnMachine");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the CuttingDirection property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheCuttingDirectionViewModel CuttingDirection
        {
            get
            {
                return m_CuttingDirection;
            }

            // Built without a native pointer. Same register, notify and dispose sequence.
            private set
            {
                if (value != null)
                {
                    RegisterCuttingDirectionDestroyer(v => this.CuttingDirection = v);
                }

                if (m_CuttingDirection != value)
                {
                    ToolpathLatheCuttingDirectionViewModel previous = m_CuttingDirection;
                    m_CuttingDirection = value;
                    RaisePropertyChanged("CuttingDirection");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the TurretIndexPosition property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheTurretIndexPositionViewModel TurretIndexPosition
        {
            get
            {
                return m_TurretIndexPosition;
            }

            // Built without a native pointer. Same register, notify and dispose sequence.
            private set
            {
                if (value != null)
                {
                    RegisterTurretIndexPositionDestroyer(v => this.TurretIndexPosition = v);
                }

                if (m_TurretIndexPosition != value)
                {
                    ToolpathLatheTurretIndexPositionViewModel previous = m_TurretIndexPosition;
                    m_TurretIndexPosition = value;
                    RaisePropertyChanged("TurretIndexPosition");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the ToolSelection property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheToolViewModel ToolSelection
        {
            get
            {
                return m_ToolSelection;
            }

            // Wraps the native tool selection. Replacing it disposes the previous selection view
            // model.
            private set
            {
                if (value != null)
                {
                    RegisterToolSelectionDestroyer(v => this.ToolSelection = v);
                }

                if (m_ToolSelection != value)
                {
                    ToolpathLatheToolViewModel previous = m_ToolSelection;
                    m_ToolSelection = value;
                    RaisePropertyChanged("ToolSelection");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the ToolData property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheToolDataViewModel ToolData
        {
            get
            {
                return m_ToolData;
            }

            // Built without a native pointer, even though ToolSelection beside it wraps native
            // data.
            private set
            {
                if (value != null)
                {
                    RegisterToolDataDestroyer(v => this.ToolData = v);
                }

                if (m_ToolData != value)
                {
                    ToolpathLatheToolDataViewModel previous = m_ToolData;
                    m_ToolData = value;
                    RaisePropertyChanged("ToolData");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the Coolant property value.
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public CoolantReferenceViewModelCollection Coolant
        {

            get
            {
                return m_Coolant;
            }

            // Holds the collection built by NewCoolant. Replacing it disposes the whole previous
            // collection as one object.
            private set
            {
                if (value != null)
                {
                    RegisterCoolantReferenceDestroyer(v => this.Coolant = v);
                }

                if (m_Coolant != value)
                {
                    CoolantReferenceViewModelCollection previous = m_Coolant;
                    m_Coolant = value;
                    RaisePropertyChanged("Coolant");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the CannedTextCoolant property value.
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathCannedTextViewModel CannedTextCoolant
        {

            get
            {
                return m_CannedTextCoolant;
            }

            // CannedTextCoolant and CannedText share RegisterCannedTextDestroyer and the same view
            // model type over different native sub-objects. Each callback targets its own
            // property.
            private set
            {
                if (value != null)
                {
                    RegisterCannedTextDestroyer(v => this.CannedTextCoolant = v);
                }

                if (m_CannedTextCoolant != value)
                {
                    ToolpathCannedTextViewModel previous = m_CannedTextCoolant;
                    m_CannedTextCoolant = value;
                    RaisePropertyChanged("CannedTextCoolant");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the machine is a mill-turn machine, from the operation.
        /// </summary>
        public unsafe bool IsMillTurnMachine
        {
            get
            {
                // Read from the native manager on every access. No change notification is raised
                // for it in this class, so views see a new value only when they read it again.
                return RawNativeModel->IsMillTurnMachine;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the operation takes its coolant from the post.
        /// </summary>
        public unsafe bool IsUsingCoolantFromPost
        {
            get
            {
                // Also read live from native code with no notification here. The two visibility
                // properties below combine this value with IsMillTurnMachine.
                return RawNativeModel->IsUsingCoolantFromPost;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Coolant From Post is visible
        /// </summary>
        public bool IsCoolantFromPostVisible
        {
            get
            {
                // Truth table with IsCannedTextCoolantVisible: on a mill-turn machine both are
                // false. Otherwise exactly one is true; if the operation uses coolant from the
                // post, this one is true and the canned text one is false.
                return !IsMillTurnMachine && IsUsingCoolantFromPost;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Canned Text Coolant is visible
        /// </summary>
        public bool IsCannedTextCoolantVisible
        {
            get
            {
                // The complement of IsCoolantFromPostVisible on machines that are not mill-turn.
                // For example, IsMillTurnMachine false and IsUsingCoolantFromPost false gives true
                // here and false there.
                return !IsMillTurnMachine && !IsUsingCoolantFromPost;
            }
        }

        /// <summary>
        /// Gets or sets the ShapeType property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheThreadShapeTypeViewModel ShapeType
        {
            get
            {
                return m_ShapeType;
            }

            // Built without a native pointer. Same register, notify and dispose sequence.
            private set
            {
                if (value != null)
                {
                    RegisterThreadShapeTypeDestroyer(v => this.ShapeType = v);
                }

                if (m_ShapeType != value)
                {
                    ToolpathLatheThreadShapeTypeViewModel previous = m_ShapeType;
                    m_ShapeType = value;
                    RaisePropertyChanged("ShapeType");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the ShapeCategories property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ShapeCategoryCollection ShapeCategories
        {
            get
            {
                return m_ShapeCategories;
            }

            // The SetShapeParametricCategories callback in the constructor goes through this
            // setter. Replacing the collection disposes the old one. The CollectionChanged handler
            // from the constructor is attached to the instance that was present when the
            // constructor ran.
            private set
            {
                if (value != null)
                {
                    RegisterShapeParametricCategoryDestroyer(v => this.ShapeCategories = v);
                }

                if (m_ShapeCategories != value)
                {
                    ShapeCategoryCollection previous = m_ShapeCategories;
                    m_ShapeCategories = value;
                    RaisePropertyChanged("ShapeCategories");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the currently selected category.
        /// </summary>
        public ToolpathLatheThreadCustomShapeParametricCategoryViewModel SelectedCategory
        {
            get
            {
                return m_SelectedCategory;
            }
            // Only SelectedCategory is raised here. SelectedCategoryIndex is recomputed by IndexOf
            // over ShapeCategories on each read and has no notification of its own, so each
            // handler below reads a fresh index.
            set
            {
                if (m_SelectedCategory != value)
                {
                    m_SelectedCategory = value;
                    RaisePropertyChanged("SelectedCategory");
                }
            }
        }

        /// <summary>
        /// Gets the index of the selected category in ShapeCategories, or -1 when none is selected.
        /// </summary>
        public int SelectedCategoryIndex => m_ShapeCategories.IndexOf(m_SelectedCategory);

        /// <summary>
        /// Gets or sets the ThreadOrientation property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheThreadOrientationViewModel ThreadOrientation
        {
            get
            {
                return m_ThreadOrientation;
            }

            // Wraps the native thread orientation. Same register, notify and dispose sequence.
            private set
            {
                if (value != null)
                {
                    RegisterThreadOrientationDestroyer(v => this.ThreadOrientation = v);
                }

                if (m_ThreadOrientation != value)
                {
                    ToolpathLatheThreadOrientationViewModel previous = m_ThreadOrientation;
                    m_ThreadOrientation = value;
                    RaisePropertyChanged("ThreadOrientation");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the CrossCenterLineCut property value.
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public EditableBoolViewModel CrossCenterLineCut
        {

            get
            {
                return m_CrossCenterLineCut;
            }

            // Holds a generic EditableBoolViewModel over the native flag and uses the shared
            // RegisterEditableBoolDestroyer, bound to this property through the callback.
            private set
            {
                if (value != null)
                {
                    RegisterEditableBoolDestroyer(v => this.CrossCenterLineCut = v);
                }

                if (m_CrossCenterLineCut != value)
                {
                    EditableBoolViewModel previous = m_CrossCenterLineCut;
                    m_CrossCenterLineCut = value;
                    RaisePropertyChanged("CrossCenterLineCut");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the ParametricShape property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheThreadCustomShapeParametricViewModel ParametricShape
        {
            get
            {
                return m_ParametricShape;
            }

            // Its Name value seeds the preset name, and its RawNativeModel is what AddPreset
            // stores. Replacing it changes what later presets capture.
            private set
            {
                if (value != null)
                {
                    RegisterThreadCustomShapeParametricDestroyer(v => this.ParametricShape = v);
                }

                if (m_ParametricShape != value)
                {
                    ToolpathLatheThreadCustomShapeParametricViewModel previous = m_ParametricShape;
                    m_ParametricShape = value;
                    RaisePropertyChanged("ParametricShape");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the ChainShape property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheThreadCustomShapeChainViewModel ChainShape
        {
            get
            {
                return m_ChainShape;
            }

            // Built without a native pointer, unlike ParametricShape, which wraps the native
            // parametric shape.
            private set
            {
                if (value != null)
                {
                    RegisterThreadCustomShapeChainDestroyer(v => this.ChainShape = v);
                }

                if (m_ChainShape != value)
                {
                    ToolpathLatheThreadCustomShapeChainViewModel previous = m_ChainShape;
                    m_ChainShape = value;
                    RaisePropertyChanged("ChainShape");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the RoughMotionControl property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheThreadCustomRoughMotionControlViewModel RoughMotionControl
        {
            get
            {
                return m_RoughMotionControl;
            }

            // Wraps the native rough motion settings. Same register, notify and dispose sequence.
            private set
            {
                if (value != null)
                {
                    RegisterThreadCustomRoughMotionDestroyer(v => this.RoughMotionControl = v);
                }

                if (m_RoughMotionControl != value)
                {
                    ToolpathLatheThreadCustomRoughMotionControlViewModel previous = m_RoughMotionControl;
                    m_RoughMotionControl = value;
                    RaisePropertyChanged("RoughMotionControl");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the FinishMotionControl property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheThreadCustomFinishMotionControlViewModel FinishMotionControl
        {
            get
            {
                return m_FinishMotionControl;
            }

            // Wraps the native finish motion settings. Same register, notify and dispose sequence.
            private set
            {
                if (value != null)
                {
                    RegisterThreadCustomFinishMotionDestroyer(v => this.FinishMotionControl = v);
                }

                if (m_FinishMotionControl != value)
                {
                    ToolpathLatheThreadCustomFinishMotionControlViewModel previous = m_FinishMotionControl;
                    m_FinishMotionControl = value;
                    RaisePropertyChanged("FinishMotionControl");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the AccelerationClearance property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheThreadAccelerationClearanceViewModel AccelerationClearance
        {
            get
            {
                return m_AccelerationClearance;
            }

            // Wraps the native acceleration clearance. Same register, notify and dispose sequence.
            private set
            {
                if (value != null)
                {
                    RegisterThreadAccelerationClearanceDestroyer(v => this.AccelerationClearance = v);
                }

                if (m_AccelerationClearance != value)
                {
                    ToolpathLatheThreadAccelerationClearanceViewModel previous = m_AccelerationClearance;
                    m_AccelerationClearance = value;
                    RaisePropertyChanged("AccelerationClearance");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the Overcut property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheThreadOvercutViewModel Overcut
        {
            get
            {
                return m_Overcut;
            }

            // Wraps the native overcut settings. Same register, notify and dispose sequence.
            private set
            {
                if (value != null)
                {
                    RegisterThreadOvercutDestroyer(v => this.Overcut = v);
                }

                if (m_Overcut != value)
                {
                    ToolpathLatheThreadOvercutViewModel previous = m_Overcut;
                    m_Overcut = value;
                    RaisePropertyChanged("Overcut");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the ThreadAllowance property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheThreadAllowanceViewModel ThreadAllowance
        {
            get
            {
                return m_ThreadAllowance;
            }

            // Built without a native pointer, while the thread settings around it each wrap a
            // native sub-object.
            private set
            {
                if (value != null)
                {
                    RegisterThreadAllowanceDestroyer(v => this.ThreadAllowance = v);
                }

                if (m_ThreadAllowance != value)
                {
                    ToolpathLatheThreadAllowanceViewModel previous = m_ThreadAllowance;
                    m_ThreadAllowance = value;
                    RaisePropertyChanged("ThreadAllowance");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the ThreadParameters property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheThreadParametersViewModel ThreadParameters
        {
            get
            {
                return m_ThreadParameters;
            }

            // Wraps the native thread parameters. Same register, notify and dispose sequence.
            private set
            {
                if (value != null)
                {
                    RegisterThreadParametersDestroyer(v => this.ThreadParameters = v);
                }

                if (m_ThreadParameters != value)
                {
                    ToolpathLatheThreadParametersViewModel previous = m_ThreadParameters;
                    m_ThreadParameters = value;
                    RaisePropertyChanged("ThreadParameters");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the MultiStart property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheThreadMultiStartViewModel MultiStart
        {
            get
            {
                return m_MultiStart;
            }

            // Wraps the native multi-start settings. Same register, notify and dispose sequence.
            private set
            {
                if (value != null)
                {
                    RegisterThreadMultiStartDestroyer(v => this.MultiStart = v);
                }

                if (m_MultiStart != value)
                {
                    ToolpathLatheThreadMultiStartViewModel previous = m_MultiStart;
                    m_MultiStart = value;
                    RaisePropertyChanged("MultiStart");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the RetractMotion property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheThreadRetractMotionViewModel RetractMotion
        {
            get
            {
                return m_RetractMotion;
            }

            // Wraps the native retract motion. Same register, notify and dispose sequence.
            private set
            {
                if (value != null)
                {
                    RegisterThreadRetractMotionDestroyer(v => this.RetractMotion = v);
                }

                if (m_RetractMotion != value)
                {
                    ToolpathLatheThreadRetractMotionViewModel previous = m_RetractMotion;
                    m_RetractMotion = value;
                    RaisePropertyChanged("RetractMotion");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the ToolCheckPosition property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheThreadCustomToolCheckPositionViewModel ToolCheckPosition
        {
            get
            {
                return m_ToolCheckPosition;
            }

            // Wraps the native tool check position. Same register, notify and dispose sequence.
            private set
            {
                if (value != null)
                {
                    RegisterThreadCustomToolCheckPositionDestroyer(v => this.ToolCheckPosition = v);
                }

                if (m_ToolCheckPosition != value)
                {
                    ToolpathLatheThreadCustomToolCheckPositionViewModel previous = m_ToolCheckPosition;
                    m_ToolCheckPosition = value;
                    RaisePropertyChanged("ToolCheckPosition");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the Conditions property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheThreadCustomConditionsViewModel Conditions
        {
            get
            {
                return m_Conditions;
            }

            // Wraps the native conditions. Same register, notify and dispose sequence.
            private set
            {
                if (value != null)
                {
                    RegisterThreadCustomConditionsDestroyer(v => this.Conditions = v);
                }

                if (m_Conditions != value)
                {
                    ToolpathLatheThreadCustomConditionsViewModel previous = m_Conditions;
                    m_Conditions = value;
                    RaisePropertyChanged("Conditions");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the ToolInspectionComment property value.
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheCommentViewModel ToolInspectionComment
        {

            get
            {
                return m_ToolInspectionComment;
            }

            // Shares the comment view model type and RegisterCommentDestroyer with
            // OperationComment, but wraps the native tool inspection comment.
            private set
            {
                if (value != null)
                {
                    RegisterCommentDestroyer(v => this.ToolInspectionComment = v);
                }

                if (m_ToolInspectionComment != value)
                {
                    ToolpathLatheCommentViewModel previous = m_ToolInspectionComment;
                    m_ToolInspectionComment = value;
                    RaisePropertyChanged("ToolInspectionComment");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the StockClearance property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheStockClearanceViewModel StockClearance
        {
            get
            {
                return m_StockClearance;
            }

            // Wraps the native stock clearance. Same register, notify and dispose sequence.
            private set
            {
                if (value != null)
                {
                    RegisterStockClearanceDestroyer(v => this.StockClearance = v);
                }

                if (m_StockClearance != value)
                {
                    ToolpathLatheStockClearanceViewModel previous = m_StockClearance;
                    m_StockClearance = value;
                    RaisePropertyChanged("StockClearance");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the StockUpdate property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheStockUpdateViewModel StockUpdate
        {
            get
            {
                return m_StockUpdate;
            }

            // Wraps the native stock update. Same register, notify and dispose sequence.
            private set
            {
                if (value != null)
                {
                    RegisterStockUpdateDestroyer(v => this.StockUpdate = v);
                }

                if (m_StockUpdate != value)
                {
                    ToolpathLatheStockUpdateViewModel previous = m_StockUpdate;
                    m_StockUpdate = value;
                    RaisePropertyChanged("StockUpdate");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the CannedText property value.
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathCannedTextViewModel CannedText
        {

            get
            {
                return m_CannedText;
            }

            // Wraps the main native canned text, distinct from the coolant canned text that uses
            // the same type and register method.
            private set
            {
                if (value != null)
                {
                    RegisterCannedTextDestroyer(v => this.CannedText = v);
                }

                if (m_CannedText != value)
                {
                    ToolpathCannedTextViewModel previous = m_CannedText;
                    m_CannedText = value;
                    RaisePropertyChanged("CannedText");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the MiscellaneousValuesOptions property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public MiscellaneousValuesOptionsViewModel MiscellaneousValuesOptions
        {
            get
            {
                return m_MiscellaneousValuesOptions;
            }

            // Disposing a replaced options object is left to that object. The commands set in the
            // constructor's initializer belong to it, not to this class's command setters.
            private set
            {
                if (value != null)
                {
                    RegisterMiscellaneousValuesOptionsDestroyer(v => this.MiscellaneousValuesOptions = v);
                }

                if (m_MiscellaneousValuesOptions != value)
                {
                    MiscellaneousValuesOptionsViewModel previous = m_MiscellaneousValuesOptions;
                    m_MiscellaneousValuesOptions = value;
                    RaisePropertyChanged("MiscellaneousValuesOptions");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the MiscellaneousIntegers property value.
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public MiscellaneousIntegerViewModelCollection MiscellaneousIntegers
        {

            get
            {
                return m_MiscellaneousIntegers;
            }

            // Holds the collection built by NewMiscellaneousIntegers. Replacing it disposes the
            // old collection as one object.
            private set
            {
                if (value != null)
                {
                    RegisterMiscellaneousIntegerCollectionDestroyer(v => this.MiscellaneousIntegers = v);
                }

                if (m_MiscellaneousIntegers != value)
                {
                    MiscellaneousIntegerViewModelCollection previous = m_MiscellaneousIntegers;
                    m_MiscellaneousIntegers = value;
                    RaisePropertyChanged("MiscellaneousIntegers");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the MiscellaneousReals property value.
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public MiscellaneousRealViewModelCollection MiscellaneousReals
        {

            get
            {
                return m_MiscellaneousReals;
            }

            // Holds the collection built by NewMiscellaneousReals, with the same replace and
            // dispose behaviour as the integer collection.
            private set
            {
                if (value != null)
                {
                    RegisterMiscellaneousRealCollectionDestroyer(v => this.MiscellaneousReals = v);
                }

                if (m_MiscellaneousReals != value)
                {
                    MiscellaneousRealViewModelCollection previous = m_MiscellaneousReals;
                    m_MiscellaneousReals = value;
                    RaisePropertyChanged("MiscellaneousReals");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the ToolDisplay property. 
        /// The setter registers a destroyer for the assigned value.
        /// </summary>
        public ToolpathLatheToolDisplayViewModel ToolDisplay
        {
            get
            {
                return m_ToolDisplay;
            }

            // Wraps the native tool display, the last child built by the constructor.
            private set
            {
                if (value != null)
                {
                    RegisterToolDisplayDestroyer(v => this.ToolDisplay = v);
                }

                if (m_ToolDisplay != value)
                {
                    ToolpathLatheToolDisplayViewModel previous = m_ToolDisplay;
                    m_ToolDisplay = value;
                    RaisePropertyChanged("ToolDisplay");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets the name for the new category.
        /// </summary>
        public string AddCategoryName
        {
            get
            {
                return m_AddCategoryName;
            }
            set
            {
                // Strings compare by value here, so retyping the same text raises nothing. The
                // value reaches native Add or Rename unchanged; empty or null names are not
                // filtered in this class.
                if (m_AddCategoryName != value)
                {
                    m_AddCategoryName = value;
                    RaisePropertyChanged("AddCategoryName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the index of the category for the new preset.
        /// </summary>
        public int AddPresetCategoryIndex
        {
            get
            {
                return m_AddPresetCategoryIndex;
            }
            set
            {
                // There is no range check: the value goes as-is to native AddPreset.
                // LaunchAddPreset only ever writes a selected index of 0 or more.
                if (m_AddPresetCategoryIndex != value)
                {
                    m_AddPresetCategoryIndex = value;
                    RaisePropertyChanged("AddPresetCategoryIndex");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Add Category popup is open.
        /// </summary>
        public bool IsAddCategoryPopupOpen
        {
            get
            {
                return m_IsAddCategoryPopupOpen;
            }
            set
            {
                // EditCategory opens it and AddCategory closes it. This class never opens it for a
                // plain add, so the public setter is the only other way it becomes true.
                if (m_IsAddCategoryPopupOpen != value)
                {
                    m_IsAddCategoryPopupOpen = value;
                    RaisePropertyChanged("IsAddCategoryPopupOpen");
                }
            }
        }

        /// <summary>
        /// Gets or sets the name for the new preset.
        /// </summary>
        public string AddPresetName
        {
            get
            {
                return m_AddPresetName;
            }
            set
            {
                // Seeded by LaunchAddPreset and read by AddPreset. Edits in between go straight
                // into the preset name.
                if (m_AddPresetName != value)
                {
                    m_AddPresetName = value;
                    RaisePropertyChanged("AddPresetName");
                }
            }
        }

        #endregion //Command/Property Accessor Implementations

        #region Action Handlers

        /// <summary>
        /// Handles the CancelAddCategory command by resetting add category state.
        /// </summary>
        private void OnCancelAddCategoryCommand()
        {
            // Only the name and the editing index are reset here. Closing the popup is left to the
            // caller; OnAddCategoryCommand closes it right after calling this.
            AddCategoryName = string.Empty;
            // Restoring -1 puts the next AddCategory back into append mode. Without it, an add
            // that follows an edit would rename the edited category again.
            m_EditingCategoryIndex = -1;
        }

        /// <summary>
        /// Handles the LaunchAddPreset command.
        /// </summary>
        private void OnLaunchAddPresetCommand()
        {
            // With no selection, the previous AddPresetCategoryIndex is kept, so it still holds 0
            // or whatever an earlier launch or binding chose.
            if (SelectedCategoryIndex >= 0)
            {
                AddPresetCategoryIndex = SelectedCategoryIndex;
            }
            // The preset name is re-seeded from the parametric shape's current name on every
            // launch, replacing whatever was typed last time.
            AddPresetName = m_ParametricShape.Name.Value;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Checks whether the LaunchAddPreset command can execute.
        /// </summary>
        private bool CanLaunchAddPresetCommand()
        {
            // Only emptiness is checked, because with 0 categories a preset has nowhere to go. The
            // constructor's CollectionChanged handler makes the view run this again when
            // categories change.
            bool canDo = m_ShapeCategories.Count > 0;

            GC.KeepAlive(this);

            return canDo;
        }

        /// <summary>
        /// Handles the AddCategory command: adds a category named AddCategoryName, or renames the
        /// one being edited, selects it and closes the popup.
        /// </summary>
        private unsafe void OnAddCategoryCommand()
        {
            // Changes go through the native collection. The managed ShapeCategories is then
            // indexed, which relies on it already reflecting the native change.
            IToolpathLatheThreadCustomShapeParametricCategoryCollection* categories = m_ShapeCategories.RawNativeModel;
            int index = m_EditingCategoryIndex;
            // An editing index of 0 or more is set only by OnEditCategoryCommand. Otherwise the
            // popup was opened to add a new category.
            if (index >= 0)
            {
                categories->Rename(index, AddCategoryName);
            }
            else
            {
                categories->Add(AddCategoryName);
                // The new category is taken to be the last one. With 3 categories before the call,
                // Count becomes 4 and index becomes 3.
                index = categories->Count - 1;
            }
            // The renamed or added category becomes the selection, which raises SelectedCategory
            // for the view.
            SelectedCategory = m_ShapeCategories[index];
            // The editing index has already been copied into index, so clearing it here does not
            // change which category was selected.
            OnCancelAddCategoryCommand();
            IsAddCategoryPopupOpen = false;
        }

        /// <summary>
        /// Handles the EditCategory command: opens the popup on the selected category's name, if one
        /// is selected.
        /// </summary>
        private void OnEditCategoryCommand()
        {
            // With nothing selected this does nothing: the popup stays closed and the editing
            // index keeps its current value.
            if (SelectedCategoryIndex >= 0)
            {
                m_EditingCategoryIndex = SelectedCategoryIndex;
                // Pre-filling the current name lets the user edit the existing text. The popup's
                // AddCategory then renames at m_EditingCategoryIndex instead of appending.
                AddCategoryName = m_SelectedCategory.Name;
                IsAddCategoryPopupOpen = true;
            }
        }

        /// <summary>
        /// Handles the DeleteCategory command: deletes the selected category, if one is selected.
        /// </summary>
        private unsafe void OnDeleteCategoryCommand()
        {
            if (SelectedCategoryIndex >= 0)
            {
                // SelectedCategoryIndex is read by the if and again here, and both reads come
                // before the collection changes, so they agree. Clearing SelectedCategory
                // afterwards drops the reference to the removed category.
                m_ShapeCategories.RawNativeModel->Remove(SelectedCategoryIndex);
                SelectedCategory = null;
            }
        }

        /// <summary>
        /// Handles the AddPreset command: stores the current parametric shape as a preset named
        /// AddPresetName in the category at AddPresetCategoryIndex.
        /// </summary>
        private unsafe void OnAddPresetCommand()
        {
            // The target category is whatever AddPresetCategoryIndex holds, set by LaunchAddPreset
            // or through binding. The current parametric shape is passed to native code by its
            // native pointer, together with the typed name.
            m_ShapeCategories.RawNativeModel->AddPreset(AddPresetCategoryIndex, AddPresetName, m_ParametricShape.RawNativeModel);
        }

        /// <summary>
        /// Static, so it touches no instance state while the constructor runs. Count sets the array
        /// length, and States is indexed from 0 to Count-1. Each native state gets its own
        /// reference entry holding a one-element collection. A native list of 3 states yields 3
        /// entries of 1 state each, and 0 yields an empty collection.
        /// </summary>
        private static unsafe CoolantReferenceViewModelCollection NewCoolant(IToolpathLatheCoolant* coolant)
        {
            CoolantReferenceViewModelBase[] items = new CoolantReferenceViewModelBase[coolant->Count];
            for (int index = 0; index < items.Length; index++)
            {
                CoolantStateReferenceViewModel state = new CoolantStateReferenceViewModel(coolant->States[index]);
                // The ObservableCollection is wrapped in a ReadOnlyObservableCollection, so the
                // view sees the single state but cannot add or remove states through this entry.
                items[index] = new CoolantReferenceViewModel { CoolantStates = new ReadOnlyObservableCollection<CoolantStateReferenceViewModel>(new ObservableCollection<CoolantStateReferenceViewModel> { state }) };
            }
            return new CoolantReferenceViewModelCollection(items);
        }

        /// <summary>
        /// Same mapping as NewCoolant without the nesting: IntegerCount entries, each wrapping the
        /// native integer at that position. A count of 0 gives an empty collection.
        /// </summary>
        private static unsafe MiscellaneousIntegerViewModelCollection NewMiscellaneousIntegers(IToolpathLatheMiscellaneousValues* values)
        {
            MiscellaneousIntegerViewModelBase[] items = new MiscellaneousIntegerViewModelBase[values->IntegerCount];
            for (int index = 0; index < items.Length; index++)
                items[index] = new MiscellaneousIntegerViewModel(values->Integers[index]);
            return new MiscellaneousIntegerViewModelCollection(items);
        }

        /// <summary>
        /// Mirrors the integer builder over RealCount and Reals. The two counts are read
        /// independently, so the integer and real lists can differ in length.
        /// </summary>
        private static unsafe MiscellaneousRealViewModelCollection NewMiscellaneousReals(IToolpathLatheMiscellaneousValues* values)
        {
            MiscellaneousRealViewModelBase[] items = new MiscellaneousRealViewModelBase[values->RealCount];
            for (int index = 0; index < items.Length; index++)
                items[index] = new MiscellaneousRealViewModel(values->Reals[index]);
            return new MiscellaneousRealViewModelCollection(items);
        }

        #endregion
    }
}
