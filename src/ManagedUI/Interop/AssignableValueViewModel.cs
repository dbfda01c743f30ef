namespace ManagedUI.Interop
{
    using BriraTro.Interop.Toolpath.BAxis;
    using System;
    using System.ComponentModel;
    using System.Runtime.ExceptionServices;
    using System.Windows.Input;

    /// <summary>
    /// Editable value that can also be set from a string through the assign-value command.
    /// </summary>
    public class AssignableValueViewModel : EditableValueViewModel
    {
        private ICommand m_AssignValueCommand;

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
            }
            else
            {
                base.Dispose(false);
            }
        }

        private void OnAssignValueCommand(string value)
        {
            // Enum.Parse throws for a null string or a name that is not defined. It is
            // case-sensitive, and it also accepts numeric strings that are not defined in the
            // enum.
            this.Value = ((ToolpathLatheBAxisAdvancedMotionControlViewModel.MaxInsertDepthType) Enum.Parse(typeof(ToolpathLatheBAxisAdvancedMotionControlViewModel.MaxInsertDepthType), value));
            GC.KeepAlive(this);
        }

        // Properties
        [DisplayName("AssignValue")]
        public ICommand AssignValueCommand
        {
            get
            {
                return this.m_AssignValueCommand;
            }
            private set
            {
                if (value != null)
                {
                    base.RegisterCommandDestroyer(new Action<ICommand>(v => this.AssignValueCommand = v));
                }
                if (!object.ReferenceEquals(this.m_AssignValueCommand, value))
                {
                    ICommand command = this.m_AssignValueCommand;
                    this.m_AssignValueCommand = value;
                    this.RaisePropertyChanged("AssignValueCommand");
                    IDisposable disposable = command as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// This auto-property keeps its own storage. It hides the base field, so the base getter
        /// and setter are bypassed.
        /// </summary>
        public override ToolpathLatheBAxisAdvancedMotionControlViewModel.MaxInsertDepthType Value { get; set; }
    }
}
