/*
 * Abstract shape-style view model that adds an enter-key command, a managed Value and flags that
 * read and write the native model. The command setter registers with the base command destroyer,
 * so base disposal clears the command and disposes it. The native-backed flags go straight to
 * RawNativeModel on every access.
 */
namespace ManagedUI.Interop
{
    using BriraTro.Interop;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Windows;
    using System.Windows.Input;

    public abstract class EditableShapeStyleViewModelBase : EditableShapeStyleNativeViewModelBase, IDisposable
    {
        protected unsafe EditableShapeStyleViewModelBase(IToolpathLatheThreadCustomShapeParametric.IEditableShapeStyle* model) : base(model) { }

        private ICommand m_EnterKeyCommand;
        /// <summary>
        /// Held only in managed memory; nothing in this class writes it to the native model.
        /// </summary>
        private ToolpathLatheThreadCustomShapeParametricViewModel.ShapeStyle m_Value;

        [DisplayName("EnterKey")]
        public ICommand EnterKeyCommand
        {
            get
            {
                return this.m_EnterKeyCommand;
            }
            private set
            {
                if (value != null)
                {
                    // Registered only for non-null commands. During base disposal the combined
                    // destroyer calls this setter with null, which raises EnterKeyCommand and
                    // disposes the previous command if it implements IDisposable.
                    this.RegisterCommandDestroyer(new Action<ICommand>(command => this.EnterKeyCommand = command));
                }
                var local = this.m_EnterKeyCommand;
                // Assigning the same instance skips both the event and disposal.
                if (!ReferenceEquals(local, value))
                {
                    var localDisposable = local as IDisposable;
                    this.m_EnterKeyCommand = value;
                    this.RaisePropertyChanged("EnterKeyCommand");
                    if (localDisposable != null)
                    {
                        localDisposable.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        public virtual ToolpathLatheThreadCustomShapeParametricViewModel.ShapeStyle Value
        {
            get
            {
                return this.m_Value;
            }
            // Stores the value without raising PropertyChanged or touching the native model.
            set
            {
                this.m_Value = value;
            }
        }

        /// <summary>
        /// These flags read and write the host editable.
        /// </summary>
        public unsafe bool IsEnabled { [return: MarshalAs(UnmanagedType.U1)] get => RawNativeModel->IsEnabled; [param: MarshalAs(UnmanagedType.U1)] set => RawNativeModel->IsEnabled = value; }
        /// <summary>
        /// Like IsEnabled, this flag has no managed cache: each get and set dereferences
        /// RawNativeModel, and the setter raises no PropertyChanged.
        /// </summary>
        public unsafe bool IsHardLocked { [return: MarshalAs(UnmanagedType.U1)] get => RawNativeModel->IsHardLocked; [param: MarshalAs(UnmanagedType.U1)] set => RawNativeModel->IsHardLocked = value; }
        public unsafe bool IsSoftLocked { [return: MarshalAs(UnmanagedType.U1)] get => RawNativeModel->IsSoftLocked; [param: MarshalAs(UnmanagedType.U1)] set => RawNativeModel->IsSoftLocked = value; }
        /// <summary>
        /// Unlike the flags around it, this one is an auto-property held in managed memory.
        /// </summary>
        public bool HasSyntaxError { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        public unsafe bool HasValue { [return: MarshalAs(UnmanagedType.U1)] get => RawNativeModel->HasValue; [param: MarshalAs(UnmanagedType.U1)] set => RawNativeModel->HasValue = value; }

        /// <summary>
        /// Both branches run an empty try and pass the same flag to the base, which holds all
        /// release logic; the command is cleared there through its registered destroyer.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (!disposing)
            {
                try
                {
                }
                finally
                {
                    base.Dispose(false);
                }
            }
            else
            {
                try
                {
                }
                finally
                {
                    base.Dispose(true);
                }
            }
        }
    }
}
