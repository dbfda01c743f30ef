// Stand-in for the host program: its native models, each starting with a ModelSubject. A model
// holds pointers to its sub-models and editables, and the actions that our view models call; an
// action does the plain thing on the model's own data. Enum values are kept as int.
using System;

/// <summary>
/// Unmanaged structs, each beginning with a ModelSubject, link to their sub-models and editables
/// through raw pointers; property setters store the value and then call Subject.Notify, while plain
/// fields such as Count or ChangeAtZ change without notice unless the action notifies itself.
/// Actions that need the operation resolve the IntPtr with HostOperation.From to close it, count
/// help requests, save or load defaults, read machine home, dequeue a picked chain or pick a point.
/// A picked X is doubled into a diameter, so X 1.5 gives 3.0. Category actions edit the operation's
/// ShapeCategories list in place.
/// </summary>
public unsafe struct IToolpathLatheThreadCustomManager
{
    public ModelSubject Subject;
    public IntPtr Operation;
    public bool IsMillTurnMachine;
    public bool IsUsingCoolantFromPost;
    public IToolpathLatheReferencePoint* ApproachReferencePoint;
    public IToolpathLatheReferencePoint* RetractReferencePoint;
    public IToolpathLatheOutput* Output;
    public IToolpathLatheComment* OperationComment;
    public IToolpathLatheAxisCombination* AxisCombination;
    public IToolpathLatheSpindleOrigin* SpindleOrigin;
    public IToolpathLatheToolAngle* ToolAngle;
    public IToolpathLatheTool* ToolSelection;
    public IToolpathLatheCoolant* Coolant;
    public IToolpathLatheCannedText* CannedTextCoolant;
    public IToolpathLatheThreadCustomShapeParametricCategoryCollection* ShapeCategories;
    public IToolpathLatheThreadOrientation* ThreadOrientation;
    public IEditableBool* CrossCenterLineCut;
    public IToolpathLatheThreadCustomShapeParametric* ParametricShape;
    public IToolpathLatheThreadCustomRoughMotionControl* RoughMotionControl;
    public IToolpathLatheThreadCustomFinishMotionControl* FinishMotionControl;
    public IToolpathLatheThreadAccelerationClearance* AccelerationClearance;
    public IToolpathLatheThreadOvercut* Overcut;
    public IToolpathLatheThreadParameters* ThreadParameters;
    public IToolpathLatheThreadMultiStart* MultiStart;
    public IToolpathLatheThreadRetractMotion* RetractMotion;
    public IToolpathLatheThreadCustomToolCheckPosition* ToolCheckPosition;
    public IToolpathLatheThreadCustomConditions* Conditions;
    public IToolpathLatheComment* ToolInspectionComment;
    public IToolpathLatheStockClearance* StockClearance;
    public IToolpathLatheStockUpdate* StockUpdate;
    public IToolpathLatheCannedText* CannedText;
    public IToolpathLatheMiscellaneousValues* MiscellaneousValues;
    public IToolpathLatheToolDisplay* ToolDisplay;
    public void OK() => HostOperation.From(Operation).Close(true);
    public void Cancel() => HostOperation.From(Operation).Close(false);
    public void Help() => HostOperation.From(Operation).HelpRequests++;
    public void SaveDefaults() => HostOperation.From(Operation).SaveDefaults();
    public void LoadDefaults() => HostOperation.From(Operation).LoadDefaults();
}

public unsafe struct IToolpathLatheBAxisManager
{
    public ModelSubject Subject;
    public IntPtr Operation;
    public IToolpathLatheAxisCombination* AxisCombination;
    public IToolpathLatheSpindleOrigin* SpindleOrigin;
    public IToolpathLatheTool* ToolSelection;
    public IToolpathLatheFeedsAndSpeeds* FeedsAndSpeeds;
    public IEditableInt* MaxSpindleSpeed;
    public IToolpathLatheReferencePoint* ApproachReferencePoint;
    public IToolpathLatheReferencePoint* RetractReferencePoint;
    public IToolpathLatheOutput* Output;
    public IToolpathLatheComment* OperationComment;
    public IToolpathLatheBAxisGeometryChain* GeometryChains;
    public IToolpathLatheStockToLeave* StockToLeave;
    public IToolpathLatheLead* LeadIn;
    public IToolpathLatheLead* LeadOut;
    public IToolpathLatheBAxisBasicMotionControl* BasicMotionControl;
    public IToolpathLatheBAxisAdvancedMotionControl* AdvancedMotionControl;
    public IToolpathLatheStockClearance* StockClearance;
    public IToolpathLatheStockUpdate* StockUpdate;
    public IToolpathLatheToolDisplay* ToolDisplay;
    public void SaveDefaults() => HostOperation.From(Operation).SaveDefaults();
    public void LoadDefaults() => HostOperation.From(Operation).LoadDefaults();
}

public unsafe struct IToolpathLatheReferencePoint
{
    public ModelSubject Subject;
    public IntPtr Operation;
    public IEditableDouble* Diameter;
    public IEditableDouble* ZPosition;
    private int m_SetReferencePointIn;
    public int SetReferencePointIn { get => m_SetReferencePointIn; set { m_SetReferencePointIn = value; Subject.Notify(); } }
    private int m_PositionPointBy;
    public int PositionPointBy { get => m_PositionPointBy; set { m_PositionPointBy = value; Subject.Notify(); } }
    public void SelectFromScreen()
    {
        (double X, double Z) point = HostOperation.From(Operation).PickPoint();
        Diameter->Value = 2 * point.X;
        ZPosition->Value = point.Z;
    }
    public void SelectFromMachine()
    {
        (double X, double Z) home = HostOperation.From(Operation).MachineHome;
        Diameter->Value = 2 * home.X;
        ZPosition->Value = home.Z;
    }
    public void CopyTo(IToolpathLatheReferencePoint* other)
    {
        other->Diameter->Value = Diameter->Value;
        other->ZPosition->Value = ZPosition->Value;
        other->SetReferencePointIn = SetReferencePointIn;
        other->PositionPointBy = PositionPointBy;
    }
}

public unsafe struct IToolpathLatheOutput
{
    public ModelSubject Subject;
    public IEditableBool* ForceToolChange;
    public IEditableBool* IsBatchProcessing;
}

public unsafe struct IToolpathLatheComment
{
    public ModelSubject Subject;
    public IEditableString* Comment;
    public IEditableBool* OutputComment;
}

public unsafe struct IToolpathLatheAxisCombination
{
    public ModelSubject Subject;
    public int Count;
}

public unsafe struct IToolpathLatheSpindleOrigin
{
    public ModelSubject Subject;
    public IntPtr Operation;
    public IEditableString* PlaneName;
    public IEditableBool* UseD;
    public IEditableDouble* D;
    public IEditableDouble* Z;
    public IEditableWorkOffsetMethod* AssignWorkOffsetBy;
    public IEditableInt* WorkOffset;
    private int m_EnterDisplayDataBy;
    public int EnterDisplayDataBy { get => m_EnterDisplayDataBy; set { m_EnterDisplayDataBy = value; Subject.Notify(); } }
    private int m_PlaneID;
    public int PlaneID { get => m_PlaneID; set { m_PlaneID = value; Subject.Notify(); } }
    public int PlaneCount;
    public void AddPlane()
    {
        PlaneCount++;
        PlaneID = PlaneCount;
    }
    public void SelectOrigin()
    {
        (double X, double Z) point = HostOperation.From(Operation).PickPoint();
        D->Value = 2 * point.X;
        Z->Value = point.Z;
    }

    public struct IEditableWorkOffsetMethod : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled, m_IsHardLocked, m_IsSoftLocked, m_HasValue;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get => m_IsHardLocked; set { m_IsHardLocked = value; Subject.Notify(); } }
        public bool IsSoftLocked { get => m_IsSoftLocked; set { m_IsSoftLocked = value; Subject.Notify(); } }
        public bool HasValue { get => m_HasValue; set { m_HasValue = value; Subject.Notify(); } }
    }
}

public unsafe struct IToolpathLatheToolAngle
{
    public ModelSubject Subject;
}

public unsafe struct IToolpathLatheTool
{
    public ModelSubject Subject;
    public IEditableInt* ToolSlot;
    private int m_ToolCount;
    public int ToolCount { get => m_ToolCount; set { m_ToolCount = value; Subject.Notify(); } }
    private int m_EditedTool;
    public int EditedTool { get => m_EditedTool; set { m_EditedTool = value; Subject.Notify(); } }
    private int m_InsertDefinition;
    public int InsertDefinition { get => m_InsertDefinition; set { m_InsertDefinition = value; Subject.Notify(); } }
    public void SelectLibraryTool() => AddTool();
    public void CreateNewTool() => AddTool();
    public void CreateNew3DTool() => AddTool();
    public void EditTool() => EditedTool = ToolSlot->Value;
    public void SelectInsertDefinition() => InsertDefinition = ToolSlot->Value;
    private void AddTool()
    {
        ToolCount++;
        ToolSlot->Value = ToolCount;
    }
}

public unsafe struct IToolpathLatheCoolant
{
    public ModelSubject Subject;
    public int Count;
    public IEditableInt** States;
}

public unsafe struct IToolpathLatheCannedText
{
    public ModelSubject Subject;
    public int Count;
    public int OptionCount;
    public void AddCannedText() { Count++; Subject.Notify(); }
    public void RemoveCannedText() { if (Count > 0) Count--; Subject.Notify(); }
}

public unsafe struct IToolpathLatheMiscellaneousValues
{
    public ModelSubject Subject;
    public int IntegerCount;
    public IEditableInt** Integers;
    public int RealCount;
    public IEditableDouble** Reals;
    public int* PostIntegers, DefaultIntegers;
    public double* PostReals, DefaultReals;
    public void SetToPostValues() => CopyIn(PostIntegers, PostReals);
    public void SetToOperationDefaults() => CopyIn(DefaultIntegers, DefaultReals);

    private void CopyIn(int* integers, double* reals)
    {
        for (int index = 0; index < IntegerCount; index++)
            Integers[index]->Value = integers[index];
        for (int index = 0; index < RealCount; index++)
            Reals[index]->Value = reals[index];
        Subject.Notify();
    }
}

public unsafe struct IToolpathLatheThreadOrientation
{
    public ModelSubject Subject;
    public IEditableInt* OrientThreadAt;
}

public unsafe struct IToolpathLatheThreadCustomShapeParametric
{
    public ModelSubject Subject;
    public IEditableString* Name;
    public IEditableShapeStyle* ShapeStyle;
    public IToolpathLatheThreadCustomShapeParametricButtress* Buttress;
    public IToolpathLatheThreadCustomShapeParametricRope* Rope;
    public IToolpathLatheThreadCustomShapeParametricSquare* Square;
    public IToolpathLatheThreadCustomShapeParametricTrapezoidal* Trapezoidal;

    public struct IEditableShapeStyle : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled, m_IsHardLocked, m_IsSoftLocked, m_HasValue;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get => m_IsHardLocked; set { m_IsHardLocked = value; Subject.Notify(); } }
        public bool IsSoftLocked { get => m_IsSoftLocked; set { m_IsSoftLocked = value; Subject.Notify(); } }
        public bool HasValue { get => m_HasValue; set { m_HasValue = value; Subject.Notify(); } }
    }
}

public unsafe struct IToolpathLatheThreadCustomShapeParametricButtress
{
    public ModelSubject Subject;
    public IEditableDouble* LeftAngle;
    public IEditableDouble* RightAngle;
    public IEditableDouble* LeftTopRadius;
    public IEditableDouble* RightTopRadius;
    public IEditableDouble* LeftBottomRadius;
    public IEditableDouble* RightBottomRadius;
    public IEditableDouble* DepthOfThread;
    public IEditableDouble* BottomWidth;
}

public unsafe struct IToolpathLatheThreadCustomShapeParametricRope
{
    public ModelSubject Subject;
    public IEditableDouble* TopRadius;
    public IEditableDouble* BottomRadius;
    public IEditableDouble* DepthOfThread;
    public IEditableDouble* FlatTopWidth;
    public IEditableDouble* FlatBottomWidth;
}

public unsafe struct IToolpathLatheThreadCustomShapeParametricSquare
{
    public ModelSubject Subject;
    public IEditableDouble* Width;
    public IEditableDouble* Height;
}

public unsafe struct IToolpathLatheThreadCustomShapeParametricTrapezoidal
{
    public ModelSubject Subject;
    public IEditableDouble* TopRadius;
    public IEditableDouble* BottomRadius;
    public IEditableDouble* DepthOfThread;
    public IEditableDouble* TopWidth;
    public IEditableDouble* BottomWidth;
}

public unsafe struct IToolpathLatheFeedsAndSpeeds
{
    public ModelSubject Subject;
    public bool IsMetric;
    public IEditableDouble* FeedRate;
    public IEditableInt* DefineFeedRateBy;
    public IEditableInt* SpindleSpeed;
}

public unsafe struct IToolpathLatheStockToLeave
{
    public ModelSubject Subject;
    public IEditableDouble* X;
    public IEditableDouble* Z;
    public IEditableBool* IsLocked;
}

public unsafe struct IToolpathLatheThreadCustomRoughMotionControl
{
    public ModelSubject Subject;
    public IToolpathLatheFeedsAndSpeeds* FeedsAndSpeeds;
    public IEditableDouble* Step;
    public IEditableInt* NumberOfDepthCuts;
    public IEditableDouble* CutDepth;
    public IToolpathLatheStockToLeave* StockToLeave;
    public IEditableStepMethod* CalculateStepBy;
    public IEditableInt* NumberOfSteps;
    public IEditableDouble* PercentOfToolWidth;
    public IEditableCutDepthMethod* CalculateCutDepthBy;
    public IEditableDouble* MaxFirstPassStepdown;

    public struct IEditableCutDepthMethod : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled, m_IsHardLocked, m_IsSoftLocked, m_HasValue;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get => m_IsHardLocked; set { m_IsHardLocked = value; Subject.Notify(); } }
        public bool IsSoftLocked { get => m_IsSoftLocked; set { m_IsSoftLocked = value; Subject.Notify(); } }
        public bool HasValue { get => m_HasValue; set { m_HasValue = value; Subject.Notify(); } }
    }

    public struct IEditableStepMethod : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled, m_IsHardLocked, m_IsSoftLocked, m_HasValue;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get => m_IsHardLocked; set { m_IsHardLocked = value; Subject.Notify(); } }
        public bool IsSoftLocked { get => m_IsSoftLocked; set { m_IsSoftLocked = value; Subject.Notify(); } }
        public bool HasValue { get => m_HasValue; set { m_HasValue = value; Subject.Notify(); } }
    }
}

public unsafe struct IToolpathLatheThreadCustomFinishMotionControl
{
    public ModelSubject Subject;
    public IToolpathLatheFeedsAndSpeeds* FeedsAndSpeeds;
    public IEditableDouble* Step;
    public IEditableInt* NumberOfDepthCuts;
    public IEditableDouble* CutDepth;
    public IToolpathLatheStockToLeave* StockToLeave;
}

public unsafe struct IToolpathLatheThreadAccelerationClearance
{
    public ModelSubject Subject;

    public struct IEditableClearanceMethod : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled, m_IsHardLocked, m_IsSoftLocked, m_HasValue;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get => m_IsHardLocked; set { m_IsHardLocked = value; Subject.Notify(); } }
        public bool IsSoftLocked { get => m_IsSoftLocked; set { m_IsSoftLocked = value; Subject.Notify(); } }
        public bool HasValue { get => m_HasValue; set { m_HasValue = value; Subject.Notify(); } }
    }
}

public unsafe struct IToolpathLatheThreadOvercut
{
    public ModelSubject Subject;
    public bool IsMetric;
    public IEditableDouble* Overcut;
    public IEditableOvercutUnit* DefineOvercutBy;

    public struct IEditableOvercutUnit : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled, m_IsHardLocked, m_IsSoftLocked, m_HasValue;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get => m_IsHardLocked; set { m_IsHardLocked = value; Subject.Notify(); } }
        public bool IsSoftLocked { get => m_IsSoftLocked; set { m_IsSoftLocked = value; Subject.Notify(); } }
        public bool HasValue { get => m_HasValue; set { m_HasValue = value; Subject.Notify(); } }
    }
}

public unsafe struct IToolpathLatheThreadParameters
{
    public ModelSubject Subject;
    public IntPtr Operation;
    public IEditableDouble* StartPosition;
    public IEditableDouble* EndPosition;
    public void SelectStartPosition() => StartPosition->Value = HostOperation.From(Operation).PickPoint().Z;
    public void SelectEndPosition() => EndPosition->Value = HostOperation.From(Operation).PickPoint().Z;
}

public unsafe struct IToolpathLatheThreadMultiStart
{
    public ModelSubject Subject;
    public IEditableInt* NumberOfStarts;
    public IEditableDouble* Pitch;
    public IEditableDouble* Lead;
    public IEditableStartAction* BeforeNextStart;
    public IEditableStartPoint* SetFirstStartAt;

    public struct IEditableStartAction : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled, m_IsHardLocked, m_IsSoftLocked, m_HasValue;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get => m_IsHardLocked; set { m_IsHardLocked = value; Subject.Notify(); } }
        public bool IsSoftLocked { get => m_IsSoftLocked; set { m_IsSoftLocked = value; Subject.Notify(); } }
        public bool HasValue { get => m_HasValue; set { m_HasValue = value; Subject.Notify(); } }
    }

    public struct IEditableStartPoint : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled, m_IsHardLocked, m_IsSoftLocked, m_HasValue;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get => m_IsHardLocked; set { m_IsHardLocked = value; Subject.Notify(); } }
        public bool IsSoftLocked { get => m_IsSoftLocked; set { m_IsSoftLocked = value; Subject.Notify(); } }
        public bool HasValue { get => m_HasValue; set { m_HasValue = value; Subject.Notify(); } }
    }
}

public unsafe struct IToolpathLatheThreadRetractMotion
{
    public ModelSubject Subject;
    public IEditableRetractMethod* RetractUsing;
    public IEditableDouble* FeedRate;
    public IEditableFeedRateUnit* DefineFeedRateBy;

    public struct IEditableFeedRateUnit : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled, m_IsHardLocked, m_IsSoftLocked, m_HasValue;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get => m_IsHardLocked; set { m_IsHardLocked = value; Subject.Notify(); } }
        public bool IsSoftLocked { get => m_IsSoftLocked; set { m_IsSoftLocked = value; Subject.Notify(); } }
        public bool HasValue { get => m_HasValue; set { m_HasValue = value; Subject.Notify(); } }
    }

    public struct IEditableRetractMethod : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled, m_IsHardLocked, m_IsSoftLocked, m_HasValue;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get => m_IsHardLocked; set { m_IsHardLocked = value; Subject.Notify(); } }
        public bool IsSoftLocked { get => m_IsSoftLocked; set { m_IsSoftLocked = value; Subject.Notify(); } }
        public bool HasValue { get => m_HasValue; set { m_HasValue = value; Subject.Notify(); } }
    }
}

public unsafe struct IToolpathLatheThreadCustomToolCheckPosition
{
    public ModelSubject Subject;
    public IntPtr Operation;
    public IEditableBool* IsUsingReferencePoints;
    public IEditableDouble* D;
    public IEditableDouble* Z;
    private int m_InspectToolAt;
    public int InspectToolAt { get => m_InspectToolAt; set { m_InspectToolAt = value; Subject.Notify(); } }
    private int m_DefineCoordinateIn;
    public int DefineCoordinateIn { get => m_DefineCoordinateIn; set { m_DefineCoordinateIn = value; Subject.Notify(); } }
    private int m_PositionCoordinateBy;
    public int PositionCoordinateBy { get => m_PositionCoordinateBy; set { m_PositionCoordinateBy = value; Subject.Notify(); } }
    public void SelectToolCheckPosition()
    {
        (double X, double Z) point = HostOperation.From(Operation).PickPoint();
        D->Value = 2 * point.X;
        Z->Value = point.Z;
    }
}

public unsafe struct IToolpathLatheThreadCustomConditions
{
    public ModelSubject Subject;
    public IEditablePassMethod* ApplyConditionsTo;
    public IEditableBool* UseNumberOfRoughPasses;
    public IEditableInt* NumberOfRoughPasses;
    public IEditableBool* IsInspectingEachCutDepth;
    public IEditableBool* UseNumberOfFinishPasses;
    public IEditableInt* NumberOfFinishPasses;
    public IEditableBool* IsInspectingBetweenRoughAndFinish;
    public IEditableBool* IsInspectingEndOfOperation;

    public struct IEditablePassMethod : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled, m_IsHardLocked, m_IsSoftLocked, m_HasValue;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get => m_IsHardLocked; set { m_IsHardLocked = value; Subject.Notify(); } }
        public bool IsSoftLocked { get => m_IsSoftLocked; set { m_IsSoftLocked = value; Subject.Notify(); } }
        public bool HasValue { get => m_HasValue; set { m_HasValue = value; Subject.Notify(); } }
    }
}

public unsafe struct IToolpathLatheStockClearance
{
    public ModelSubject Subject;
    public IEditableDouble* StockClearance;
}

public unsafe struct IToolpathLatheStockUpdate
{
    public ModelSubject Subject;
    public IEditableBool* IsRegenerating;
    public IEditableBool* IsOverridingToolClearance;
    public IEditableDouble* RapidMoves;
    public IEditableDouble* EntryExit;
}

public unsafe struct IToolpathLatheToolDisplay
{
    public ModelSubject Subject;
    public IEditableDouble* Delay;
    public IEditableDouble* StepSize;
    private int m_GenerateDisplayBy;
    public int GenerateDisplayBy { get => m_GenerateDisplayBy; set { m_GenerateDisplayBy = value; Subject.Notify(); } }
    private int m_DisplayToolBy;
    public int DisplayToolBy { get => m_DisplayToolBy; set { m_DisplayToolBy = value; Subject.Notify(); } }
}

public unsafe struct IToolpathLatheBAxisGeometryChain
{
    public ModelSubject Subject;
    public IntPtr Operation;
    public IEditableCompensationDirection* CompensateChainsTo;
    public IEditableString* SelectedChainName;
    private bool m_IsHighlighted;
    public bool IsHighlighted { get => m_IsHighlighted; set { m_IsHighlighted = value; Subject.Notify(); } }
    public double ChangeAtZ;
    public int ChainCount => HostOperation.From(Operation).Chains.Count;
    public string GetChainName(int index) => HostOperation.From(Operation).Chains[index];
    public void ChainManager()
    {
        HostOperation operation = HostOperation.From(Operation);
        string chain = operation.PickedChains.Dequeue();
        operation.Chains.Add(chain);
        SelectedChainName->Value = chain;
    }
    public void ChangeAtPoint()
    {
        ChangeAtZ = HostOperation.From(Operation).PickPoint().Z;
        Subject.Notify();
    }
    public void ChainGotFocus() => IsHighlighted = true;
    public void ChainLostFocus() => IsHighlighted = false;

    public struct IEditableCompensationDirection : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled, m_IsHardLocked, m_IsSoftLocked, m_HasValue;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get => m_IsHardLocked; set { m_IsHardLocked = value; Subject.Notify(); } }
        public bool IsSoftLocked { get => m_IsSoftLocked; set { m_IsSoftLocked = value; Subject.Notify(); } }
        public bool HasValue { get => m_HasValue; set { m_HasValue = value; Subject.Notify(); } }
    }
}

public unsafe struct IToolpathLatheBAxisBasicMotionControl
{
    public ModelSubject Subject;
    public IntPtr Operation;
    public IToolpathLatheToolAngle* ToolAngle;
    public IEditableDouble* MinToolAngle;
    public IEditableDouble* MaxToolAngle;
    public IEditableDouble* ToolOffsetAngle;
    public IEditableToolAxisControlMethod* DefineToolAxisControlBy;
    private int m_EntityCount;
    public int EntityCount { get => m_EntityCount; set { m_EntityCount = value; Subject.Notify(); } }
    public double AxisVectorX;
    public double AxisVectorZ;
    public void EditAxisControlVector()
    {
        (double X, double Z) point = HostOperation.From(Operation).PickPoint();
        AxisVectorX = point.X;
        AxisVectorZ = point.Z;
        Subject.Notify();
    }
    public void ModifySelection() => EntityCount++;
    public void ReselectAll() => EntityCount = 0;

    public struct IEditableToolAxisControlMethod : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled, m_IsHardLocked, m_IsSoftLocked, m_HasValue;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get => m_IsHardLocked; set { m_IsHardLocked = value; Subject.Notify(); } }
        public bool IsSoftLocked { get => m_IsSoftLocked; set { m_IsSoftLocked = value; Subject.Notify(); } }
        public bool HasValue { get => m_HasValue; set { m_HasValue = value; Subject.Notify(); } }
    }
}

public unsafe struct IToolpathLatheBAxisAdvancedMotionControl
{
    public ModelSubject Subject;
    public IEditableDouble* CutTolerance;
    public IEditableDouble* MaxDistanceBetweenPoints;
    public IEditableDouble* MaxAngleStep;
    public IEditableDouble* HolderClearance;
    public IEditableDouble* UserDefinedMaxInsertDepth;
    public IEditableMaxInsertDepthType* MaximumInsertDepthType;
    private int m_ManualEdits;
    public int ManualEdits { get => m_ManualEdits; set { m_ManualEdits = value; Subject.Notify(); } }
    private int m_Previews;
    public int Previews { get => m_Previews; set { m_Previews = value; Subject.Notify(); } }
    public void ManualEditInsertDepth() => ManualEdits++;
    public void PreviewInsertDepth() => Previews++;

    public struct IEditableMaxInsertDepthType : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled, m_IsHardLocked, m_IsSoftLocked, m_HasValue;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get => m_IsHardLocked; set { m_IsHardLocked = value; Subject.Notify(); } }
        public bool IsSoftLocked { get => m_IsSoftLocked; set { m_IsSoftLocked = value; Subject.Notify(); } }
        public bool HasValue { get => m_HasValue; set { m_HasValue = value; Subject.Notify(); } }
    }
}

public unsafe struct IToolpathLatheLead
{
    public ModelSubject Subject;
    public bool IsMetric;
    public IEditableBool* VectorIsEnabled;
    public IEditableDouble* LeadDirectionAngle;
    public IEditableDouble* LeadLength;
    public IEditableDouble* LeadAngleResolution;
    public IEditableFeedRateType* LeadFeedRateType;
    public IEditableDouble* UserDefinedFeedRate;
    public IEditableFeedRateUnit* UserDefinedFeedRateCalculationType;
    public IEditableBool* ExtendOrShortenContourIsEnabled;
    public IEditableContourModificationType* LeadContourModificationType;
    public IEditableDouble* ExtendOrShortenContourDistance;

    public struct IEditableContourModificationType : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled, m_IsHardLocked, m_IsSoftLocked, m_HasValue;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get => m_IsHardLocked; set { m_IsHardLocked = value; Subject.Notify(); } }
        public bool IsSoftLocked { get => m_IsSoftLocked; set { m_IsSoftLocked = value; Subject.Notify(); } }
        public bool HasValue { get => m_HasValue; set { m_HasValue = value; Subject.Notify(); } }
    }

    public struct IEditableFeedRateType : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled, m_IsHardLocked, m_IsSoftLocked, m_HasValue;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get => m_IsHardLocked; set { m_IsHardLocked = value; Subject.Notify(); } }
        public bool IsSoftLocked { get => m_IsSoftLocked; set { m_IsSoftLocked = value; Subject.Notify(); } }
        public bool HasValue { get => m_HasValue; set { m_HasValue = value; Subject.Notify(); } }
    }

    public struct IEditableFeedRateUnit : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled, m_IsHardLocked, m_IsSoftLocked, m_HasValue;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get => m_IsHardLocked; set { m_IsHardLocked = value; Subject.Notify(); } }
        public bool IsSoftLocked { get => m_IsSoftLocked; set { m_IsSoftLocked = value; Subject.Notify(); } }
        public bool HasValue { get => m_HasValue; set { m_HasValue = value; Subject.Notify(); } }
    }
}

public unsafe struct IToolpathLatheThreadCustomShapeParametricCategoryCollection
{
    public ModelSubject Subject;
    public IntPtr Operation;
    private System.Collections.Generic.List<ShapeCategory> Categories => HostOperation.From(Operation).ShapeCategories;
    public int Count => Categories.Count;
    public string GetName(int index) => Categories[index].Name;
    public void Add(string name) { Categories.Add(new ShapeCategory { Name = name }); Subject.Notify(); }
    public void Rename(int index, string name) { Categories[index].Name = name; Subject.Notify(); }
    public void Remove(int index) { Categories.RemoveAt(index); Subject.Notify(); }
    public void AddPreset(int index, string name, IToolpathLatheThreadCustomShapeParametric* shape)
    {
        Categories[index].Presets.Add(new ShapePreset(name, shape));
        Subject.Notify();
    }
}
