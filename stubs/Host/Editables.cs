// Stand-in for the host program: the values a user edits in its models. Each setter stores and
// notifies the model's observer.
using System;

public interface IEditable<T>
{
    T Value { get; set; }
    bool IsEnabled { get; set; }
    bool IsHardLocked { get; set; }
    bool IsSoftLocked { get; set; }
    bool HasValue { get; set; }
}

public struct IEditableDouble : IEditable<double>
{
    public ModelSubject Subject;
    private double m_Value;
    private bool m_IsEnabled, m_IsHardLocked, m_IsSoftLocked, m_HasValue;
    public double Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
    public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
    public bool IsHardLocked { get => m_IsHardLocked; set { m_IsHardLocked = value; Subject.Notify(); } }
    public bool IsSoftLocked { get => m_IsSoftLocked; set { m_IsSoftLocked = value; Subject.Notify(); } }
    public bool HasValue { get => m_HasValue; set { m_HasValue = value; Subject.Notify(); } }
}

public struct IEditableInt : IEditable<int>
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

public struct IEditableBool : IEditable<bool>
{
    public ModelSubject Subject;
    private bool m_Value;
    private bool m_IsEnabled, m_IsHardLocked, m_IsSoftLocked, m_HasValue;
    public bool Value { get => m_Value; set { m_Value = value; Subject.Notify(); } }
    public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
    public bool IsHardLocked { get => m_IsHardLocked; set { m_IsHardLocked = value; Subject.Notify(); } }
    public bool IsSoftLocked { get => m_IsSoftLocked; set { m_IsSoftLocked = value; Subject.Notify(); } }
    public bool HasValue { get => m_HasValue; set { m_HasValue = value; Subject.Notify(); } }
}

/// <summary>The text is kept in the model's own memory, up to 255 characters.</summary>
public unsafe struct IEditableString : IEditable<string>
{
    public ModelSubject Subject;
    private fixed char m_Text[255];
    private int m_Length;
    private bool m_IsEnabled, m_IsHardLocked, m_IsSoftLocked, m_HasValue;

    public string Value
    {
        get { fixed (char* text = m_Text) return new string(text, 0, m_Length); }
        set
        {
            m_Length = Math.Min(value.Length, 255);
            fixed (char* text = m_Text)
                value.AsSpan(0, m_Length).CopyTo(new Span<char>(text, 255));
            Subject.Notify();
        }
    }

    public bool IsEnabled { get => m_IsEnabled; set { m_IsEnabled = value; Subject.Notify(); } }
    public bool IsHardLocked { get => m_IsHardLocked; set { m_IsHardLocked = value; Subject.Notify(); } }
    public bool IsSoftLocked { get => m_IsSoftLocked; set { m_IsSoftLocked = value; Subject.Notify(); } }
    public bool HasValue { get => m_HasValue; set { m_HasValue = value; Subject.Notify(); } }
}
