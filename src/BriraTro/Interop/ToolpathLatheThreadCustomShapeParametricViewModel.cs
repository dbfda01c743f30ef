/*
 * Presents the host's parametric thread-shape model. The constructor wraps each child pointer
 * (name, shape style and the buttress, rope, square and trapezoidal dimensions) in its own view
 * model, and builds a command that picks the style from a string. Each child setter, when given a
 * non-null value, hands the base a setter that can later be called with null; that call goes
 * through Swap, which disposes the current child. All four shape view models exist at once,
 * whichever style is chosen.
 */
namespace BriraTro.Interop
{
    using ManagedUI.Interop;
    using ManagedUI.Shared;
    using System;
    using System.ComponentModel;
    using System.Windows.Input;

    /// <summary>
    /// The parametric thread shape: its name, its style and the dimensions of each of the four
    /// shapes, each owned and disposed by this object.
    /// </summary>
    public class ToolpathLatheThreadCustomShapeParametricViewModel : ParametricNativeViewModelBase
    {
        private ICommand m_EnumDefineShapeByCommand;
        private EditableStringViewModel m_Name;
        private EditableShapeStyleViewModel m_DefineShapeBy;
        private ToolpathLatheThreadCustomShapeParametricButtressViewModel m_Buttress;
        private ToolpathLatheThreadCustomShapeParametricRopeViewModel m_Rope;
        private ToolpathLatheThreadCustomShapeParametricSquareViewModel m_Square;
        private ToolpathLatheThreadCustomShapeParametricTrapezoidalViewModel m_Trapezoidal;

        public unsafe ToolpathLatheThreadCustomShapeParametricViewModel(IToolpathLatheThreadCustomShapeParametric* model) : base(model)
        {
            Name = new EditableStringViewModel(model->Name);
            DefineShapeBy = new EditableShapeStyleViewModel(model->ShapeStyle);
            Buttress = new ToolpathLatheThreadCustomShapeParametricButtressViewModel(model->Buttress);
            Rope = new ToolpathLatheThreadCustomShapeParametricRopeViewModel(model->Rope);
            Square = new ToolpathLatheThreadCustomShapeParametricSquareViewModel(model->Square);
            Trapezoidal = new ToolpathLatheThreadCustomShapeParametricTrapezoidalViewModel(model->Trapezoidal);
            // The parameter must be a string naming a ShapeStyle member, matched case-sensitively.
            // "Trapezoidal" becomes 3 and is written to the model through DefineShapeBy.Value.
            // Null throws ArgumentNullException, an unknown name throws ArgumentException, and a
            // non-string throws InvalidCastException.
            EnumDefineShapeByCommand = new DelegateCommand(value => DefineShapeBy.Value = (ShapeStyle)Enum.Parse(typeof(ShapeStyle), (string)value));
        }

        /// <summary>
        /// Stores the new child, announces it, then disposes the one it replaces.
        /// </summary>
        private void Swap<T>(ref T field, T value, string propertyName) where T : class, IDisposable
        {
            T old = field;
            // Assigning the child already held does nothing, so setting a property again never
            // disposes the live child.
            if (!ReferenceEquals(old, value))
            {
                field = value;
                RaisePropertyChanged(propertyName);
                // The old child is disposed only after the field holds the new one and listeners
                // have been told, so a handler reading the property during the notice gets the new
                // child, never a disposed one.
                old?.Dispose();
            }
            // Keeps this object reachable until the swap has finished.
            GC.KeepAlive(this);
        }

        [DisplayName("EnumDefineShapeBy")]
        public ICommand EnumDefineShapeByCommand
        {
            get { return m_EnumDefineShapeByCommand; }
            private set
            {
                // Non-null commands register a setter with the base. The same store, raise and
                // dispose steps as Swap follow, written out for ICommand, which need not be
                // IDisposable.
                if (value != null)
                    RegisterCommandDestroyer(command => EnumDefineShapeByCommand = command);
                ICommand old = m_EnumDefineShapeByCommand;
                if (old != value)
                {
                    m_EnumDefineShapeByCommand = value;
                    RaisePropertyChanged("EnumDefineShapeByCommand");
                    (old as IDisposable)?.Dispose();
                }
                GC.KeepAlive(this);
            }
        }

        public EditableStringViewModel Name
        {
            get { return m_Name; }
            private set
            {
                if (value != null)
                    RegisterEditableStringDestroyer(name => Name = name);
                Swap(ref m_Name, value, "Name");
            }
        }

        public EditableShapeStyleViewModel DefineShapeBy
        {
            get { return m_DefineShapeBy; }
            private set
            {
                if (value != null)
                    RegisterShapeStyleDestroyer(style => DefineShapeBy = style);
                Swap(ref m_DefineShapeBy, value, "DefineShapeBy");
            }
        }

        public ToolpathLatheThreadCustomShapeParametricButtressViewModel Buttress
        {
            get { return m_Buttress; }
            private set
            {
                if (value != null)
                    RegisterButtressDestroyer(shape => Buttress = shape);
                Swap(ref m_Buttress, value, "Buttress");
            }
        }

        public ToolpathLatheThreadCustomShapeParametricRopeViewModel Rope
        {
            get { return m_Rope; }
            private set
            {
                if (value != null)
                    RegisterRopeDestroyer(shape => Rope = shape);
                Swap(ref m_Rope, value, "Rope");
            }
        }

        public ToolpathLatheThreadCustomShapeParametricSquareViewModel Square
        {
            get { return m_Square; }
            private set
            {
                if (value != null)
                    RegisterSquareDestroyer(shape => Square = shape);
                Swap(ref m_Square, value, "Square");
            }
        }

        public ToolpathLatheThreadCustomShapeParametricTrapezoidalViewModel Trapezoidal
        {
            get { return m_Trapezoidal; }
            private set
            {
                if (value != null)
                    RegisterTrapezoidalDestroyer(shape => Trapezoidal = shape);
                Swap(ref m_Trapezoidal, value, "Trapezoidal");
            }
        }

        public class EditableShapeStyleViewModel : ShapeStyleEditorViewModel
        {
            public unsafe EditableShapeStyleViewModel(IToolpathLatheThreadCustomShapeParametric.IEditableShapeStyle* model) : base(model) { }
        }

        /// <summary>
        /// These numbers are what the model stores: the program casts ShapeStyle-&gt;Value to this
        /// enum, so 3 prints as Trapezoidal, and changing a number changes which member the model's
        /// integer is read as.
        /// </summary>
        public enum ShapeStyle
        {
            Buttress = 0,
            Rope = 1,
            Square = 2,
            Trapezoidal = 3,
        }
    }
}
