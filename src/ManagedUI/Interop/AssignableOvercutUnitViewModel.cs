/*
 * Editor for the overcut unit that reads and writes the choice directly on the native model as an
 * integer. AssignValueCommand takes the unit name as a string, parses it to OvercutUnit and stores
 * it through Value.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::System.Text;
using global::System.Windows.Input;
using global::BriraTro.Interop;

namespace ManagedUI.Interop
{
	public class AssignableOvercutUnitViewModel : OvercutEditorBase
	{
		public unsafe AssignableOvercutUnitViewModel(IToolpathLatheThreadOvercut.IEditableOvercutUnit* model) : base(model)
		{
			// The command parameter is cast to string, so a non-string parameter throws
			// InvalidCastException.
			AssignValueCommand = new global::ManagedUI.Shared.DelegateCommand(value => OnAssignValueCommand((string)value));
		}

		[global::System.ComponentModel.DisplayName("AssignValue")]
		public ICommand AssignValueCommand
		{
			get
			{
				return this.m_AssignValueCommand;
			}
			private set
			{
				if (value != null)
				{
					base.RegisterCommandDestroyer(new Action<ICommand>(command => this.AssignValueCommand = command));
				}
				ICommand assignValueCommand = this.m_AssignValueCommand;
				if (assignValueCommand != value)
				{
					this.m_AssignValueCommand = value;
					base.RaisePropertyChanged("AssignValueCommand");
					IDisposable disposable = assignValueCommand as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		private void OnAssignValueCommand(string value)
		{
			// Enum.Parse here is case-sensitive and also accepts numeric text. Both "Revolutions"
			// and "1" store 1 in the native model; an unknown name throws ArgumentException.
			this.Value = (ToolpathLatheThreadOvercutViewModel.OvercutUnit)Enum.Parse(typeof(ToolpathLatheThreadOvercutViewModel.OvercutUnit), value);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Overrides the field-backed Value of OvercutEditorBase, so that field is bypassed. The
		/// cast maps native 0 to Units and 1 to Revolutions.
		/// </summary>
		public override unsafe ToolpathLatheThreadOvercutViewModel.OvercutUnit Value
		{
			get => (ToolpathLatheThreadOvercutViewModel.OvercutUnit)RawNativeModel->Value;
			set => RawNativeModel->Value = (int)value;
		}

		[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			// Only the base teardown runs, on either path.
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
				base.Dispose(false);
			}
		}

		private ICommand m_AssignValueCommand;
	}
}
