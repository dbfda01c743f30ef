/*
 * Gives thread-location view models a common shape over an observable native value: a virtual
 * ThreadLocation Value, an EnterKey command slot and a set of state flags. IsEnabled,
 * IsHardLocked, IsSoftLocked and HasValue read and write the native model directly. HasSyntaxError
 * and the base Value live only in managed storage. Subclasses override Value to route it to native
 * storage instead, and the bool accessors marshal as a single byte.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace ManagedUI.Interop
{
    /// <summary>Base view model for an editable thread location value.</summary>  
    public abstract class ThreadLocationViewModelBase : ObservableValueViewModelBase, IDisposable
    {
        /// <summary>
        /// The native pointer goes unchanged to ObservableValueViewModelBase, which supplies
        /// RawNativeModel to the flag accessors below.
        /// </summary>
        protected unsafe ThreadLocationViewModelBase(IEditableInt* model) : base(model) { }

        
        /// <summary>Standard dispose pattern, if you inherited from this class, protecte to allow you to unregister.</summary>  
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool isDisposing)
        {
            // Both branches just forward the flag. The try with only a finally keeps the base call
            // guaranteed, matching the dispose pattern the derived classes use.
            if (isDisposing)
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

        #region Members
        /// <summary> Command declaration, implementation and accessor. </summary>  
        [DisplayName("EnterKey")]
        public global::System.Windows.Input.ICommand EnterKeyCommand { get { return m_EnterKeyCommand; } [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private set { if (null != value) RegisterCommandDestroyer(command => EnterKeyCommand = command); global::System.IDisposable swap; global::System.Windows.Input.ICommand previous = m_EnterKeyCommand; if (!global::System.Object.ReferenceEquals(previous, value)) { m_EnterKeyCommand = value; RaisePropertyChanged("EnterKeyCommand"); swap = previous as global::System.IDisposable; if (null != swap) swap.Dispose(); } global::System.GC.KeepAlive(this); } }
		/// <summary>
		/// Holds the current EnterKey command. Changes go only through the private setter above,
		/// which raises PropertyChanged and disposes the replaced command if it is IDisposable.
		/// </summary>
		private global::System.Windows.Input.ICommand m_EnterKeyCommand;
        #endregion
        
        #region Members
        /// <summary> The current thread location. </summary>  
        public virtual BriraTro.Interop.ToolpathLatheThreadOrientationViewModel.ThreadLocation Value { get { return m_Value; } set { m_Value = value; } }
		/// <summary>
		/// This is the backing field for the base Value only. Because ThreadLocation defaults to 0,
		/// an untouched instance reports Outer.
		/// </summary>
		private BriraTro.Interop.ToolpathLatheThreadOrientationViewModel.ThreadLocation m_Value;
        #endregion

        #region Members
        /// <summary> Attribute Accessor </summary>  
        public unsafe bool IsEnabled { [return: MarshalAs(UnmanagedType.U1)] get => RawNativeModel->IsEnabled; [param: MarshalAs(UnmanagedType.U1)] set => RawNativeModel->IsEnabled = value; }
        /// <summary> Attribute Accessor </summary>  
        public unsafe bool IsHardLocked { [return: MarshalAs(UnmanagedType.U1)] get => RawNativeModel->IsHardLocked; [param: MarshalAs(UnmanagedType.U1)] set => RawNativeModel->IsHardLocked = value; }
        /// <summary> Attribute Accessor </summary>  
        public unsafe bool IsSoftLocked { [return: MarshalAs(UnmanagedType.U1)] get => RawNativeModel->IsSoftLocked; [param: MarshalAs(UnmanagedType.U1)] set => RawNativeModel->IsSoftLocked = value; }
        /// <summary> Attribute Accessor </summary>  
        public bool HasSyntaxError { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        /// <summary> Attribute Accessor </summary>  
        public unsafe bool HasValue { [return: MarshalAs(UnmanagedType.U1)] get => RawNativeModel->HasValue; [param: MarshalAs(UnmanagedType.U1)] set => RawNativeModel->HasValue = value; }
        #endregion
    }
}
