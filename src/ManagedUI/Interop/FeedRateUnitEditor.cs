/*
 * Gives the UI an editor over the native feed-rate-unit sub-model. The abstract base adds an
 * Enter-key command slot, a plain Value field and flags that pass straight through to native
 * memory. The concrete editor makes Value read and write the native integer and adds a command
 * that parses a member name into it. Commands are registered with the base view model's command
 * destroyer, so releasing the native model also disposes them.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using BriraTro.Interop;


namespace ManagedUI.Interop
{
    public abstract class FeedRateUnitEditorBase : FeedRateUnitViewModelBase, IDisposable
    {
        protected unsafe FeedRateUnitEditorBase(global::IToolpathLatheThreadRetractMotion.IEditableFeedRateUnit* model) : base(model) { }

        private ICommand m_EnterKeyCommand;
        private ToolpathLatheThreadRetractMotionViewModel.FeedRateUnit m_Value;

        [DisplayName("EnterKey")]
        public ICommand EnterKeyCommand
        {
            get { return m_EnterKeyCommand; }
            private set
            {
                if (value != null)
                {
                    // The lambda joins the base's combined command destroyer; ReleaseNativeModel
                    // calls it with null, which routes back into this setter and disposes the
                    // current command if it is IDisposable.
                    RegisterCommandDestroyer(command => EnterKeyCommand = command);
                }
                ICommand oldCommand = m_EnterKeyCommand;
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
        /// Backing-field storage; FeedRateUnitEditor overrides Value, so in that class this field
        /// is never read.
        /// </summary>
        public virtual ToolpathLatheThreadRetractMotionViewModel.FeedRateUnit Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        /// <summary>
        /// These flags read and write native memory directly and raise no PropertyChanged, unlike
        /// HasSyntaxError below which lives only in managed state.
        /// </summary>
        public unsafe bool IsEnabled { get => RawNativeModel->IsEnabled; set => RawNativeModel->IsEnabled = value; }

        public unsafe bool IsHardLocked { get => RawNativeModel->IsHardLocked; set => RawNativeModel->IsHardLocked = value; }

        public unsafe bool IsSoftLocked { get => RawNativeModel->IsSoftLocked; set => RawNativeModel->IsSoftLocked = value; }

        public bool HasSyntaxError { get; set; }

        public unsafe bool HasValue { get => RawNativeModel->HasValue; set => RawNativeModel->HasValue = value; }

        #region Disposable Pattern Implementation
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Both paths only forward to the base, and FeedRateUnitViewModelBase.Dispose(false)
            // returns without touching native handles.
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

    public class FeedRateUnitEditor : FeedRateUnitEditorBase
    {
        public unsafe FeedRateUnitEditor(global::IToolpathLatheThreadRetractMotion.IEditableFeedRateUnit* model) : base(model)
        {
            // The command parameter is cast to string, so a non-string parameter throws
            // InvalidCastException when the command runs.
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
        /// No range check on the cast: a native 5 reads back as an undefined FeedRateUnit value
        /// rather than failing.
        /// </summary>
        public override unsafe ToolpathLatheThreadRetractMotionViewModel.FeedRateUnit Value { get => (ToolpathLatheThreadRetractMotionViewModel.FeedRateUnit)RawNativeModel->Value; set => RawNativeModel->Value = (int)value; }

        private void OnAssignValueCommand(string value)
        {
            // Enum.Parse is case-sensitive and also accepts numbers, so "UnitsPerMinute" and "1"
            // both store 1; an unknown name throws ArgumentException and null throws
            // ArgumentNullException.
            Value = (ToolpathLatheThreadRetractMotionViewModel.FeedRateUnit)(Enum.Parse((ToolpathLatheThreadRetractMotionViewModel.FeedRateUnit.UnitsPerRevolution).GetType(), value));
        }
        #endregion
    }
}
