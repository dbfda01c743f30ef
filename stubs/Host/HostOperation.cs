// Stand-in for the host program: an operation built in native memory with plain default values,
// and the host's own data behind its actions (picked points and chains, dialog result, defaults,
// shape categories). It frees everything it built.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public sealed unsafe class HostOperation : IDisposable
{
    private readonly List<IntPtr> m_Allocations = new List<IntPtr>();
    private readonly List<(IntPtr Block, int Size)> m_Blocks = new List<(IntPtr Block, int Size)>();
    private readonly List<byte[]> m_Defaults = new List<byte[]>();
    private GCHandle m_Handle;

    private HostOperation()
    {
        m_Handle = GCHandle.Alloc(this);
    }

    public static HostOperation From(IntPtr operation) => (HostOperation)GCHandle.FromIntPtr(operation).Target;

    public IToolpathLatheThreadCustomManager* ThreadManager { get; private set; }
    public IToolpathLatheBAxisManager* BAxisManager { get; private set; }

    /// <summary>The points a user picks on screen, in order; the example or a test queues them.</summary>
    public Queue<(double X, double Z)> PickedPoints { get; } = new Queue<(double X, double Z)>();
    public (double X, double Z) MachineHome { get; set; }
    public bool? DialogResult { get; private set; }
    public int HelpRequests { get; set; }
    /// <summary>The chains a user picks in the chain manager, in order; the example or a test queues them.</summary>
    public Queue<string> PickedChains { get; } = new Queue<string>();
    public List<string> Chains { get; } = new List<string>();
    public List<ShapeCategory> ShapeCategories { get; } = new List<ShapeCategory>();

    public (double X, double Z) PickPoint() => PickedPoints.Dequeue();

    /// <summary>How many of the operation's models have an observer attached.</summary>
    public int CountObservedModels()
    {
        int count = 0;
        foreach ((IntPtr block, int size) in m_Blocks)
            if (((ModelSubject*)block)->Observer != null)
                count++;
        return count;
    }

    public void Close(bool ok) => DialogResult = ok;

    /// <summary>Copies the current values of every model into the defaults.</summary>
    public void SaveDefaults()
    {
        m_Defaults.Clear();
        foreach ((IntPtr block, int size) in m_Blocks)
            m_Defaults.Add(new Span<byte>((byte*)block + sizeof(ModelSubject), size - sizeof(ModelSubject)).ToArray());
    }

    /// <summary>Copies the defaults back into every model, then notifies each model's observer.</summary>
    public void LoadDefaults()
    {
        for (int index = 0; index < m_Defaults.Count; index++)
            m_Defaults[index].CopyTo(new Span<byte>((byte*)m_Blocks[index].Block + sizeof(ModelSubject), m_Defaults[index].Length));
        foreach ((IntPtr block, int size) in m_Blocks)
            ((ModelSubject*)block)->Notify();
    }

    private T* New<T>() where T : unmanaged
    {
        T* block = (T*)NativeMemory.AllocZeroed((nuint)sizeof(T));
        m_Allocations.Add((IntPtr)block);
        m_Blocks.Add(((IntPtr)block, sizeof(T)));
        return block;
    }

    private T** Pointers<T>(params T*[] items) where T : unmanaged
    {
        T** array = (T**)NativeMemory.Alloc((nuint)(sizeof(T*) * items.Length));
        m_Allocations.Add((IntPtr)array);
        for (int index = 0; index < items.Length; index++)
            array[index] = items[index];
        return array;
    }

    private T* Values<T>(params T[] values) where T : unmanaged
    {
        T* array = (T*)NativeMemory.Alloc((nuint)(sizeof(T) * values.Length));
        m_Allocations.Add((IntPtr)array);
        values.CopyTo(new Span<T>(array, values.Length));
        return array;
    }

    private T* Editable<T, V>(V value) where T : unmanaged, IEditable<V>
    {
        T* editable = New<T>();
        editable->Value = value;
        editable->IsEnabled = true;
        editable->HasValue = true;
        return editable;
    }

    private IEditableDouble* Double(double value) => Editable<IEditableDouble, double>(value);
    private IEditableInt* Int(int value) => Editable<IEditableInt, int>(value);
    private IEditableBool* Bool(bool value) => Editable<IEditableBool, bool>(value);
    private IEditableString* String(string value) => Editable<IEditableString, string>(value);
    private T* Enum<T>(int value) where T : unmanaged, IEditable<int> => Editable<T, int>(value);

    private IToolpathLatheReferencePoint* ReferencePoint(double diameter, double z)
    {
        IToolpathLatheReferencePoint* point = New<IToolpathLatheReferencePoint>();
        point->Operation = GCHandle.ToIntPtr(m_Handle);
        point->Diameter = Double(diameter);
        point->ZPosition = Double(z);
        return point;
    }

    private IToolpathLatheOutput* Output()
    {
        IToolpathLatheOutput* output = New<IToolpathLatheOutput>();
        output->ForceToolChange = Bool(false);
        output->IsBatchProcessing = Bool(false);
        return output;
    }

    private IToolpathLatheComment* Comment()
    {
        IToolpathLatheComment* comment = New<IToolpathLatheComment>();
        comment->Comment = String(string.Empty);
        comment->OutputComment = Bool(false);
        return comment;
    }

    private IToolpathLatheAxisCombination* AxisCombination()
    {
        IToolpathLatheAxisCombination* combination = New<IToolpathLatheAxisCombination>();
        combination->Count = 2;
        return combination;
    }

    private IToolpathLatheSpindleOrigin* SpindleOrigin()
    {
        IToolpathLatheSpindleOrigin* origin = New<IToolpathLatheSpindleOrigin>();
        origin->Operation = GCHandle.ToIntPtr(m_Handle);
        origin->PlaneName = String("Top");
        origin->UseD = Bool(false);
        origin->D = Double(0.0);
        origin->Z = Double(0.0);
        origin->AssignWorkOffsetBy = Enum<IToolpathLatheSpindleOrigin.IEditableWorkOffsetMethod>(0);
        origin->WorkOffset = Int(0);
        origin->PlaneCount = 1;
        origin->PlaneID = 1;
        return origin;
    }

    private IToolpathLatheTool* Tool()
    {
        IToolpathLatheTool* tool = New<IToolpathLatheTool>();
        tool->ToolSlot = Int(1);
        tool->ToolCount = 3;
        return tool;
    }

    private IToolpathLatheFeedsAndSpeeds* FeedsAndSpeeds(double feedRate, int spindleSpeed)
    {
        IToolpathLatheFeedsAndSpeeds* feeds = New<IToolpathLatheFeedsAndSpeeds>();
        feeds->IsMetric = true;
        feeds->FeedRate = Double(feedRate);
        feeds->DefineFeedRateBy = Int(0);
        feeds->SpindleSpeed = Int(spindleSpeed);
        return feeds;
    }

    private IToolpathLatheStockToLeave* StockToLeave()
    {
        IToolpathLatheStockToLeave* stock = New<IToolpathLatheStockToLeave>();
        stock->X = Double(0.0);
        stock->Z = Double(0.0);
        stock->IsLocked = Bool(false);
        return stock;
    }

    private IToolpathLatheStockClearance* StockClearance()
    {
        IToolpathLatheStockClearance* clearance = New<IToolpathLatheStockClearance>();
        clearance->StockClearance = Double(2.0);
        return clearance;
    }

    private IToolpathLatheStockUpdate* StockUpdate()
    {
        IToolpathLatheStockUpdate* update = New<IToolpathLatheStockUpdate>();
        update->IsRegenerating = Bool(true);
        update->IsOverridingToolClearance = Bool(false);
        update->RapidMoves = Double(1.0);
        update->EntryExit = Double(0.5);
        return update;
    }

    private IToolpathLatheToolDisplay* ToolDisplay()
    {
        IToolpathLatheToolDisplay* display = New<IToolpathLatheToolDisplay>();
        display->Delay = Double(0.1);
        display->StepSize = Double(1.0);
        return display;
    }

    private IToolpathLatheCannedText* CannedText()
    {
        IToolpathLatheCannedText* text = New<IToolpathLatheCannedText>();
        text->OptionCount = 3;
        return text;
    }

    /// <summary>A custom thread operation: the manager with one model per page.</summary>
    public static HostOperation CreateCustomThread()
    {
        HostOperation op = new HostOperation();
        IntPtr handle = GCHandle.ToIntPtr(op.m_Handle);
        IToolpathLatheThreadCustomManager* m = op.New<IToolpathLatheThreadCustomManager>();
        m->Operation = handle;
        m->ApproachReferencePoint = op.ReferencePoint(100.0, 50.0);
        m->RetractReferencePoint = op.ReferencePoint(100.0, 50.0);
        m->Output = op.Output();
        m->OperationComment = op.Comment();
        m->AxisCombination = op.AxisCombination();
        m->SpindleOrigin = op.SpindleOrigin();
        m->ToolAngle = op.New<IToolpathLatheToolAngle>();
        m->ToolSelection = op.Tool();
        m->Coolant = op.New<IToolpathLatheCoolant>();
        m->Coolant->Count = 2;
        m->Coolant->States = op.Pointers(op.Int(0), op.Int(1));
        m->CannedTextCoolant = op.CannedText();
        m->ShapeCategories = op.New<IToolpathLatheThreadCustomShapeParametricCategoryCollection>();
        m->ShapeCategories->Operation = handle;
        m->ThreadOrientation = op.New<IToolpathLatheThreadOrientation>();
        m->ThreadOrientation->OrientThreadAt = op.Int(0);
        m->CrossCenterLineCut = op.Bool(false);

        IToolpathLatheThreadCustomShapeParametric* shape = m->ParametricShape = op.New<IToolpathLatheThreadCustomShapeParametric>();
        shape->Name = op.String("Shape");
        shape->ShapeStyle = op.Enum<IToolpathLatheThreadCustomShapeParametric.IEditableShapeStyle>(0);
        shape->Buttress = op.New<IToolpathLatheThreadCustomShapeParametricButtress>();
        shape->Buttress->LeftAngle = op.Double(45.0);
        shape->Buttress->RightAngle = op.Double(7.0);
        shape->Buttress->LeftTopRadius = op.Double(0.1);
        shape->Buttress->RightTopRadius = op.Double(0.1);
        shape->Buttress->LeftBottomRadius = op.Double(0.1);
        shape->Buttress->RightBottomRadius = op.Double(0.1);
        shape->Buttress->DepthOfThread = op.Double(1.0);
        shape->Buttress->BottomWidth = op.Double(0.5);
        shape->Rope = op.New<IToolpathLatheThreadCustomShapeParametricRope>();
        shape->Rope->TopRadius = op.Double(0.5);
        shape->Rope->BottomRadius = op.Double(0.5);
        shape->Rope->DepthOfThread = op.Double(1.0);
        shape->Rope->FlatTopWidth = op.Double(0.2);
        shape->Rope->FlatBottomWidth = op.Double(0.2);
        shape->Square = op.New<IToolpathLatheThreadCustomShapeParametricSquare>();
        shape->Square->Width = op.Double(1.0);
        shape->Square->Height = op.Double(1.0);
        shape->Trapezoidal = op.New<IToolpathLatheThreadCustomShapeParametricTrapezoidal>();
        shape->Trapezoidal->TopRadius = op.Double(0.1);
        shape->Trapezoidal->BottomRadius = op.Double(0.1);
        shape->Trapezoidal->DepthOfThread = op.Double(1.0);
        shape->Trapezoidal->TopWidth = op.Double(0.5);
        shape->Trapezoidal->BottomWidth = op.Double(1.0);

        IToolpathLatheThreadCustomRoughMotionControl* rough = m->RoughMotionControl = op.New<IToolpathLatheThreadCustomRoughMotionControl>();
        rough->FeedsAndSpeeds = op.FeedsAndSpeeds(0.2, 500);
        rough->Step = op.Double(0.1);
        rough->NumberOfDepthCuts = op.Int(5);
        rough->CutDepth = op.Double(0.2);
        rough->StockToLeave = op.StockToLeave();
        rough->CalculateStepBy = op.Enum<IToolpathLatheThreadCustomRoughMotionControl.IEditableStepMethod>(0);
        rough->NumberOfSteps = op.Int(4);
        rough->PercentOfToolWidth = op.Double(50.0);
        rough->CalculateCutDepthBy = op.Enum<IToolpathLatheThreadCustomRoughMotionControl.IEditableCutDepthMethod>(0);
        rough->MaxFirstPassStepdown = op.Double(0.5);
        IToolpathLatheThreadCustomFinishMotionControl* finish = m->FinishMotionControl = op.New<IToolpathLatheThreadCustomFinishMotionControl>();
        finish->FeedsAndSpeeds = op.FeedsAndSpeeds(0.1, 800);
        finish->Step = op.Double(0.05);
        finish->NumberOfDepthCuts = op.Int(1);
        finish->CutDepth = op.Double(0.05);
        finish->StockToLeave = op.StockToLeave();
        m->AccelerationClearance = op.New<IToolpathLatheThreadAccelerationClearance>();

        IToolpathLatheThreadOvercut* overcut = m->Overcut = op.New<IToolpathLatheThreadOvercut>();
        overcut->IsMetric = true;
        overcut->Overcut = op.Double(1.0);
        overcut->DefineOvercutBy = op.Enum<IToolpathLatheThreadOvercut.IEditableOvercutUnit>(0);
        IToolpathLatheThreadParameters* parameters = m->ThreadParameters = op.New<IToolpathLatheThreadParameters>();
        parameters->Operation = handle;
        parameters->StartPosition = op.Double(0.0);
        parameters->EndPosition = op.Double(-20.0);
        IToolpathLatheThreadMultiStart* multiStart = m->MultiStart = op.New<IToolpathLatheThreadMultiStart>();
        multiStart->NumberOfStarts = op.Int(1);
        multiStart->Pitch = op.Double(1.5);
        multiStart->Lead = op.Double(1.5);
        multiStart->BeforeNextStart = op.Enum<IToolpathLatheThreadMultiStart.IEditableStartAction>(0);
        multiStart->SetFirstStartAt = op.Enum<IToolpathLatheThreadMultiStart.IEditableStartPoint>(0);
        IToolpathLatheThreadRetractMotion* retract = m->RetractMotion = op.New<IToolpathLatheThreadRetractMotion>();
        retract->RetractUsing = op.Enum<IToolpathLatheThreadRetractMotion.IEditableRetractMethod>(0);
        retract->FeedRate = op.Double(0.5);
        retract->DefineFeedRateBy = op.Enum<IToolpathLatheThreadRetractMotion.IEditableFeedRateUnit>(0);
        IToolpathLatheThreadCustomToolCheckPosition* check = m->ToolCheckPosition = op.New<IToolpathLatheThreadCustomToolCheckPosition>();
        check->Operation = handle;
        check->IsUsingReferencePoints = op.Bool(false);
        check->D = op.Double(0.0);
        check->Z = op.Double(0.0);
        IToolpathLatheThreadCustomConditions* conditions = m->Conditions = op.New<IToolpathLatheThreadCustomConditions>();
        conditions->ApplyConditionsTo = op.Enum<IToolpathLatheThreadCustomConditions.IEditablePassMethod>(0);
        conditions->UseNumberOfRoughPasses = op.Bool(false);
        conditions->NumberOfRoughPasses = op.Int(1);
        conditions->IsInspectingEachCutDepth = op.Bool(false);
        conditions->UseNumberOfFinishPasses = op.Bool(false);
        conditions->NumberOfFinishPasses = op.Int(1);
        conditions->IsInspectingBetweenRoughAndFinish = op.Bool(false);
        conditions->IsInspectingEndOfOperation = op.Bool(false);
        m->ToolInspectionComment = op.Comment();
        m->StockClearance = op.StockClearance();
        m->StockUpdate = op.StockUpdate();
        m->CannedText = op.CannedText();
        IToolpathLatheMiscellaneousValues* misc = m->MiscellaneousValues = op.New<IToolpathLatheMiscellaneousValues>();
        misc->IntegerCount = 2;
        misc->Integers = op.Pointers(op.Int(0), op.Int(0));
        misc->RealCount = 2;
        misc->Reals = op.Pointers(op.Double(0.0), op.Double(0.0));
        misc->PostIntegers = op.Values(3, 1);
        misc->PostReals = op.Values(0.25, 2.0);
        misc->DefaultIntegers = op.Values(0, 0);
        misc->DefaultReals = op.Values(0.0, 0.0);
        m->ToolDisplay = op.ToolDisplay();
        op.ThreadManager = m;
        return op;
    }

    /// <summary>A B-axis contour operation: the manager with one model per section.</summary>
    public static HostOperation CreateBAxis()
    {
        HostOperation op = new HostOperation();
        IntPtr handle = GCHandle.ToIntPtr(op.m_Handle);
        IToolpathLatheBAxisManager* m = op.New<IToolpathLatheBAxisManager>();
        m->Operation = handle;
        m->AxisCombination = op.AxisCombination();
        m->SpindleOrigin = op.SpindleOrigin();
        m->ToolSelection = op.Tool();
        m->FeedsAndSpeeds = op.FeedsAndSpeeds(0.15, 600);
        m->MaxSpindleSpeed = op.Int(3000);
        m->ApproachReferencePoint = op.ReferencePoint(120.0, 60.0);
        m->RetractReferencePoint = op.ReferencePoint(120.0, 60.0);
        m->Output = op.Output();
        m->OperationComment = op.Comment();
        IToolpathLatheBAxisGeometryChain* chain = m->GeometryChains = op.New<IToolpathLatheBAxisGeometryChain>();
        chain->Operation = handle;
        chain->CompensateChainsTo = op.Enum<IToolpathLatheBAxisGeometryChain.IEditableCompensationDirection>(0);
        chain->SelectedChainName = op.String(string.Empty);
        m->StockToLeave = op.StockToLeave();
        m->LeadIn = op.Lead();
        m->LeadOut = op.Lead();
        IToolpathLatheBAxisBasicMotionControl* basic = m->BasicMotionControl = op.New<IToolpathLatheBAxisBasicMotionControl>();
        basic->Operation = handle;
        basic->ToolAngle = op.New<IToolpathLatheToolAngle>();
        basic->MinToolAngle = op.Double(-90.0);
        basic->MaxToolAngle = op.Double(90.0);
        basic->ToolOffsetAngle = op.Double(0.0);
        basic->DefineToolAxisControlBy = op.Enum<IToolpathLatheBAxisBasicMotionControl.IEditableToolAxisControlMethod>(1);
        IToolpathLatheBAxisAdvancedMotionControl* advanced = m->AdvancedMotionControl = op.New<IToolpathLatheBAxisAdvancedMotionControl>();
        advanced->CutTolerance = op.Double(0.01);
        advanced->MaxDistanceBetweenPoints = op.Double(1.0);
        advanced->MaxAngleStep = op.Double(5.0);
        advanced->HolderClearance = op.Double(1.0);
        advanced->UserDefinedMaxInsertDepth = op.Double(2.0);
        advanced->MaximumInsertDepthType = op.Enum<IToolpathLatheBAxisAdvancedMotionControl.IEditableMaxInsertDepthType>(0);
        m->StockClearance = op.StockClearance();
        m->StockUpdate = op.StockUpdate();
        m->ToolDisplay = op.ToolDisplay();
        op.BAxisManager = m;
        return op;
    }

    private IToolpathLatheLead* Lead()
    {
        IToolpathLatheLead* lead = New<IToolpathLatheLead>();
        lead->IsMetric = true;
        lead->VectorIsEnabled = Bool(true);
        lead->LeadDirectionAngle = Double(45.0);
        lead->LeadLength = Double(1.0);
        lead->LeadAngleResolution = Double(1.0);
        lead->LeadFeedRateType = Enum<IToolpathLatheLead.IEditableFeedRateType>(0);
        lead->UserDefinedFeedRate = Double(0.1);
        lead->UserDefinedFeedRateCalculationType = Enum<IToolpathLatheLead.IEditableFeedRateUnit>(0);
        lead->ExtendOrShortenContourIsEnabled = Bool(false);
        lead->LeadContourModificationType = Enum<IToolpathLatheLead.IEditableContourModificationType>(0);
        lead->ExtendOrShortenContourDistance = Double(0.0);
        return lead;
    }

    public void Dispose()
    {
        foreach (IntPtr allocation in m_Allocations)
            NativeMemory.Free((void*)allocation);
        m_Allocations.Clear();
        m_Blocks.Clear();
        if (m_Handle.IsAllocated)
            m_Handle.Free();
    }
}

/// <summary>A shape category of the host: its name and the presets saved in it.</summary>
public sealed class ShapeCategory
{
    public string Name { get; set; }
    public List<ShapePreset> Presets { get; } = new List<ShapePreset>();
}

/// <summary>A saved parametric shape: its name and style.</summary>
public sealed unsafe class ShapePreset
{
    public ShapePreset(string name, IToolpathLatheThreadCustomShapeParametric* shape)
    {
        Name = name;
        Style = shape->ShapeStyle->Value;
    }
    public string Name { get; }
    public int Style { get; }
}
