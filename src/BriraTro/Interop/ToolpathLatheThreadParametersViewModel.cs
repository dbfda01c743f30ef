/*
 * Wraps a native thread parameters model. The constructor builds editable view models for the
 * start and end positions, plus two commands that ask the native model to select those positions.
 * Each private setter registers a destroyer lambda with ThreadParametersViewModelBase, raises
 * PropertyChanged, then disposes the value it replaced. During base teardown those lambdas are
 * called with null, which clears both commands and both positions before the native parameters are
 * released.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Text;
using global::System.Windows.Input;
using global::ManagedUI.Interop;

namespace BriraTro.Interop
{
	public class ToolpathLatheThreadParametersViewModel : ThreadParametersViewModelBase
	{
		public unsafe ToolpathLatheThreadParametersViewModel(IToolpathLatheThreadParameters* model) : base(model)
		{
			this.StartPosition = new EditableDoubleViewModel(model->StartPosition);
			this.EndPosition = new EditableDoubleViewModel(model->EndPosition);
			// The lambda reads RawNativeModel when the command runs, not at construction, and it
			// ignores the command parameter.
			this.SelectStartPositionCommand = new ManagedUI.Shared.DelegateCommand(parameter => this.RawNativeModel->SelectStartPosition());
			this.SelectEndPositionCommand = new ManagedUI.Shared.DelegateCommand(parameter => this.RawNativeModel->SelectEndPosition());
		}

		public EditableDoubleViewModel StartPosition
		{
			get
			{
				return this.m_StartPosition;
			}
			private set
			{
				// Registration happens on each non-null assignment. The constructor assigns once,
				// so the base ends up with one property destroyer per position. A destroyer call
				// with null skips this branch.
				if (value != null)
				{
					base.RegisterPropertyDestroyer(new Action<EditableDoubleViewModel>(position => this.StartPosition = position));
				}
				EditableDoubleViewModel startPosition = this.m_StartPosition;
				if (startPosition != value)
				{
					this.m_StartPosition = value;
					// Raised before the old instance is disposed, so bindings move to the new
					// value first.
					base.RaisePropertyChanged("StartPosition");
					if (startPosition != null)
					{
						startPosition.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		public EditableDoubleViewModel EndPosition
		{
			get
			{
				return this.m_EndPosition;
			}
			private set
			{
				if (value != null)
				{
					base.RegisterPropertyDestroyer(new Action<EditableDoubleViewModel>(position => this.EndPosition = position));
				}
				EditableDoubleViewModel endPosition = this.m_EndPosition;
				if (endPosition != value)
				{
					this.m_EndPosition = value;
					base.RaisePropertyChanged("EndPosition");
					if (endPosition != null)
					{
						endPosition.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		[global::System.ComponentModel.DisplayName("SelectStartPosition")]
		public global::System.Windows.Input.ICommand SelectStartPositionCommand
		{
			get
			{
				return this.m_SelectStartPositionCommand;
			}
			private set
			{
				if (value != null)
				{
					// Command destroyers are combined into one multicast delegate, so a single
					// call with null clears both commands.
					base.RegisterCommandDestroyer(new Action<ICommand>(command => this.SelectStartPositionCommand = command));
				}
				ICommand selectStartPositionCommand = this.m_SelectStartPositionCommand;
				if (selectStartPositionCommand != value)
				{
					this.m_SelectStartPositionCommand = value;
					base.RaisePropertyChanged("SelectStartPositionCommand");
					// The old command is disposed only if it implements IDisposable; otherwise it
					// is simply dropped.
					IDisposable disposable = selectStartPositionCommand as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		[global::System.ComponentModel.DisplayName("SelectEndPosition")]
		public global::System.Windows.Input.ICommand SelectEndPositionCommand
		{
			get
			{
				return this.m_SelectEndPositionCommand;
			}
			private set
			{
				if (value != null)
				{
					base.RegisterCommandDestroyer(new Action<ICommand>(command => this.SelectEndPositionCommand = command));
				}
				ICommand selectEndPositionCommand = this.m_SelectEndPositionCommand;
				if (selectEndPositionCommand != value)
				{
					this.m_SelectEndPositionCommand = value;
					base.RaisePropertyChanged("SelectEndPositionCommand");
					IDisposable disposable = selectEndPositionCommand as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			// Marks this level disposed, then always continues into the base. The base teardown
			// runs the registered destroyers and releases the native handles.
			if (disposing)
			{
				try
				{
					if (!this.m_IsDisposed)
					{
						this.m_IsDisposed = true;
					}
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

		private bool m_IsDisposed;

		private ICommand m_SelectStartPositionCommand;

		private ICommand m_SelectEndPositionCommand;

		private EditableDoubleViewModel m_StartPosition;

		private EditableDoubleViewModel m_EndPosition;
	}
}
