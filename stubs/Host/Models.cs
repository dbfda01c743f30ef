// Stand-in for the host program: its native models, each starting with a ModelSubject. Enum
// values are kept as int.

public unsafe struct IToolpathLatheBAxisAdvancedMotionControl
{
    public ModelSubject Subject;

    public struct IEditableMaxInsertDepthType : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get; set; }
        public bool IsSoftLocked { get; set; }
        public bool HasValue { get; set; }
    }
}

public unsafe struct IToolpathLatheBAxisBasicMotionControl
{
    public ModelSubject Subject;

    public struct IEditableToolAxisControlMethod : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get; set; }
        public bool IsSoftLocked { get; set; }
        public bool HasValue { get; set; }
    }
}

public unsafe struct IToolpathLatheBAxisGeometryChain
{
    public ModelSubject Subject;

    public struct IEditableCompensationDirection : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get; set; }
        public bool IsSoftLocked { get; set; }
        public bool HasValue { get; set; }
    }
}

public unsafe struct IToolpathLatheBAxisManager
{
    public ModelSubject Subject;
}

public unsafe struct IToolpathLatheLead
{
    public ModelSubject Subject;

    public struct IEditableContourModificationType : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get; set; }
        public bool IsSoftLocked { get; set; }
        public bool HasValue { get; set; }
    }

    public struct IEditableFeedRateType : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get; set; }
        public bool IsSoftLocked { get; set; }
        public bool HasValue { get; set; }
    }

    public struct IEditableFeedRateUnit : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get; set; }
        public bool IsSoftLocked { get; set; }
        public bool HasValue { get; set; }
    }
}

public unsafe struct IToolpathLatheOutput
{
    public ModelSubject Subject;
}

public unsafe struct IToolpathLatheSpindleOrigin
{
    public ModelSubject Subject;

    public struct IEditableWorkOffsetMethod : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get; set; }
        public bool IsSoftLocked { get; set; }
        public bool HasValue { get; set; }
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

    public struct IEditableClearanceMethod : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get; set; }
        public bool IsSoftLocked { get; set; }
        public bool HasValue { get; set; }
    }
}

public unsafe struct IToolpathLatheThreadCustomConditions
{
    public ModelSubject Subject;

    public struct IEditablePassMethod : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get; set; }
        public bool IsSoftLocked { get; set; }
        public bool HasValue { get; set; }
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

    public struct IEditableCutDepthMethod : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get; set; }
        public bool IsSoftLocked { get; set; }
        public bool HasValue { get; set; }
    }

    public struct IEditableStepMethod : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get; set; }
        public bool IsSoftLocked { get; set; }
        public bool HasValue { get; set; }
    }
}

public unsafe struct IToolpathLatheThreadCustomShapeParametric
{
    public ModelSubject Subject;

    public struct IEditableShapeStyle : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get; set; }
        public bool IsSoftLocked { get; set; }
        public bool HasValue { get; set; }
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

    public struct IEditableStartAction : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get; set; }
        public bool IsSoftLocked { get; set; }
        public bool HasValue { get; set; }
    }

    public struct IEditableStartPoint : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get; set; }
        public bool IsSoftLocked { get; set; }
        public bool HasValue { get; set; }
    }
}

public unsafe struct IToolpathLatheThreadOvercut
{
    public ModelSubject Subject;

    public struct IEditableOvercutUnit : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get; set; }
        public bool IsSoftLocked { get; set; }
        public bool HasValue { get; set; }
    }
}

public unsafe struct IToolpathLatheThreadParameters
{
    public ModelSubject Subject;
}

public unsafe struct IToolpathLatheThreadRetractMotion
{
    public ModelSubject Subject;

    public struct IEditableFeedRateUnit : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get; set; }
        public bool IsSoftLocked { get; set; }
        public bool HasValue { get; set; }
    }

    public struct IEditableRetractMethod : IEditable<int>
    {
        public ModelSubject Subject;
        private int m_Value;
        private bool m_IsEnabled;
        public int Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
        public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
        public bool IsHardLocked { get; set; }
        public bool IsSoftLocked { get; set; }
        public bool HasValue { get; set; }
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
