// Stand-in for the host program: its native models, each starting with a ModelSubject.

public unsafe struct IToolpathLatheBAxisAdvancedMotionControl
{
    public ModelSubject Subject;

    public struct IEditableMaxInsertDepthType
    {
        public ModelSubject Subject;
    }
}

public unsafe struct IToolpathLatheBAxisBasicMotionControl
{
    public ModelSubject Subject;

    public struct IEditableToolAxisControlMethod
    {
        public ModelSubject Subject;
    }
}

public unsafe struct IToolpathLatheBAxisGeometryChain
{
    public ModelSubject Subject;

    public struct IEditableCompensationDirection
    {
        public ModelSubject Subject;
    }
}

public unsafe struct IToolpathLatheBAxisManager
{
    public ModelSubject Subject;
}

public unsafe struct IToolpathLatheLead
{
    public ModelSubject Subject;

    public struct IEditableContourModificationType
    {
        public ModelSubject Subject;
    }

    public struct IEditableFeedRateType
    {
        public ModelSubject Subject;
    }

    public struct IEditableFeedRateUnit
    {
        public ModelSubject Subject;
    }
}

public unsafe struct IToolpathLatheOutput
{
    public ModelSubject Subject;
}

public unsafe struct IToolpathLatheSpindleOrigin
{
    public ModelSubject Subject;

    public struct IEditableWorkOffsetMethod
    {
        public ModelSubject Subject;
    }
}

public unsafe struct IToolpathLatheStockClearance
{
    public ModelSubject Subject;
}

public unsafe struct IToolpathLatheStockToLeave
{
    public ModelSubject Subject;
}

public unsafe struct IToolpathLatheStockUpdate
{
    public ModelSubject Subject;
}

public unsafe struct IToolpathLatheThreadAccelerationClearance
{
    public ModelSubject Subject;

    public struct IEditableClearanceMethod
    {
        public ModelSubject Subject;
    }
}

public unsafe struct IToolpathLatheThreadCustomConditions
{
    public ModelSubject Subject;

    public struct IEditablePassMethod
    {
        public ModelSubject Subject;
    }
}

public unsafe struct IToolpathLatheThreadCustomFinishMotionControl
{
    public ModelSubject Subject;
}

public unsafe struct IToolpathLatheThreadCustomManager
{
    public ModelSubject Subject;
}

public unsafe struct IToolpathLatheThreadCustomRoughMotionControl
{
    public ModelSubject Subject;

    public struct IEditableCutDepthMethod
    {
        public ModelSubject Subject;
    }

    public struct IEditableStepMethod
    {
        public ModelSubject Subject;
    }
}

public unsafe struct IToolpathLatheThreadCustomShapeParametric
{
    public ModelSubject Subject;

    public struct IEditableShapeStyle
    {
        public ModelSubject Subject;
    }
}

public unsafe struct IToolpathLatheThreadCustomShapeParametricButtress
{
    public ModelSubject Subject;
}

public unsafe struct IToolpathLatheThreadCustomShapeParametricCategoryCollection
{
    public ModelSubject Subject;
}

public unsafe struct IToolpathLatheThreadCustomShapeParametricRope
{
    public ModelSubject Subject;
}

public unsafe struct IToolpathLatheThreadCustomShapeParametricSquare
{
    public ModelSubject Subject;
}

public unsafe struct IToolpathLatheThreadCustomShapeParametricTrapezoidal
{
    public ModelSubject Subject;
}

public unsafe struct IToolpathLatheThreadCustomToolCheckPosition
{
    public ModelSubject Subject;
}

public unsafe struct IToolpathLatheThreadMultiStart
{
    public ModelSubject Subject;

    public struct IEditableStartAction
    {
        public ModelSubject Subject;
    }

    public struct IEditableStartPoint
    {
        public ModelSubject Subject;
    }
}

public unsafe struct IToolpathLatheThreadOvercut
{
    public ModelSubject Subject;

    public struct IEditableOvercutUnit
    {
        public ModelSubject Subject;
    }
}

public unsafe struct IToolpathLatheThreadParameters
{
    public ModelSubject Subject;
}

public unsafe struct IToolpathLatheThreadRetractMotion
{
    public ModelSubject Subject;

    public struct IEditableFeedRateUnit
    {
        public ModelSubject Subject;
    }

    public struct IEditableRetractMethod
    {
        public ModelSubject Subject;
    }
}

public unsafe struct IToolpathLatheToolAngle
{
    public ModelSubject Subject;
}

public unsafe struct IToolpathLatheToolDisplay
{
    public ModelSubject Subject;
}
