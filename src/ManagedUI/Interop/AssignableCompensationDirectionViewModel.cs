	/*
	 * Exposes the native compensation-direction field as an enum value and adds a command that
	 * assigns it from a string. Value reads and writes the native int through RawNativeModel on
	 * every access, overriding the managed field kept by EditableValueViewModelBase.
	 * AssignValueCommand parses its parameter and writes the result into that property.
	 */
	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.InteropServices;
	using System.Runtime.ExceptionServices;
	using MCCoreBase.Interop.Chaining;
	using ManagedUI.Shared;
	using BriraTro.Interop.Toolpath.BAxis;

namespace ManagedUI.Interop
{
	#region Constructors and Destructors

	// **DO NOT MODIFY** - automatically generated code
	[SuppressMessageAttribute("Microsoft.Design", "CA1053")]
	public class AssignableCompensationDirectionViewModel : 
		global::ManagedUI.Interop.EditableValueViewModelBase
	{
		public unsafe AssignableCompensationDirectionViewModel (IToolpathLatheBAxisGeometryChain.IEditableCompensationDirection* model) : base (model)
		{
			// The command parameter is cast to string, so a non-string parameter throws
			// InvalidCastException when the command runs.
			AssignValueCommand = new DelegateCommand(value => OnAssignValueCommand((string)value));
		}

		#region Properties

		[DisplayName("AssignValue")]
		public System.Windows.Input.ICommand AssignValueCommand
		{
			get { return m_AssignValueCommand; }
			private set
			{
				if( null != value )
				{
					RegisterCommandDestroyer( newAssignValueCommand => AssignValueCommand = newAssignValueCommand );
				}

				System.Windows.Input.ICommand oldValue = m_AssignValueCommand;
				if (oldValue != value)
				{
					m_AssignValueCommand = value;
					RaisePropertyChanged ("AssignValueCommand");

					IDisposable disposable = oldValue as IDisposable;
					if (null != disposable)
					{
						disposable.Dispose ();
					}
				}
				GC.KeepAlive (this);
			}
		}

		/// <summary>
		/// A native 0 reads as Left and 1 reads as Right. Setting Right writes 1 to the native
		/// model.
		/// </summary>
		public override unsafe BriraTro.Interop.Toolpath.BAxis.ToolpathLatheBAxisGeometryChainViewModel.CompensationDirection Value { get => (BriraTro.Interop.Toolpath.BAxis.ToolpathLatheBAxisGeometryChainViewModel.CompensationDirection)RawNativeModel->Value; set => RawNativeModel->Value = (int)value; }

		#endregion

		#region Command Execute and CanExecute Delegates

		private void OnAssignValueCommand(string value)
		{
			// Enum.Parse is case-sensitive here. "Right" assigns Right, "right" throws
			// ArgumentException, and a numeric string such as "1" also parses to Right. A null
			// parameter throws ArgumentNullException before anything is written.
			Value = (BriraTro.Interop.Toolpath.BAxis.ToolpathLatheBAxisGeometryChainViewModel.CompensationDirection)Enum.Parse (typeof (BriraTro.Interop.Toolpath.BAxis.ToolpathLatheBAxisGeometryChainViewModel.CompensationDirection), value);
			GC.KeepAlive (this);
		}

		#endregion

		#region IModelObserver Service Requirements

		/// <summary>
		/// Begin local IDisposable Impl.
		/// </summary>
		[SuppressMessageAttribute("Microsoft.Design", "CA1063")]
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose ([MarshalAs( UnmanagedType.U1 )] bool disposing)
		{
			if (disposing)
			{
				try { }
				finally { base.Dispose(disposing); }
			}
			else
			{
				try { }
				finally { base.Dispose(disposing); }
			}
		}

		#endregion

		#region Bridge Variables

		private System.Windows.Input.ICommand m_AssignValueCommand;

		#endregion
	}

	#endregion
}
