/*
 * Exposes a native lathe reference point to data binding. Two editable doubles wrap the native
 * Diameter and ZPosition values. Two enum properties read and write native integers directly. Five
 * commands forward user actions to the native model. String command parameters are parsed into
 * enum values and written through those enum properties, which raise PropertyChanged after every
 * write. Each command and editable property registers a setter with the base class; calling that
 * setter with null replaces and disposes the previous value, and disposal marks this object before
 * always handing off to the base class.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security.Policy;
using ManagedUI.Interop;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

namespace BriraTro.Interop
{
    public partial class ToolpathLatheReferencePointViewModel : ManagedUI.Interop.NativeViewModelBase
    {
        /// <summary>
        /// Wraps the native Diameter and ZPosition values before creating the commands. Each
        /// assignment goes through a private setter that registers with the base and raises
        /// PropertyChanged. The command lambdas read RawNativeModel when they run, not here.
        /// </summary>
        public unsafe ToolpathLatheReferencePointViewModel(IToolpathLatheReferencePoint* model) : base(model)
        {
            Diameter = new EditableDoubleViewModel(model->Diameter);
            ZPosition = new EditableDoubleViewModel(model->ZPosition);
            // The parameter must be a string naming a CoordinateAxis member or its number, such as
            // "ZAxis" or "2". Any other text makes Enum.Parse throw, and a non-string parameter
            // fails the cast.
            SetSetReferencePointInCommand = new ManagedUI.Shared.DelegateCommand(value => OnSetSetReferencePointInCommand((string)value));
            SelectFromMachineCommand = new ManagedUI.Shared.DelegateCommand(value => RawNativeModel->SelectFromMachine());
            SelectFromScreenCommand = new ManagedUI.Shared.DelegateCommand(value => RawNativeModel->SelectFromScreen());
            SetPositionPointByCommand = new ManagedUI.Shared.DelegateCommand(value => OnSetPositionPointByCommand((string)value));
            // The target must be another ToolpathLatheReferencePointViewModel, whose native model
            // is handed to this model's CopyTo. Any other target type throws InvalidCastException
            // at the cast.
            CopyToCommand = new ManagedUI.Shared.DelegateCommand(target => RawNativeModel->CopyTo(((ToolpathLatheReferencePointViewModel)target).RawNativeModel));
        }

        private bool m_IsDisposed;
        private ICommand m_SetSetReferencePointInCommand;
        private ICommand m_SelectFromMachineCommand;
        private ICommand m_SelectFromScreenCommand;
        private ICommand m_SetPositionPointByCommand;
        private ICommand m_CopyToCommand;
        private EditableDoubleViewModel m_Diameter;
        private EditableDoubleViewModel m_ZPosition;

        private INotifyPropertyChanged m_BindingParent;

        private void Cleanup()
        {
            {
                if (!m_IsDisposed)
                    m_IsDisposed = true;
            }
        }

        [DisplayName("SetSetReferencePointIn")]
        public ICommand SetSetReferencePointInCommand
        {
            get => m_SetSetReferencePointInCommand;
            // A non-null value registers a lambda that reassigns this property; null registers
            // nothing, so calling that lambda with null stores null and disposes the old command
            // without adding another registration. The old command is disposed only after the new
            // one is stored and announced, so PropertyChanged handlers read the replacement.
            private set
            {
                if (value != null)
                    RegisterCommandDestroyer(v => SetSetReferencePointInCommand = v);
                var current = m_SetSetReferencePointInCommand;
                if (!ReferenceEquals(current, value))
                {
                    m_SetSetReferencePointInCommand = value;
                    RaisePropertyChanged("SetSetReferencePointInCommand");
                    (current as IDisposable)?.Dispose();
                }
                // Keeps this object reachable until the setter has finished, so it cannot be
                // collected partway through the update.
                GC.KeepAlive(this);
            }
        }

        [DisplayName("SelectFromMachine")]
        public ICommand SelectFromMachineCommand
        {
            get => m_SelectFromMachineCommand;
            // Same replace, announce, then dispose order as SetSetReferencePointInCommand; a
            // repeated assignment of the same instance raises nothing but still registers again
            // when non-null.
            private set
            {
                if (value != null)
                    RegisterCommandDestroyer(v => SelectFromMachineCommand = v);
                var current = m_SelectFromMachineCommand;
                if (!ReferenceEquals(current, value))
                {
                    m_SelectFromMachineCommand = value;
                    RaisePropertyChanged("SelectFromMachineCommand");
                    (current as IDisposable)?.Dispose();
                }
                GC.KeepAlive(this);
            }
        }

        [DisplayName("SelectFromScreen")]
        public ICommand SelectFromScreenCommand
        {
            get => m_SelectFromScreenCommand;
            // Same pattern; the disposal of the old value only happens when it implements
            // IDisposable.
            private set
            {
                if (value != null)
                    RegisterCommandDestroyer(v => SelectFromScreenCommand = v);
                var current = m_SelectFromScreenCommand;
                if (!ReferenceEquals(current, value))
                {
                    m_SelectFromScreenCommand = value;
                    RaisePropertyChanged("SelectFromScreenCommand");
                    (current as IDisposable)?.Dispose();
                }
                GC.KeepAlive(this);
            }
        }

        [DisplayName("SetPositionPointBy")]
        public ICommand SetPositionPointByCommand
        {
            get => m_SetPositionPointByCommand;
            // Same pattern as the other command setters.
            private set
            {
                if (value != null)
                    RegisterCommandDestroyer(v => SetPositionPointByCommand = v);
                var current = m_SetPositionPointByCommand;
                if (!ReferenceEquals(current, value))
                {
                    m_SetPositionPointByCommand = value;
                    RaisePropertyChanged("SetPositionPointByCommand");
                    (current as IDisposable)?.Dispose();
                }
                GC.KeepAlive(this);
            }
        }

        [DisplayName("CopyTo")]
        public ICommand CopyToCommand
        {
            get => m_CopyToCommand;
            // Same pattern as the other command setters.
            private set
            {
                if (value != null)
                    RegisterCommandDestroyer(v => CopyToCommand = v);
                var current = m_CopyToCommand;
                if (!ReferenceEquals(current, value))
                {
                    m_CopyToCommand = value;
                    RaisePropertyChanged("CopyToCommand");
                    (current as IDisposable)?.Dispose();
                }
                GC.KeepAlive(this);
            }
        }

        public EditableDoubleViewModel Diameter
        {
            get => m_Diameter;
            // Uses RegisterPropertyDestroyer instead of the command variant, and disposes the
            // previous EditableDoubleViewModel directly rather than through an IDisposable test.
            private set
            {
                if (value != null)
                    RegisterPropertyDestroyer(v => Diameter = v);
                var current = m_Diameter;
                if (!ReferenceEquals(current, value))
                {
                    m_Diameter = value;
                    RaisePropertyChanged("Diameter");
                    current?.Dispose();
                }
                GC.KeepAlive(this);
            }
        }

        public EditableDoubleViewModel ZPosition
        {
            get => m_ZPosition;
            // Same pattern as Diameter: register when non-null, swap, announce, dispose the old
            // wrapper.
            private set
            {
                if (value != null)
                    RegisterPropertyDestroyer(v => ZPosition = v);
                var current = m_ZPosition;
                if (!ReferenceEquals(current, value))
                {
                    m_ZPosition = value;
                    RaisePropertyChanged("ZPosition");
                    current?.Dispose();
                }
                GC.KeepAlive(this);
            }
        }

        public INotifyPropertyChanged BindingParent
        {
            get => m_BindingParent;
            set
            {
                // For an interface type != compares references, so assigning an equal but distinct
                // object still raises PropertyChanged.
                if (m_BindingParent != value)
                {
                    m_BindingParent = value;
                    RaisePropertyChanged("BindingParent");
                }
            }
        }

        private void OnSetSetReferencePointInCommand(string value)
        {
            // Enum.Parse is case-sensitive here: "Diameter" yields 1, while "diameter" throws
            // ArgumentException.
            SetReferencePointIn = (ToolpathLatheReferencePointViewModel.CoordinateAxis)Enum.Parse(typeof (ToolpathLatheReferencePointViewModel.CoordinateAxis), value);
            GC.KeepAlive(this);
        }

        private void OnSetPositionPointByCommand(string value)
        {
            PositionPointBy = (ToolpathLatheReferencePointViewModel.ReferencePoint)Enum.Parse(typeof (ToolpathLatheReferencePointViewModel.ReferencePoint), value);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The numeric values matter because SetReferencePointIn stores them as the native integer.
        /// </summary>
        public enum CoordinateAxis
        {
            Both = 0,
            Diameter = 1,
            ZAxis = 2,
        }

        public enum ReferencePoint
        {
            Absolute = 0,
            Incremental = 1,
        }

        public unsafe CoordinateAxis SetReferencePointIn
        {
            // The native integer is cast without a range check, so a stored 5 reads back as an
            // undefined CoordinateAxis rather than throwing.
            get => (CoordinateAxis)RawNativeModel->SetReferencePointIn;
            set
            {
                // Writes straight to the native model with no equality check, so PropertyChanged
                // is raised even when the value is unchanged.
                RawNativeModel->SetReferencePointIn = (int)value;
                RaisePropertyChanged("SetReferencePointIn");
            }
        }

        public unsafe ReferencePoint PositionPointBy
        {
            // Same unchecked cast as SetReferencePointIn, for the two ReferencePoint values.
            get => (ReferencePoint)RawNativeModel->PositionPointBy;
            set
            {
                RawNativeModel->PositionPointBy = (int)value;
                RaisePropertyChanged("PositionPointBy");
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the managed branch sets m_IsDisposed. Both branches pass their flag on to
            // base.Dispose inside a finally block, so the base always runs.
            if (disposing)
            {
                try
                {
                    if (!m_IsDisposed)
                        m_IsDisposed = true;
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
