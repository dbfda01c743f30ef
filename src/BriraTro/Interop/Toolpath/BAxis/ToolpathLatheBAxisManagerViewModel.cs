/*
 * Wraps a native B-axis lathe toolpath manager, reached through an unmanaged pointer, in a
 * bindable view model. The view model has one child view model per parameter section and two
 * commands. The constructor keeps the pointer in two handles and hooks a native observer up to
 * RaisePropertyChanged. It then builds every section, most of them from the matching member of the
 * native model, wires the save and load defaults commands to the native model, and registers a
 * setter for each command and section with ViewModelBase. Dispose lets the base class release its
 * resources first, and only then lets go of the native observer and model handles.
 */
using System.ComponentModel;
using MCCoreBase.Interop.Toolpath;
using ManagedUI.Interop;

namespace BriraTro.Interop.Toolpath.BAxis
{
    /// <summary>
    /// Every section property can be read from outside but only set privately. Each setter goes
    /// through SetProperty with a hard-coded name string, and that string has to be changed by hand
    /// if the property is ever renamed.
    /// </summary>
    public class ToolpathLatheBAxisManagerViewModel : ViewModelBase
    {
        public ToolpathLatheCuttingDirectionViewModel CuttingDirection
        {
            get { return m_CuttingDirection; }
            private set
            {
                SetProperty(ref m_CuttingDirection, ref value, "CuttingDirection");
            }
        }

        /// <summary>
        /// The property is declared as ToolpathAxisCombinationViewModel, while the constructor
        /// stores a ToolpathLatheAxisCombinationViewModel in it, so bindings see the declared type.
        /// </summary>
        public ToolpathAxisCombinationViewModel AxisCombination
        {
            get { return m_AxisCombination; }
            private set
            {
                SetProperty(ref m_AxisCombination, ref value, "AxisCombination");
            }
        }

        public ToolpathLatheSpindleOriginViewModel SpindleOrigin
        {
            get { return m_SpindleOrigin; }
            private set
            {
                SetProperty(ref m_SpindleOrigin, ref value, "SpindleOrigin");
            }
        }

        public ToolpathLatheToolOrientationOnMachineViewModel ToolOrientationOnMachine
        {
            get { return m_ToolOrientationOnMachine; }
            private set
            {
                SetProperty(ref m_ToolOrientationOnMachine, ref value, "ToolOrientationOnMachine");
            }
        }

        public ToolpathLatheToolViewModel ToolSelection
        {
            get { return m_ToolSelection; }
            private set
            {
                SetProperty(ref m_ToolSelection, ref value, "ToolSelection");
            }
        }

        public ToolpathLatheToolDataViewModel ToolData
        {
            get { return m_ToolData; }
            private set
            {
                SetProperty(ref m_ToolData, ref value, "ToolData");
            }
        }

        public ToolpathLatheFeedsAndSpeedsViewModel FeedsAndSpeeds
        {
            get { return m_FeedsAndSpeeds; }
            private set
            {
                SetProperty(ref m_FeedsAndSpeeds, ref value, "FeedsAndSpeeds");
            }
        }

        /// <summary>
        /// Unlike its neighbours, this is a plain EditableIntViewModel built straight from the
        /// native MaxSpindleSpeed member, with its destroyer typed to match.
        /// </summary>
        public EditableIntViewModel MaxSpindleSpeed
        {
            get { return m_MaxSpindleSpeed; }
            private set
            {
                SetProperty(ref m_MaxSpindleSpeed, ref value, "MaxSpindleSpeed");
            }
        }

        /// <summary>
        /// ApproachReferencePoint and RetractReferencePoint share one type, but each wraps its own
        /// native member, ApproachReferencePoint and RetractReferencePoint respectively.
        /// </summary>
        public ToolpathLatheReferencePointViewModel ApproachReferencePoint
        {
            get { return m_ApproachReferencePoint; }
            private set
            {
                SetProperty(ref m_ApproachReferencePoint, ref value, "ApproachReferencePoint");
            }
        }

        public ToolpathLatheReferencePointViewModel RetractReferencePoint
        {
            get { return m_RetractReferencePoint; }
            private set
            {
                SetProperty(ref m_RetractReferencePoint, ref value, "RetractReferencePoint");
            }
        }

        public ToolpathLatheOutputViewModel Output
        {
            get { return m_Output; }
            private set
            {
                SetProperty(ref m_Output, ref value, "Output");
            }
        }

        public ToolpathLatheCommentViewModel OperationComment
        {
            get { return m_OperationComment; }
            private set
            {
                SetProperty(ref m_OperationComment, ref value, "OperationComment");
            }
        }

        public ToolpathLatheBAxisGeometryChainViewModel GeometryChains
        {
            get { return m_GeometryChains; }
            private set
            {
                SetProperty(ref m_GeometryChains, ref value, "GeometryChains");
            }
        }

        public ToolpathLatheStockToLeaveViewModel StockToLeave
        {
            get { return m_StockToLeave; }
            private set
            {
                SetProperty(ref m_StockToLeave, ref value, "StockToLeave");
            }
        }

        /// <summary>
        /// LeadIn and LeadOut share ToolpathLatheLeadViewModel, and each is built from its own
        /// native member, LeadIn or LeadOut.
        /// </summary>
        public ToolpathLatheLeadViewModel LeadIn
        {
            get { return m_LeadIn; }
            private set
            {
                SetProperty(ref m_LeadIn, ref value, "LeadIn");
            }
        }

        public ToolpathLatheLeadViewModel LeadOut
        {
            get { return m_LeadOut; }
            private set
            {
                SetProperty(ref m_LeadOut, ref value, "LeadOut");
            }
        }

        public ToolpathLatheBAxisBasicMotionControlViewModel BasicMotionControl
        {
            get { return m_BasicMotionControl; }
            private set
            {
                SetProperty(ref m_BasicMotionControl, ref value, "BasicMotionControl");
            }
        }

        public ToolpathLatheBAxisAdvancedMotionControlViewModel AdvancedMotionControl
        {
            get { return m_AdvancedMotionControl; }
            private set
            {
                SetProperty(ref m_AdvancedMotionControl, ref value, "AdvancedMotionControl");
            }
        }

        public ToolpathLatheStockClearanceViewModel StockClearance
        {
            get { return m_StockClearance; }
            private set
            {
                SetProperty(ref m_StockClearance, ref value, "StockClearance");
            }
        }

        public ToolpathLatheBAxisStockRecognitionExpanderViewModel BAxisStockRecognitionExpander
        {
            get { return m_BAxisStockRecognitionExpander; }
            private set
            {
                SetProperty(ref m_BAxisStockRecognitionExpander, ref value, "BAxisStockRecognitionExpander");
            }
        }

        public ToolpathLatheStockUpdateViewModel StockUpdate
        {
            get { return m_StockUpdate; }
            private set
            {
                SetProperty(ref m_StockUpdate, ref value, "StockUpdate");
            }
        }

        public ToolpathLatheToolDisplayViewModel ToolDisplay
        {
            get { return m_ToolDisplay; }
            private set
            {
                SetProperty(ref m_ToolDisplay, ref value, "ToolDisplay");
            }
        }
  
        /// <summary>
        /// The DisplayName is shorter than the property name, so anything that reads display names
        /// through System.ComponentModel sees "SaveDefaults" rather than "SaveDefaultsCommand".
        /// </summary>
        [DisplayName("SaveDefaults")]
        public System.Windows.Input.ICommand SaveDefaultsCommand
        {
            get { return m_SaveDefaultsCommand; }
            private set
            {
                SetProperty(ref m_SaveDefaultsCommand, ref value, "SaveDefaultsCommand");
            }
        }

        [DisplayName("LoadDefaults")]
        public System.Windows.Input.ICommand LoadDefaultsCommand
        {
            get { return m_LoadDefaultsCommand; }
            private set
            {
                SetProperty(ref m_LoadDefaultsCommand, ref value, "LoadDefaultsCommand");
            }
        }

        /// <summary>
        /// Backing fields for the properties above. Each one is written only through its property
        /// setter, either in the constructor or by the delegates registered there.
        /// </summary>
        private ToolpathLatheCuttingDirectionViewModel       m_CuttingDirection;
        private ToolpathAxisCombinationViewModel             m_AxisCombination;
        private ToolpathLatheSpindleOriginViewModel          m_SpindleOrigin;
        private ToolpathLatheToolOrientationOnMachineViewModel m_ToolOrientationOnMachine;
        private ToolpathLatheToolViewModel                   m_ToolSelection;
        private ToolpathLatheToolDataViewModel               m_ToolData;
        private ToolpathLatheFeedsAndSpeedsViewModel          m_FeedsAndSpeeds;
        private EditableIntViewModel                         m_MaxSpindleSpeed;
        private ToolpathLatheReferencePointViewModel         m_ApproachReferencePoint;
        private ToolpathLatheReferencePointViewModel         m_RetractReferencePoint;
        private ToolpathLatheOutputViewModel                 m_Output;
        private ToolpathLatheCommentViewModel                m_OperationComment;
        private ToolpathLatheBAxisGeometryChainViewModel     m_GeometryChains;
        private ToolpathLatheStockToLeaveViewModel           m_StockToLeave;
        private ToolpathLatheLeadViewModel                   m_LeadIn;
        private ToolpathLatheLeadViewModel                   m_LeadOut;
        private ToolpathLatheBAxisBasicMotionControlViewModel m_BasicMotionControl;
        private ToolpathLatheBAxisAdvancedMotionControlViewModel m_AdvancedMotionControl;
        private ToolpathLatheStockClearanceViewModel         m_StockClearance;
        private ToolpathLatheBAxisStockRecognitionExpanderViewModel m_BAxisStockRecognitionExpander;
        private ToolpathLatheStockUpdateViewModel            m_StockUpdate;
        private ToolpathLatheToolDisplayViewModel            m_ToolDisplay;
        private System.Windows.Input.ICommand                m_SaveDefaultsCommand;
        private System.Windows.Input.ICommand                m_LoadDefaultsCommand;

        /// <summary>
        /// Set during managed disposal; nothing else in this class reads it.
        /// </summary>
        private bool m_IsDisposed = false;

        private readonly NativeBAxisManagerHandle m_spNativeModel;
        /// <summary>
        /// Created from the same model pointer, then reset in the constructor to hold the observer
        /// that forwards native changes.
        /// </summary>
        private readonly NativeBAxisObserverHandle m_spModelObserverImpl;

        /// <summary>
        /// The model must point at a live native manager while the constructor runs. Each section
        /// receives a member read from it at this moment (model-&gt;X), not the manager itself.
        /// </summary>
        public unsafe ToolpathLatheBAxisManagerViewModel(IToolpathLatheBAxisManager* model)
        {
            m_spNativeModel = new NativeBAxisManagerHandle(model);
            m_spModelObserverImpl = new NativeBAxisObserverHandle(model);
            // reset puts a new observer, built around RaisePropertyChanged, into the handle, so
            // disposing the handle later also ends that observer.
            m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeBAxisObserver>(RaisePropertyChanged, string.Empty));
            // CuttingDirection, ToolOrientationOnMachine, ToolData and
            // BAxisStockRecognitionExpander are the four sections built without any native member;
            // all the others receive one.
            CuttingDirection = new ToolpathLatheCuttingDirectionViewModel();
            AxisCombination = new ToolpathLatheAxisCombinationViewModel(model->AxisCombination);
            SpindleOrigin = new ToolpathLatheSpindleOriginViewModel(model->SpindleOrigin);
            ToolOrientationOnMachine = new ToolpathLatheToolOrientationOnMachineViewModel();
            ToolSelection = new ToolpathLatheToolViewModel(model->ToolSelection);
            ToolData = new ToolpathLatheToolDataViewModel();
            FeedsAndSpeeds = new ToolpathLatheFeedsAndSpeedsViewModel(model->FeedsAndSpeeds);
            MaxSpindleSpeed = new EditableIntViewModel(model->MaxSpindleSpeed);
            ApproachReferencePoint = new ToolpathLatheReferencePointViewModel(model->ApproachReferencePoint);
            RetractReferencePoint = new ToolpathLatheReferencePointViewModel(model->RetractReferencePoint);
            Output = new ToolpathLatheOutputViewModel(model->Output);
            OperationComment = new ToolpathLatheCommentViewModel(model->OperationComment);
            GeometryChains = new ToolpathLatheBAxisGeometryChainViewModel(model->GeometryChains);
            StockToLeave = new ToolpathLatheStockToLeaveViewModel(model->StockToLeave);
            LeadIn = new ToolpathLatheLeadViewModel(model->LeadIn);
            LeadOut = new ToolpathLatheLeadViewModel(model->LeadOut);
            BasicMotionControl = new ToolpathLatheBAxisBasicMotionControlViewModel(model->BasicMotionControl);
            AdvancedMotionControl = new ToolpathLatheBAxisAdvancedMotionControlViewModel(model->AdvancedMotionControl);
            StockClearance = new ToolpathLatheStockClearanceViewModel(model->StockClearance);
            BAxisStockRecognitionExpander = new ToolpathLatheBAxisStockRecognitionExpanderViewModel();
            StockUpdate = new ToolpathLatheStockUpdateViewModel(model->StockUpdate);
            ToolDisplay = new ToolpathLatheToolDisplayViewModel(model->ToolDisplay);
            // Both lambdas ignore the command parameter. They look the model up through
            // m_spNativeModel when executed rather than capturing the raw pointer, so they rely on
            // the handle still holding the model, which Dispose resets.
            SaveDefaultsCommand = new ManagedUI.Shared.DelegateCommand(value => m_spNativeModel.@get()->SaveDefaults());
            LoadDefaultsCommand = new ManagedUI.Shared.DelegateCommand(value => m_spNativeModel.@get()->LoadDefaults());
            // Each registration gives ViewModelBase a delegate that writes the property through
            // its private setter, and therefore through SetProperty.
            RegisterCommandDestroyer(command => SaveDefaultsCommand = command);
            RegisterCommandDestroyer(command => LoadDefaultsCommand = command);
            // The explicit System.Action<T> fixes each delegate's parameter to the property's
            // declared type. Same-typed pairs such as LeadIn/LeadOut still get separate setters,
            // and the 22 registrations match the 22 sections built above one for one.
            RegisterPropertyDestroyer(new System.Action<ToolpathLatheCuttingDirectionViewModel>(section => CuttingDirection = section));
            RegisterPropertyDestroyer(new System.Action<ToolpathAxisCombinationViewModel>(section => AxisCombination = section));
            RegisterPropertyDestroyer(new System.Action<ToolpathLatheSpindleOriginViewModel>(section => SpindleOrigin = section));
            RegisterPropertyDestroyer(new System.Action<ToolpathLatheToolOrientationOnMachineViewModel>(section => ToolOrientationOnMachine = section));
            RegisterPropertyDestroyer(new System.Action<ToolpathLatheToolViewModel>(section => ToolSelection = section));
            RegisterPropertyDestroyer(new System.Action<ToolpathLatheToolDataViewModel>(section => ToolData = section));
            RegisterPropertyDestroyer(new System.Action<ToolpathLatheFeedsAndSpeedsViewModel>(section => FeedsAndSpeeds = section));
            RegisterPropertyDestroyer(new System.Action<EditableIntViewModel>(section => MaxSpindleSpeed = section));
            RegisterPropertyDestroyer(new System.Action<ToolpathLatheReferencePointViewModel>(section => ApproachReferencePoint = section));
            RegisterPropertyDestroyer(new System.Action<ToolpathLatheReferencePointViewModel>(section => RetractReferencePoint = section));
            RegisterPropertyDestroyer(new System.Action<ToolpathLatheOutputViewModel>(section => Output = section));
            RegisterPropertyDestroyer(new System.Action<ToolpathLatheCommentViewModel>(section => OperationComment = section));
            RegisterPropertyDestroyer(new System.Action<ToolpathLatheBAxisGeometryChainViewModel>(section => GeometryChains = section));
            RegisterPropertyDestroyer(new System.Action<ToolpathLatheStockToLeaveViewModel>(section => StockToLeave = section));
            RegisterPropertyDestroyer(new System.Action<ToolpathLatheLeadViewModel>(section => LeadIn = section));
            RegisterPropertyDestroyer(new System.Action<ToolpathLatheLeadViewModel>(section => LeadOut = section));
            RegisterPropertyDestroyer(new System.Action<ToolpathLatheBAxisBasicMotionControlViewModel>(section => BasicMotionControl = section));
            RegisterPropertyDestroyer(new System.Action<ToolpathLatheBAxisAdvancedMotionControlViewModel>(section => AdvancedMotionControl = section));
            RegisterPropertyDestroyer(new System.Action<ToolpathLatheStockClearanceViewModel>(section => StockClearance = section));
            RegisterPropertyDestroyer(new System.Action<ToolpathLatheBAxisStockRecognitionExpanderViewModel>(section => BAxisStockRecognitionExpander = section));
            RegisterPropertyDestroyer(new System.Action<ToolpathLatheStockUpdateViewModel>(section => StockUpdate = section));
            RegisterPropertyDestroyer(new System.Action<ToolpathLatheToolDisplayViewModel>(section => ToolDisplay = section));
        }

        /// <summary>
        /// Managed disposal and the finalizer path share this override. Only the managed path
        /// touches the native handles.
        /// </summary>
        protected override void Dispose(bool disposeManagedResources)
        {
            if (disposeManagedResources)
            {
                if (!m_IsDisposed)
                {
                    // Only records disposal. The release steps below run on every call that passes
                    // true.
                    m_IsDisposed = true;
                }

                // Base disposal runs while both native handles are still held, so anything it does
                // with the sections still has the native model available.
                base.Dispose(disposeManagedResources);
                // The model handle is emptied first. The observer handle is disposed next, and the
                // model handle object itself is disposed last.
                m_spNativeModel.reset();
                m_spModelObserverImpl.Dispose();
                m_spNativeModel.Dispose();
            }
            else
            {
                // When called without managed disposal, only the base class runs; the native
                // handles are left untouched.
                base.Dispose(disposeManagedResources);
            }
        }
    }
}
