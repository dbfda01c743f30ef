/*
 * Abstract middle layer for step-method view models. It adds an enter-key command slot, a managed
 * Value that derived types may redirect, and status flags. Most flags pass straight through to the
 * native step-method via RawNativeModel on every access, so they hold no managed copy.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Windows.Input;

namespace ManagedUI.Interop
{
    public abstract class StepMethodViewModelBase : NativeStepMethodViewModelBase, IDisposable
    {
        protected unsafe StepMethodViewModelBase(IToolpathLatheThreadCustomRoughMotionControl.IEditableStepMethod* model) : base(model) { }

        ICommand m_EnterKeyCommand = null;
        BriraTro.Interop.ToolpathLatheThreadCustomRoughMotionControlViewModel.StepMethod m_Value;


        [DisplayName("EnterKey")]
        public ICommand EnterKeyCommand
        {
            get { return m_EnterKeyCommand; }
            private set
            {
                // Registers a destroyer that nulls the command during disposal. The old command is
                // disposed only if it implements IDisposable.
                if (null != value)
                    RegisterCommandDestroyer(command => EnterKeyCommand = command);

                var old = m_EnterKeyCommand;
                if (old != value)
                {
                    m_EnterKeyCommand = value;
                    RaisePropertyChanged("EnterKeyCommand");
                    (old as IDisposable)?.Dispose();
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Here Value is stored only in m_Value; StepMethodEditorViewModel overrides it to read and
        /// write the native model instead. Neither version raises PropertyChanged itself.
        /// </summary>
        public virtual BriraTro.Interop.ToolpathLatheThreadCustomRoughMotionControlViewModel.StepMethod Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        /// <summary>
        /// The flags read and write the host editable; its observer announces their changes.
        /// </summary>
        public unsafe bool IsEnabled { get => RawNativeModel->IsEnabled; set => RawNativeModel->IsEnabled = value; }

        public unsafe bool IsHardLocked { get => RawNativeModel->IsHardLocked; set => RawNativeModel->IsHardLocked = value; }

        public unsafe bool IsSoftLocked { get => RawNativeModel->IsSoftLocked; set => RawNativeModel->IsSoftLocked = value; }

        /// <summary>
        /// Unlike the neighbouring flags, this is a managed auto-property: it is not sent to the
        /// native model, and setting it raises no change notification.
        /// </summary>
        public bool HasSyntaxError { get; set; }

        public unsafe bool HasValue { get => RawNativeModel->HasValue; set => RawNativeModel->HasValue = value; }


        /// <summary>
        /// Both branches only forward to NativeStepMethodViewModelBase.Dispose, which acts only
        /// when disposing is true.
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
                try
                {
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

    }
}
