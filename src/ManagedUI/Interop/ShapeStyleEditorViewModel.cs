/*
 * Edits the host's shape style. The command parses its string parameter into a ShapeStyle member
 * with Enum.Parse and writes it through Value, which casts between the enum and the native int.
 * The constructor makes the command once, and the setter registers a destroyer for a non-null
 * command and disposes any command it replaces.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using BriraTro.Interop;
using ManagedUI.Shared;

namespace ManagedUI.Interop
{
    /// <summary>
    /// Editor that sets the shape style from a string command parameter, as StepMethodEditorViewModel
    /// does for the step method.
    /// </summary>
    public class ShapeStyleEditorViewModel : EditableShapeStyleViewModelBase
    {
        ICommand m_AssignValueCommand = null;

        public unsafe ShapeStyleEditorViewModel(IToolpathLatheThreadCustomShapeParametric.IEditableShapeStyle* model) : base(model)
        {
            AssignValueCommand = new DelegateCommand(value => OnAssignValueCommand((string)value));
        }

        [DisplayName("AssignValue")]
        public ICommand AssignValueCommand
        {
            get { return m_AssignValueCommand; }
            private set
            {
                // Only a non-null command registers a destroyer. A later call that sets the
                // property to null passes through here without adding another.
                if (null != value)
                    RegisterCommandDestroyer(command => AssignValueCommand = command);

                var old = m_AssignValueCommand;
                if (old != value)
                {
                    m_AssignValueCommand = value;
                    RaisePropertyChanged("AssignValueCommand");
                    (old as IDisposable)?.Dispose();
                }
                GC.KeepAlive(this);
            }
        }

        public override unsafe ToolpathLatheThreadCustomShapeParametricViewModel.ShapeStyle Value
        {
            get { return (ToolpathLatheThreadCustomShapeParametricViewModel.ShapeStyle)RawNativeModel->Value; }
            set { RawNativeModel->Value = (int)value; }
        }

        void OnAssignValueCommand(string value)
        {
            // Enum.Parse accepts a member name or a number such as "2", and an unknown name throws
            // ArgumentException. A parameter that is not a string already fails the cast in the
            // constructor's lambda.
            Value = (ToolpathLatheThreadCustomShapeParametricViewModel.ShapeStyle)Enum.Parse(typeof(ToolpathLatheThreadCustomShapeParametricViewModel.ShapeStyle), value);
            GC.KeepAlive(this);
        }
    }
}
