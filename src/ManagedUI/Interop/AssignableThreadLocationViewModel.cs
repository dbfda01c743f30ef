/*
 * Binds a thread-location value directly to a native int and lets the UI set it by name through
 * AssignValueCommand. The overridden Value casts in both directions between the enum and the
 * native int. OnAssignValueCommand parses the command's string parameter to the enum before
 * writing through Value.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace ManagedUI.Interop
{
    /// <summary>Editable thread location value that can be assigned from a string.</summary>  
    public class AssignableThreadLocationViewModel : ThreadLocationViewModelBase
    {
        public unsafe AssignableThreadLocationViewModel(IEditableInt* model) : base(model)
        {
            // The command parameter is cast to string, so a non-string parameter throws
            // InvalidCastException before any parsing.
            AssignValueCommand = new ManagedUI.Shared.DelegateCommand(value => OnAssignValueCommand((string)value));
        }

        #region Members
        /// <summary> Command declaration, implementation and accessor. </summary>  
        [DisplayName("AssignValue")]
        public global::System.Windows.Input.ICommand AssignValueCommand { get { return m_AssignValueCommand; } [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private set { if (null != value) RegisterCommandDestroyer(command => AssignValueCommand = command); global::System.IDisposable swap; global::System.Windows.Input.ICommand previous = m_AssignValueCommand; if (!global::System.Object.ReferenceEquals(previous, value)) { m_AssignValueCommand = value; RaisePropertyChanged("AssignValueCommand"); swap = previous as global::System.IDisposable; if (null != swap) swap.Dispose(); } global::System.GC.KeepAlive(this); } }
		private global::System.Windows.Input.ICommand m_AssignValueCommand;
        #endregion


        #region Members

        /// <summary> The current thread location. </summary>  
        public override unsafe BriraTro.Interop.ToolpathLatheThreadOrientationViewModel.ThreadLocation Value { get { return (BriraTro.Interop.ToolpathLatheThreadOrientationViewModel.ThreadLocation)RawNativeModel->Value; } set { RawNativeModel->Value = (int)value; } }

        #endregion

        #region Member Functions
        /// <summary>
        /// Example: "Outer" parses to Outer, and the Value setter then stores 0 in the native
        /// model. A null string makes Enum.Parse throw ArgumentNullException.
        /// </summary>
        private void OnAssignValueCommand(String value)
        {
            // The enum type comes from a member's GetType(), which gives the same type as
            // typeof(ThreadLocation).
            Value = (BriraTro.Interop.ToolpathLatheThreadOrientationViewModel.ThreadLocation)Enum.Parse(BriraTro.Interop.ToolpathLatheThreadOrientationViewModel.ThreadLocation.Outer.GetType(), value);
            GC.KeepAlive(this);
        }
        #endregion

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool isDisposing)
        {
            // This class has no state of its own to release, so both paths forward the flag
            // unchanged.
            if (isDisposing)
            {
                    base.Dispose(true);
            }
            else
            {
                    base.Dispose(false);
            }
        }
    }
}
