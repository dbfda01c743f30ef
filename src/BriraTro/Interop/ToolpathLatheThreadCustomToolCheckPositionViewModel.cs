/*
 * Binds a native thread tool-check-position model to data binding. The three enum properties read
 * and write int fields on the native object through RawNativeModel, and D, Z and
 * IsUsingReferencePoints wrap native values in editable view models. Each enum command takes a
 * member name as a string, parses it and assigns it through the matching property setter, so both
 * routes raise the same notification. Every notification passes through the RaisePropertyChanged
 * override, which recomputes whether D and Z are editable. Each property setter registers itself
 * with the base, and disposal later calls it with null to clear and dispose what it holds.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Input;
using ManagedUI.Interop;

namespace BriraTro.Interop
{
	public partial class ToolpathLatheThreadCustomToolCheckPositionViewModel : ToolCheckPositionViewModelBase
	{
		/// <summary>
		/// The base constructor runs first and creates the native handle, so RawNativeModel works
		/// here. D and Z must be assigned before the closing RaisePropertyChanged("InspectToolAt").
		/// That call reaches the override and sets IsEnabled on both, which would dereference a
		/// null m_D if raised earlier.
		/// </summary>
		public unsafe ToolpathLatheThreadCustomToolCheckPositionViewModel(IToolpathLatheThreadCustomToolCheckPosition* model) : base(model)
		{
			IsUsingReferencePoints = new EditableBoolViewModel(model->IsUsingReferencePoints);
			D = new EditableDoubleViewModel(model->D);
			Z = new EditableDoubleViewModel(model->Z);
			// The command parameter is cast to string, so a parameter of any other type throws
			// InvalidCastException before parsing starts.
			EnumInspectToolAtCommand = new ManagedUI.Shared.DelegateCommand(value => OnEnumInspectToolAtCommand((string)value));
			EnumDefineCoordinateInCommand = new ManagedUI.Shared.DelegateCommand(value => OnEnumDefineCoordinateInCommand((string)value));
			EnumPositionCoordinateByCommand = new ManagedUI.Shared.DelegateCommand(value => OnEnumPositionCoordinateByCommand((string)value));
			SelectToolCheckPositionCommand = new ManagedUI.Shared.DelegateCommand(value => RawNativeModel->SelectToolCheckPosition());
			RaisePropertyChanged("InspectToolAt");
		}

		private bool m_IsDisposed;

		private ICommand m_EnumInspectToolAtCommand;

		private ICommand m_EnumDefineCoordinateInCommand;

		private ICommand m_EnumPositionCoordinateByCommand;

		private ICommand m_SelectToolCheckPositionCommand;

		private EditableBoolViewModel m_IsUsingReferencePoints;

		private EditableDoubleViewModel m_D;

		private EditableDoubleViewModel m_Z;

		private global::System.ComponentModel.INotifyPropertyChanged m_BindingParent;

		public enum CoordinateAxis
		{
			Both,
			D,
			Z
		}

		public enum Position
		{
			Home,
			UserDefined
		}

		public enum PositionType
		{
			Absolute,
			Incremental
		}

		public unsafe Position InspectToolAt
		{
			// The native int is cast to Position without a range check, so a value other than 0
			// (Home) or 1 (UserDefined) comes back as an unnamed Position.
			get { return (Position)RawNativeModel->InspectToolAt; }
			set
			{
				RawNativeModel->InspectToolAt = (int)value;
				RaisePropertyChanged("InspectToolAt");
			}
		}

		public unsafe CoordinateAxis DefineCoordinateIn
		{
			get { return (CoordinateAxis)RawNativeModel->DefineCoordinateIn; }
			set
			{
				RawNativeModel->DefineCoordinateIn = (int)value;
				RaisePropertyChanged("DefineCoordinateIn");
			}
		}

		public unsafe PositionType PositionCoordinateBy
		{
			get { return (PositionType)RawNativeModel->PositionCoordinateBy; }
			set
			{
				RawNativeModel->PositionCoordinateBy = (int)value;
				RaisePropertyChanged("PositionCoordinateBy");
			}
		}

		/// <summary>
		/// Forwards every name to the base first. Then, for the names listed below, it recomputes
		/// the editable state of both coordinates. A null name is not in the list, so it only
		/// passes through.
		/// </summary>
		public override void RaisePropertyChanged(string propertyName)
		{
			base.RaisePropertyChanged(propertyName);
			System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
			list.Add("InspectToolAt");
			list.Add("DefineCoordinateIn");
			list.Add(string.Empty);
			// Only changes to InspectToolAt or DefineCoordinateIn, or a host change that names
			// every property, affect which coordinates are editable; other names just pass through.
			if (list.Contains(propertyName))
			{
				EditableDoubleViewModel d = m_D;
				bool isEnabledD;
				// D is editable only for a user-defined position whose axis is Both or D. For
				// example, UserDefined with axis Z gives D disabled and Z enabled, UserDefined
				// with Both enables both, and Home disables both whatever the axis is.
				if (InspectToolAt == Position.UserDefined && DefineCoordinateIn != CoordinateAxis.Z)
				{
					isEnabledD = true;
				}
				else
				{
					isEnabledD = false;
				}
				d.IsEnabled = isEnabledD;
				EditableDoubleViewModel z = m_Z;
				bool isEnabled;
				if (InspectToolAt == Position.UserDefined && DefineCoordinateIn != CoordinateAxis.D)
				{
					isEnabled = true;
				}
				else
				{
					isEnabled = false;
				}
				z.IsEnabled = isEnabled;
			}
			// Keeps this object reachable until here, so the collector cannot treat it as dead
			// while the call still works through its native pointers.
			GC.KeepAlive(this);
		}

		[global::System.ComponentModel.DisplayNameAttribute("EnumInspectToolAt")]
		public ICommand EnumInspectToolAtCommand
		{
			get
			{
				return m_EnumInspectToolAtCommand;
			}
			// A non-null value adds this setter to the base's command destroyer before the
			// equality check, so assigning the same command again registers once more. Disposal
			// calls the setter with null, which clears the field, raises the change and then
			// disposes the old command if it is IDisposable.
			private set
			{
				if (value != null)
				{
					RegisterCommandDestroyer(command => EnumInspectToolAtCommand = command);
				}
				ICommand previous = m_EnumInspectToolAtCommand;
				if (previous != value)
				{
					m_EnumInspectToolAtCommand = value;
					RaisePropertyChanged("EnumInspectToolAtCommand");
					IDisposable disposable = previous as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		[global::System.ComponentModel.DisplayNameAttribute("EnumDefineCoordinateIn")]
		public ICommand EnumDefineCoordinateInCommand
		{
			get
			{
				return m_EnumDefineCoordinateInCommand;
			}
			private set
			{
				if (value != null)
				{
					RegisterCommandDestroyer(command => EnumDefineCoordinateInCommand = command);
				}
				ICommand previous = m_EnumDefineCoordinateInCommand;
				if (previous != value)
				{
					m_EnumDefineCoordinateInCommand = value;
					RaisePropertyChanged("EnumDefineCoordinateInCommand");
					IDisposable disposable = previous as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		[global::System.ComponentModel.DisplayNameAttribute("EnumPositionCoordinateBy")]
		public ICommand EnumPositionCoordinateByCommand
		{
			get
			{
				return m_EnumPositionCoordinateByCommand;
			}
			private set
			{
				if (value != null)
				{
					RegisterCommandDestroyer(command => EnumPositionCoordinateByCommand = command);
				}
				ICommand previous = m_EnumPositionCoordinateByCommand;
				if (previous != value)
				{
					m_EnumPositionCoordinateByCommand = value;
					RaisePropertyChanged("EnumPositionCoordinateByCommand");
					IDisposable disposable = previous as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		[global::System.ComponentModel.DisplayNameAttribute("SelectToolCheckPosition")]
		public ICommand SelectToolCheckPositionCommand
		{
			get
			{
				return m_SelectToolCheckPositionCommand;
			}
			private set
			{
				if (value != null)
				{
					RegisterCommandDestroyer(command => SelectToolCheckPositionCommand = command);
				}
				ICommand previous = m_SelectToolCheckPositionCommand;
				if (previous != value)
				{
					m_SelectToolCheckPositionCommand = value;
					RaisePropertyChanged("SelectToolCheckPositionCommand");
					IDisposable disposable = previous as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		public EditableBoolViewModel IsUsingReferencePoints
		{
			get
			{
				return m_IsUsingReferencePoints;
			}
			// Disposal invokes the registered lambda with null. The change is raised first, and
			// only then is the previous EditableBoolViewModel disposed.
			private set
			{
				if (value != null)
				{
					RegisterBoolPropertyDestroyer(viewModel => IsUsingReferencePoints = viewModel);
				}
				EditableBoolViewModel previous = m_IsUsingReferencePoints;
				if (previous != value)
				{
					m_IsUsingReferencePoints = value;
					RaisePropertyChanged("IsUsingReferencePoints");
					if (previous != null)
					{
						previous.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		public EditableDoubleViewModel D
		{
			get
			{
				return m_D;
			}
			private set
			{
				if (value != null)
				{
					RegisterDoublePropertyDestroyer(viewModel => D = viewModel);
				}
				EditableDoubleViewModel previous = m_D;
				if (previous != value)
				{
					m_D = value;
					RaisePropertyChanged("D");
					if (previous != null)
					{
						previous.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		public EditableDoubleViewModel Z
		{
			get
			{
				return m_Z;
			}
			private set
			{
				if (value != null)
				{
					RegisterDoublePropertyDestroyer(viewModel => Z = viewModel);
				}
				EditableDoubleViewModel previous = m_Z;
				if (previous != value)
				{
					m_Z = value;
					RaisePropertyChanged("Z");
					if (previous != null)
					{
						previous.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		public global::System.ComponentModel.INotifyPropertyChanged BindingParent
		{
			get
			{
				return m_BindingParent;
			}
			set
			{
				// Compares by reference, so assigning the same parent again raises nothing.
				if (!object.ReferenceEquals(m_BindingParent, value))
				{
					m_BindingParent = value;
					RaisePropertyChanged("BindingParent");
				}
			}
		}

		private void OnEnumInspectToolAtCommand(string value)
		{
			// Enum.Parse is case-sensitive here and throws ArgumentException for a name that is
			// not a Position member. It also accepts a numeric string, so "1" sets UserDefined.
			InspectToolAt = (Position)Enum.Parse(typeof(Position), value);
			GC.KeepAlive(this);
		}

		private void OnEnumDefineCoordinateInCommand(string value)
		{
			DefineCoordinateIn = (CoordinateAxis)Enum.Parse(typeof(CoordinateAxis), value);
			GC.KeepAlive(this);
		}

		private void OnEnumPositionCoordinateByCommand(string value)
		{
			PositionCoordinateBy = (PositionType)Enum.Parse(typeof(PositionType), value);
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
