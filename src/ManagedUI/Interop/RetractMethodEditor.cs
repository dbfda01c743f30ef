/*
 * Editor over the native editable retract-method sub-model. The abstract base holds an Enter-key
 * command slot, a managed Value fallback and flags that pass straight to native memory.
 * RetractMethodEditor makes Value read and write the native integer and adds an AssignValue
 * command that parses a RetractMethod name into it. Commands are registered with the base view
 * model so that its release path can set them to null and dispose them.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using BriraTro.Interop;


namespace ManagedUI.Interop
{
    public abstract class RetractMethodEditorBase : EditableRetractMethodViewModelBase, IDisposable
    {
        protected unsafe RetractMethodEditorBase(global::IToolpathLatheThreadRetractMotion.IEditableRetractMethod* model) : base(model) { }

        private ICommand m_EnterKeyCommand;
        private ToolpathLatheThreadRetractMotionViewModel.RetractMethod m_Value;

        [DisplayName("EnterKey")]
        public ICommand EnterKeyCommand
        {
            get { return m_EnterKeyCommand; }
            private set
            {
                if (value != null)
                {
                    // Registers a write-back into this setter; when the base's release invokes it
                    // with null, the old command is disposed if it implements IDisposable, and
                    // listeners see EnterKeyCommand change.
                    RegisterCommandDestroyer(command => EnterKeyCommand = command);
                }
                ICommand oldCommand = m_EnterKeyCommand;
                // Assigning the same instance again does nothing: no event and no disposal.
                if (!ReferenceEquals(oldCommand, value))
                {
                    m_EnterKeyCommand = value;
                    RaisePropertyChanged("EnterKeyCommand");
                    IDisposable disposable = oldCommand as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Managed-only storage; RetractMethodEditor overrides Value, so in that class this field
        /// is never read.
        /// </summary>
        public virtual ToolpathLatheThreadRetractMotionViewModel.RetractMethod Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        public unsafe bool IsEnabled { get => RawNativeModel->IsEnabled; set => RawNativeModel->IsEnabled = value; }

        public unsafe bool IsHardLocked { get => RawNativeModel->IsHardLocked; set => RawNativeModel->IsHardLocked = value; }

        public unsafe bool IsSoftLocked { get => RawNativeModel->IsSoftLocked; set => RawNativeModel->IsSoftLocked = value; }

        /// <summary>
        /// Managed state only: unlike the neighbouring flags, it is not written to the native
        /// model.
        /// </summary>
        public bool HasSyntaxError { get; set; }

        public unsafe bool HasValue { get => RawNativeModel->HasValue; set => RawNativeModel->HasValue = value; }

        #region Disposable Pattern Implementation
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Both branches just forward to the base; neither touches the command fields here.
            if (!disposing)
            {
                try
                {
                }
                finally
                {
                    base.Dispose(false);
                }
                return;
            }
            try
            {
            }
            finally
            {
                base.Dispose(true);
            }
        }
        #endregion
    }

    public class RetractMethodEditor : RetractMethodEditorBase
    {
        public unsafe RetractMethodEditor(global::IToolpathLatheThreadRetractMotion.IEditableRetractMethod* model) : base(model)
        {
            // Casts the parameter to string, so a non-string argument throws InvalidCastException;
            // a null parameter reaches Enum.Parse and throws ArgumentNullException.
            AssignValueCommand = new ManagedUI.Shared.DelegateCommand(value => OnAssignValueCommand((string)value));
        }

        private ICommand m_AssignValueCommand;

        [DisplayName("AssignValue")]
        public ICommand AssignValueCommand
        {
            get { return m_AssignValueCommand; }
            private set
            {
                if (value != null)
                {
                    RegisterCommandDestroyer(command => AssignValueCommand = command);
                }
                ICommand oldCommand = m_AssignValueCommand;
                if (!ReferenceEquals(oldCommand, value))
                {
                    m_AssignValueCommand = value;
                    RaisePropertyChanged("AssignValueCommand");
                    IDisposable disposable = oldCommand as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        #region Disposable Pattern Implementation
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (!disposing)
            {
                base.Dispose(false);
                return;
            }
            try
            {
            }
            finally
            {
                base.Dispose(true);
            }
        }
        #endregion

        #region Value

        /// <summary>
        /// The native int is cast without checking: 0 reads as RapidMoves, 1 as FeedRate, and any
        /// other number as an undefined member.
        /// </summary>
        public override unsafe ToolpathLatheThreadRetractMotionViewModel.RetractMethod Value { get => (ToolpathLatheThreadRetractMotionViewModel.RetractMethod)RawNativeModel->Value; set => RawNativeModel->Value = (int)value; }

        private void OnAssignValueCommand(string value)
        {
            // Parsing "FeedRate" writes 1 to the native model; names are case-sensitive, numeric
            // strings such as "0" are accepted, and an unknown name throws ArgumentException
            // before anything is written.
            Value = (ToolpathLatheThreadRetractMotionViewModel.RetractMethod)(Enum.Parse((ToolpathLatheThreadRetractMotionViewModel.RetractMethod.RapidMoves).GetType(), value));
        }
        #endregion
    }
}
