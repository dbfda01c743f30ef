/*
 * Completes the editable insert-depth wrapper. Value reads the native int as MaxInsertDepthType
 * and writes an enum back as int. AssignValueCommand lets a view set Value from a string that
 * names an enum member. The command is created in the constructor and registered through
 * RegisterCommandDestroyer, so base disposal clears it and disposes the old command when it is
 * disposable.
 */
namespace ManagedUI.Interop
{
    using BriraTro.Interop.Toolpath.BAxis;
    using ManagedUI.Shared;
    using System;
    using System.ComponentModel;
    using System.Runtime.ExceptionServices;
    using System.Windows.Input;

    public class AssignableValueViewModel : EditableValueViewModel
    {
        public unsafe AssignableValueViewModel(IToolpathLatheBAxisAdvancedMotionControl.IEditableMaxInsertDepthType* model) : base(model)
        {
            // The command parameter is cast to string, so a non-string parameter throws
            // InvalidCastException when the command executes.
            AssignValueCommand = new DelegateCommand(value => OnAssignValueCommand((string)value));
        }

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
            // Enum.Parse is case-sensitive and throws on null or an unknown name. Example:
            // "UseManual" parses to 1, and 1 is written to the native Value. A numeric string such
            // as "1" also parses.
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
        /// Example: a native 0 reads as UseDepth, and assigning UseManual writes 1. There is no
        /// range check, so a native value outside 0..1 comes back as an unnamed enum value.
        /// </summary>
        public override unsafe ToolpathLatheBAxisAdvancedMotionControlViewModel.MaxInsertDepthType Value { get => (ToolpathLatheBAxisAdvancedMotionControlViewModel.MaxInsertDepthType)RawNativeModel->Value; set => RawNativeModel->Value = (int)value; }
    }
}
