/*
 * Two-layer view model for the work-offset-method editable. WorkOffsetMethodViewModelBase passes
 * the enabled, lock and has-value flags straight through to the native model and keeps
 * HasSyntaxError as a managed-only flag. WorkOffsetMethodViewModel adds an AssignValue command
 * that parses a string into WorkOffsetMethod and writes it through the Value override to the
 * native int. Both layers chain their Dispose down to WorkOffsetMethodModelBase, which performs
 * the actual teardown.
 */
using System;
using System.Runtime.ExceptionServices;
using System.ComponentModel;
using System.Windows.Input;
using ManagedUI.Interop;
using MCCoreBase.Interop;
using MCCoreBase.Interop.Planes;
namespace ManagedUI.Interop
{
	/// <summary>
	/// Value here is a plain field with no change notification; WorkOffsetMethodViewModel overrides
	/// it to read and write the native editable.
	/// </summary>
	public abstract class WorkOffsetMethodViewModelBase : WorkOffsetMethodModelBase, IDisposable
	{
		protected unsafe WorkOffsetMethodViewModelBase (IToolpathLatheSpindleOrigin.IEditableWorkOffsetMethod* model) : base (model) { }

		private BriraTro.Interop.ToolpathLatheSpindleOriginViewModel.WorkOffsetMethod m_Value;
		
		public virtual BriraTro.Interop.ToolpathLatheSpindleOriginViewModel.WorkOffsetMethod Value {
			get { return m_Value; }
			set { m_Value = value; }
		}
		
		/// <summary>
		/// These setters write the native field without raising PropertyChanged themselves.
		/// </summary>
		public unsafe bool IsEnabled {
			get => RawNativeModel->IsEnabled;
			set => RawNativeModel->IsEnabled = value;
		}
		
		public unsafe bool IsHardLocked {
			get => RawNativeModel->IsHardLocked;
			set => RawNativeModel->IsHardLocked = value;
		}
		
		public unsafe bool IsSoftLocked {
			get => RawNativeModel->IsSoftLocked;
			set => RawNativeModel->IsSoftLocked = value;
		}
		
		/// <summary>
		/// This flag lives only in managed memory; nothing here passes it to the native model.
		/// </summary>
		public bool HasSyntaxError {
			get;
			set;
		}
		
		public unsafe bool HasValue {
			get => RawNativeModel->HasValue;
			set => RawNativeModel->HasValue = value;
		}
		
		[DisplayName ("EnterKey")]
		public System.Windows.Input.ICommand EnterKeyCommand {
			get { return m_EnterKeyCommand; }
			// Uses the same register, swap, announce and dispose pattern as the other command
			// setters.
			private set {
				if (value != null) {
					RegisterCommandDestroyer (command => this.EnterKeyCommand = command); 
				}
				IDisposable disposable;
				System.Windows.Input.ICommand commandValue = m_EnterKeyCommand;
				if (commandValue != value) {
					System.Windows.Input.ICommand oldobj = commandValue;
					m_EnterKeyCommand = value;
					RaisePropertyChanged ("EnterKeyCommand");
					disposable = oldobj as IDisposable;
					if (disposable != null)
						disposable.Dispose ();
				}
				GC.KeepAlive (this);
			}
		}
		
		private System.Windows.Input.ICommand m_EnterKeyCommand;

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose (bool disposing)
		{
			if (disposing) {
				try {
				}
				finally {
					base.Dispose (true);
				}
			} else {
				try {
				}
				finally {
					base.Dispose (false);
				}
			}
		}
		
	}
	public class WorkOffsetMethodViewModel : WorkOffsetMethodViewModelBase
	{
		public unsafe WorkOffsetMethodViewModel (IToolpathLatheSpindleOrigin.IEditableWorkOffsetMethod* model) : base (model)
		{
			// The command argument is cast to string, so a non-string parameter throws
			// InvalidCastException.
			AssignValueCommand = new ManagedUI.Shared.DelegateCommand (value => OnAssignValueCommand ((string)value));
		}

		/// <summary>
		/// The native value is an int, with Automatic as 0 and Manual as 1; any other native number
		/// comes back as an unnamed enum value.
		/// </summary>
		public override unsafe BriraTro.Interop.ToolpathLatheSpindleOriginViewModel.WorkOffsetMethod Value {
			get => (BriraTro.Interop.ToolpathLatheSpindleOriginViewModel.WorkOffsetMethod)RawNativeModel->Value; set => RawNativeModel->Value = (int)value;
		}
		
		private void OnAssignValueCommand (System.String value)
		{
			// Enum.Parse takes a case-sensitive name or a number, so "Automatic" and "0" both
			// store 0. An unknown name throws ArgumentException and a null argument throws
			// ArgumentNullException.
			Value = (BriraTro.Interop.ToolpathLatheSpindleOriginViewModel.WorkOffsetMethod)System.Enum.Parse (typeof(BriraTro.Interop.ToolpathLatheSpindleOriginViewModel.WorkOffsetMethod), value);
			GC.KeepAlive (this);
		}
		
		[DisplayName ("AssignValue")]
		public System.Windows.Input.ICommand AssignValueCommand {
			get { return m_AssignValueCommand; }
			private set {
				if (value != null) {
					RegisterCommandDestroyer (command => this.AssignValueCommand = command); 
				}
				IDisposable disposable;
				System.Windows.Input.ICommand commandValue = m_AssignValueCommand;
				if (commandValue != value) {
					System.Windows.Input.ICommand oldobj = commandValue;
					m_AssignValueCommand = value;
					RaisePropertyChanged ("AssignValueCommand");
					disposable = oldobj as IDisposable;
					if (disposable != null)
						disposable.Dispose ();
				}
				GC.KeepAlive (this);
			}
		}
		
		private System.Windows.Input.ICommand m_AssignValueCommand;

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose (bool disposing)
		{
			// Unlike the base layer, the finalizer path calls the base directly without a try
			// block. Both paths end in WorkOffsetMethodModelBase, which releases nothing when
			// disposing is false.
			if (disposing) {
				try {
				}
				finally {
					base.Dispose (true);
				}
			} else {
				base.Dispose (false);
			}
		}
		
	}
}
