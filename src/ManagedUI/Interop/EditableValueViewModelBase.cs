	/*
	 * Base view model for an editable native value, built on ValidatedNativeViewModel. It adds a
	 * Value, state flags and an enter-key command. Value is virtual and backed by a managed field
	 * here, so it reaches the native model only when a subclass overrides it, as
	 * AssignableCompensationDirectionViewModel does. IsEnabled, IsHardLocked, IsSoftLocked and
	 * HasValue read and write the native model on every access. HasSyntaxError lives only in this
	 * managed object.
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
	[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506")]
	[SuppressMessageAttribute("Microsoft.Design", "CA1053")]
	public abstract class EditableValueViewModelBase : 
		global::ManagedUI.Interop.ValidatedNativeViewModel, global::System.IDisposable
	{
		protected unsafe EditableValueViewModelBase (IToolpathLatheBAxisGeometryChain.IEditableCompensationDirection* model) : base (model) { }

		#region Properties

		[DisplayName("EnterKey")]
		public System.Windows.Input.ICommand EnterKeyCommand
		{
			get { return m_EnterKeyCommand; }
			// Uses the same pattern as the other command setters: it registers with the base
			// command destroyer, raises the change, then disposes the old command if that command
			// is IDisposable.
			private set
			{
				if( null != value )
				{
					RegisterCommandDestroyer( newEnterKeyCommand => EnterKeyCommand = newEnterKeyCommand );
				}

				System.Windows.Input.ICommand oldValue = m_EnterKeyCommand;
				if (oldValue != value)
				{
					m_EnterKeyCommand = value;
					RaisePropertyChanged ("EnterKeyCommand");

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
		/// Reads and writes only m_Value. An override that goes to the native model bypasses this
		/// field entirely.
		/// </summary>
		public virtual BriraTro.Interop.Toolpath.BAxis.ToolpathLatheBAxisGeometryChainViewModel.CompensationDirection Value
		{
			get { return m_Value; }
			set { m_Value = value; }
		}

		public unsafe bool IsEnabled { [return: MarshalAs(UnmanagedType.U1)] get => RawNativeModel->IsEnabled; [param: MarshalAs(UnmanagedType.U1)] set => RawNativeModel->IsEnabled = value; }

		public unsafe bool IsHardLocked { [return: MarshalAs(UnmanagedType.U1)] get => RawNativeModel->IsHardLocked; [param: MarshalAs(UnmanagedType.U1)] set => RawNativeModel->IsHardLocked = value; }

		public unsafe bool IsSoftLocked { [return: MarshalAs(UnmanagedType.U1)] get => RawNativeModel->IsSoftLocked; [param: MarshalAs(UnmanagedType.U1)] set => RawNativeModel->IsSoftLocked = value; }

		/// <summary>
		/// Never passed to the native model. It starts false and changes only when assigned through
		/// this property.
		/// </summary>
		public bool HasSyntaxError { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

		public unsafe bool HasValue { [return: MarshalAs(UnmanagedType.U1)] get => RawNativeModel->HasValue; [param: MarshalAs(UnmanagedType.U1)] set => RawNativeModel->HasValue = value; }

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

		private System.Windows.Input.ICommand m_EnterKeyCommand;
		private BriraTro.Interop.Toolpath.BAxis.ToolpathLatheBAxisGeometryChainViewModel.CompensationDirection m_Value;

		#endregion
	}

	#endregion
}
