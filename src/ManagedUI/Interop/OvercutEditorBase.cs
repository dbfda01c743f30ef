/*
 * Adds the editing state of an overcut unit on top of OvercutUnitModelBase. The enabled, lock and
 * has-value flags read and write the native unit directly through RawNativeModel. Value and
 * HasSyntaxError live only in managed storage, unless a subclass overrides Value as
 * AssignableOvercutUnitViewModel does. Disposal forwards to the base on both paths.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::System.Text;
using global::System.Windows.Input;
using global::BriraTro.Interop;

namespace ManagedUI.Interop
{
	public abstract class OvercutEditorBase : OvercutUnitModelBase, global::System.IDisposable
	{
		protected unsafe OvercutEditorBase(IToolpathLatheThreadOvercut.IEditableOvercutUnit* model) : base(model) { }

		[global::System.ComponentModel.DisplayName("EnterKey")]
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
					// Follows the shared pattern: a non-null command registers a destroyer with
					// the base. The base teardown calls that destroyer with null, which clears the
					// property and disposes the command.
					base.RegisterCommandDestroyer(new Action<ICommand>(command => this.EnterKeyCommand = command));
				}
				ICommand enterKeyCommand = this.m_EnterKeyCommand;
				if (enterKeyCommand != value)
				{
					this.m_EnterKeyCommand = value;
					base.RaisePropertyChanged("EnterKeyCommand");
					IDisposable disposable = enterKeyCommand as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Backed by a field and raises no PropertyChanged. AssignableOvercutUnitViewModel replaces
		/// it with a native read and write.
		/// </summary>
		public virtual ToolpathLatheThreadOvercutViewModel.OvercutUnit Value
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

		public unsafe bool IsEnabled
		{
			// Each access goes to the native unit, so nothing is cached, and the setter raises no
			// PropertyChanged here.
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			get => RawNativeModel->IsEnabled;
			[param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			set => RawNativeModel->IsEnabled = value;
		}

		public unsafe bool IsHardLocked
		{
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			get => RawNativeModel->IsHardLocked;
			[param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			set => RawNativeModel->IsHardLocked = value;
		}

		public unsafe bool IsSoftLocked
		{
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			get => RawNativeModel->IsSoftLocked;
			[param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			set => RawNativeModel->IsSoftLocked = value;
		}

		/// <summary>
		/// Managed only; nothing here sends it to the native unit.
		/// </summary>
		public bool HasSyntaxError
		{
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			get;
			[param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			set;
		}

		public unsafe bool HasValue
		{
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			get => RawNativeModel->HasValue;
			[param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			set => RawNativeModel->HasValue = value;
		}

		[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			// Nothing extra is released at this level; the finally keeps the base call on both
			// paths.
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
				try
				{
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}

		private ICommand m_EnterKeyCommand;

		private ToolpathLatheThreadOvercutViewModel.OvercutUnit m_Value;
	}
}
