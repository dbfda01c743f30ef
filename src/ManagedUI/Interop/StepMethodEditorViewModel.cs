/*
 * An editable step-method view model that stores its Value in the native model rather than in the
 * base field, and offers AssignValueCommand to set it from text. The command takes a string naming
 * a StepMethod member, parses it and writes the result through Value, so the change lands in the
 * native model.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Windows.Input;

namespace ManagedUI.Interop
{
    public class StepMethodEditorViewModel : StepMethodViewModelBase
    {
        public unsafe StepMethodEditorViewModel(IToolpathLatheThreadCustomRoughMotionControl.IEditableStepMethod* model) : base(model)
        {
            // The command parameter is cast to string, so a non-string parameter throws
            // InvalidCastException before parsing. Null passes the cast and then fails in
            // Enum.Parse with ArgumentNullException.
            AssignValueCommand = new ManagedUI.Shared.DelegateCommand(value => OnAssignValueCommand((string)value));
        }

        ICommand m_AssignValueCommand = null;


        [DisplayName("AssignValue")]
        public ICommand AssignValueCommand
        {
            get { return m_AssignValueCommand; }
            private set
            {
                // Registers a destroyer that sets the command to null. The old command is disposed
                // only if it implements IDisposable.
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


        /// <summary>
        /// Converts between the enum and the native int. A member numbered 2 is written as 2, and
        /// any int read back is cast even if it matches no member.
        /// </summary>
        public override unsafe BriraTro.Interop.ToolpathLatheThreadCustomRoughMotionControlViewModel.StepMethod Value { get => (BriraTro.Interop.ToolpathLatheThreadCustomRoughMotionControlViewModel.StepMethod)RawNativeModel->Value; set => RawNativeModel->Value = (int)value; }


        void OnAssignValueCommand(string value)
        {
            // Enum.Parse is case-sensitive here and also accepts numeric text: "2" parses to the
            // value 2 whether or not a member has that number. An unknown name throws
            // ArgumentException.
            Value = (BriraTro.Interop.ToolpathLatheThreadCustomRoughMotionControlViewModel.StepMethod)Enum.Parse(typeof(BriraTro.Interop.ToolpathLatheThreadCustomRoughMotionControlViewModel.StepMethod), value);
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Nothing extra to release; both paths defer to the base. With disposing false, the chain
        /// ends in NativeStepMethodViewModelBase, which does nothing in that case.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

    }
}
