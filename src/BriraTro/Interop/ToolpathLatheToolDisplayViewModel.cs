/*
 * Binds a native tool-display model to enum properties for its generation mode and tool display
 * method, which the native side stores as ints. Its Delay and StepSize values are wrapped in
 * editable view models. Two commands take a member name as a string, parse it and assign it
 * through the matching property, so both routes raise the same notification. Setters register
 * themselves with the base for teardown.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Input;
using ManagedUI.Interop;

namespace BriraTro.Interop
{
	public partial class ToolpathLatheToolDisplayViewModel : ToolDisplayViewModelBase
	{
		/// <summary>
		/// model is dereferenced directly to read Delay and StepSize, so it must point to a live
		/// native object.
		/// </summary>
		public unsafe ToolpathLatheToolDisplayViewModel(IToolpathLatheToolDisplay* model) : base(model)
		{
			Delay = new EditableDoubleViewModel(model->Delay);
			StepSize = new EditableDoubleViewModel(model->StepSize);
			EnumGenerateDisplayByCommand = new ManagedUI.Shared.DelegateCommand(value => OnEnumGenerateDisplayByCommand((string)value));
			EnumDisplayToolByCommand = new ManagedUI.Shared.DelegateCommand(value => OnEnumDisplayToolByCommand((string)value));
		}

		private bool m_IsDisposed;

		private ICommand m_EnumGenerateDisplayByCommand;

		private ICommand m_EnumDisplayToolByCommand;

		private EditableDoubleViewModel m_Delay;

		private EditableDoubleViewModel m_StepSize;

		public enum GenerationMode
		{
			Run,
			Step
		}

		public enum ToolDisplayMethod
		{
			Endpoints,
			Interpolate
		}

		public unsafe GenerationMode GenerateDisplayBy
		{
			// No range check: a native int other than 0 or 1 yields an unnamed GenerationMode.
			get { return (GenerationMode)RawNativeModel->GenerateDisplayBy; }
			set
			{
				RawNativeModel->GenerateDisplayBy = (int)value;
				RaisePropertyChanged("GenerateDisplayBy");
			}
		}

		public unsafe ToolDisplayMethod DisplayToolBy
		{
			get { return (ToolDisplayMethod)RawNativeModel->DisplayToolBy; }
			set
			{
				RawNativeModel->DisplayToolBy = (int)value;
				RaisePropertyChanged("DisplayToolBy");
			}
		}

		[global::System.ComponentModel.DisplayNameAttribute("EnumGenerateDisplayBy")]
		public ICommand EnumGenerateDisplayByCommand
		{
			get
			{
				return m_EnumGenerateDisplayByCommand;
			}
			// A non-null value is registered before the equality check, so re-assigning the same
			// command still registers again. Replacing a command raises the change before the old
			// one is disposed, when it is IDisposable.
			private set
			{
				if (value != null)
				{
					RegisterCommandDestroyer(command => EnumGenerateDisplayByCommand = command);
				}
				ICommand previous = m_EnumGenerateDisplayByCommand;
				if (previous != value)
				{
					m_EnumGenerateDisplayByCommand = value;
					RaisePropertyChanged("EnumGenerateDisplayByCommand");
					IDisposable disposable = previous as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		[global::System.ComponentModel.DisplayNameAttribute("EnumDisplayToolBy")]
		public ICommand EnumDisplayToolByCommand
		{
			get
			{
				return m_EnumDisplayToolByCommand;
			}
			private set
			{
				if (value != null)
				{
					RegisterCommandDestroyer(command => EnumDisplayToolByCommand = command);
				}
				ICommand previous = m_EnumDisplayToolByCommand;
				if (previous != value)
				{
					m_EnumDisplayToolByCommand = value;
					RaisePropertyChanged("EnumDisplayToolByCommand");
					IDisposable disposable = previous as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		public EditableDoubleViewModel Delay
		{
			get
			{
				return m_Delay;
			}
			private set
			{
				if (value != null)
				{
					// The registered lambda reassigns this property. Calling it with null clears
					// m_Delay, raises "Delay" and disposes the old view model.
					RegisterPropertyDestroyer(viewModel => Delay = viewModel);
				}
				EditableDoubleViewModel previous = m_Delay;
				if (previous != value)
				{
					m_Delay = value;
					RaisePropertyChanged("Delay");
					if (previous != null)
					{
						previous.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		public EditableDoubleViewModel StepSize
		{
			get
			{
				return m_StepSize;
			}
			private set
			{
				if (value != null)
				{
					RegisterPropertyDestroyer(viewModel => StepSize = viewModel);
				}
				EditableDoubleViewModel previous = m_StepSize;
				if (previous != value)
				{
					m_StepSize = value;
					RaisePropertyChanged("StepSize");
					if (previous != null)
					{
						previous.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		private void OnEnumGenerateDisplayByCommand(string value)
		{
			// Enum.Parse throws ArgumentException when value names no GenerationMode member; both
			// "Step" and "1" select Step.
			GenerateDisplayBy = (GenerationMode)Enum.Parse(typeof(GenerationMode), value);
			GC.KeepAlive(this);
		}

		private void OnEnumDisplayToolByCommand(string value)
		{
			DisplayToolBy = (ToolDisplayMethod)Enum.Parse(typeof(ToolDisplayMethod), value);
			GC.KeepAlive(this);
		}

		[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool isDisposing)
		{
			if (isDisposing)
			{
				try
				{
					if (!m_IsDisposed)
					{
						m_IsDisposed = true;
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
	}
}
