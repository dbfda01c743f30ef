/*
 * Forms the middle layer of the editable insert-depth wrapper. It adds an EnterKey command slot
 * and a Value that, by default, lives only in a managed field. It also adds enable, lock and
 * has-value flags that read and write through RawNativeModel to the native object. HasSyntaxError
 * and the default Value stay in this instance and raise no notifications.
 */
namespace ManagedUI.Interop
{
    using BriraTro.Interop.Toolpath.BAxis;
    using System;
    using System.ComponentModel;
    using System.Runtime.ExceptionServices;
    using System.Windows.Input;

    public abstract class EditableValueViewModel : AdvancedNativeViewModelBase, IDisposable
    {
        protected unsafe EditableValueViewModel(IToolpathLatheBAxisAdvancedMotionControl.IEditableMaxInsertDepthType* model) : base(model) { }

        private ICommand m_EnterKeyCommand;
        private ToolpathLatheBAxisAdvancedMotionControlViewModel.MaxInsertDepthType m_Value;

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

        // Properties
        [DisplayName("EnterKey")]
        public ICommand EnterKeyCommand
        {
            get
            {
                return this.m_EnterKeyCommand;
            }
            private set
            {
                // This uses the same register, compare, notify and dispose sequence as the other
                // command setters, and a disposable old command is disposed.
                if (value != null)
                {
                    base.RegisterCommandDestroyer(new Action<ICommand>(v => this.EnterKeyCommand = v));
                }
                if (!object.ReferenceEquals(this.m_EnterKeyCommand, value))
                {
                    ICommand command = this.m_EnterKeyCommand;
                    this.m_EnterKeyCommand = value;
                    this.RaisePropertyChanged("EnterKeyCommand");
                    IDisposable disposable = command as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Derived classes can override Value to bypass m_Value. AssignableValueViewModel does so,
        /// reading and writing the native object instead and leaving the field untouched.
        /// </summary>
        public virtual ToolpathLatheBAxisAdvancedMotionControlViewModel.MaxInsertDepthType Value
        {
            get
            {
                return this.m_Value;
            }
            set
            {
                this.m_Value = value;
            }
        }

        /// <summary>
        /// Each access fetches the pointer again through RawNativeModel, which keeps this object
        /// reachable until the read completes.
        /// </summary>
        public unsafe bool IsEnabled { get => RawNativeModel->IsEnabled; set => RawNativeModel->IsEnabled = value; }

        public unsafe bool IsHardLocked { get => RawNativeModel->IsHardLocked; set => RawNativeModel->IsHardLocked = value; }

        public unsafe bool IsSoftLocked { get => RawNativeModel->IsSoftLocked; set => RawNativeModel->IsSoftLocked = value; }

        /// <summary>
        /// This is a plain auto-property: it is not forwarded to the native object and raises no
        /// PropertyChanged.
        /// </summary>
        public bool HasSyntaxError { get; set; }

        public unsafe bool HasValue { get => RawNativeModel->HasValue; set => RawNativeModel->HasValue = value; }
    }
}
