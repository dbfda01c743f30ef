/*
 * Provides the base view-model layer for the tool-axis control method. NotifyingViewModelBase
 * wraps the native method in a handle, attaches an observer that is handed RaisePropertyChanged
 * with the name "Value", and implements change notification, error notification and disposal.
 * Command setters register delegates that ReleaseManagedState calls with null, so each command is
 * cleared and disposed before the property destroyers run and the native model is reset.
 * ToolAxisControlViewModelBase adds an enter-key command and state flags read straight from the
 * native model. AssignValueViewModel routes Value to the native integer and adds a command that
 * parses a string into ToolAxisControlMethod.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.ExceptionServices;
using global::System.Runtime.InteropServices;
using global::System.Windows.Input;
using BriraTro.Interop.Toolpath.BAxis;
using ManagedUI.Shared;

namespace ManagedUI.Interop
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class NotifyingViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
	{
		private PropertyChangedEventHandler m_PropertyChangedHandler;

		private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChangedHandler;

		/// <summary>
		/// Handle that owns the native method. RawNativeModel reads through it, and during teardown
		/// it is reset and disposed last.
		/// </summary>
		protected readonly ToolAxisControlMethodHandle m_spNativeModel;

		private readonly ToolAxisObserverHandle m_spModelObserverImpl;

		private bool m_IsDisposed;

		private Action<ICommand> m_CommandDestroyer;

		private readonly List<Delegate> m_PropertyDestroyers;

		/// <summary>
		/// The observer handle is built on the same native model after the model handle, then reset
		/// with an observer target that carries RaisePropertyChanged and the name "Value".
		/// </summary>
		public unsafe NotifyingViewModelBase(IToolpathLatheBAxisBasicMotionControl.IEditableToolAxisControlMethod* model)
		{
			m_spNativeModel = new ToolAxisControlMethodHandle(model);
			m_PropertyDestroyers = new List<Delegate>();
			m_spModelObserverImpl = new ToolAxisObserverHandle(model);
			m_spModelObserverImpl.reset(NativeRecords.CreateObserver<ToolAxisObserverTarget>(RaisePropertyChanged, "Value"));
		}

		/// <summary>
		/// Always returns null, reporting no errors for any property.
		/// </summary>
		public System.Collections.IEnumerable GetErrors(string propertyName) => null;

		/// <summary>
		/// Commands are cleared first, then every property destroyer runs, then the native model is
		/// reset. Passing null to the combined command delegate calls each registered setter with
		/// null. A setter registered twice hits the no-change case the second time, because its
		/// field is already null.
		/// </summary>
		private void ReleaseManagedState()
		{
			Action<ICommand> action = m_CommandDestroyer;
			if (action != null)
			{
				action(null);
				m_CommandDestroyer = null;
			}
			List<Delegate>.Enumerator enumerator = m_PropertyDestroyers.GetEnumerator();
			if (enumerator.MoveNext())
			{
				do
				{
					// The list is typed as Delegate, so each entry is invoked late-bound with one
					// null argument.
					enumerator.Current.DynamicInvoke(new object[] { null });
				}
				while (enumerator.MoveNext());
			}
			m_spNativeModel.reset();
			if (!m_IsDisposed)
			{
				m_IsDisposed = true;
			}
		}

		public virtual event PropertyChangedEventHandler PropertyChanged
		{
			// Synchronized locks on the instance, so concurrent add and remove calls cannot lose
			// handlers while combining delegates.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_PropertyChangedHandler = (PropertyChangedEventHandler)Delegate.Combine(m_PropertyChangedHandler, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_PropertyChangedHandler = (PropertyChangedEventHandler)Delegate.Remove(m_PropertyChangedHandler, value);
				GC.KeepAlive(this);
			}
		}

		[SpecialName]
		protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Copying to a local means the null check and the call see the same delegate, even if
			// a handler is removed on another thread in between.
			PropertyChangedEventHandler propertyChangedEventHandler = m_PropertyChangedHandler;
			if (propertyChangedEventHandler != null)
			{
				propertyChangedEventHandler(sender, e);
			}
		}

		public virtual void RaisePropertyChanged(string propertyName)
		{
			raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		public virtual bool HasErrors
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
		}

		public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_ErrorsChangedHandler = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine(m_ErrorsChangedHandler, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_ErrorsChangedHandler = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove(m_ErrorsChangedHandler, value);
				GC.KeepAlive(this);
			}
		}

		[SpecialName]
		protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
		{
			EventHandler<DataErrorsChangedEventArgs> eventHandler = m_ErrorsChangedHandler;
			if (eventHandler != null)
			{
				eventHandler(sender, e);
			}
		}

		public void RaiseErrorsChanged(string propertyName)
		{
			raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Read through the handle on each access; the pointer is not cached here.
		/// </summary>
		public unsafe IToolpathLatheBAxisBasicMotionControl.IEditableToolAxisControlMethod* RawNativeModel => m_spNativeModel.GetToolAxisControlMethod();

		/// <summary>
		/// Delegate.Combine chains the setters, so one call with null in ReleaseManagedState
		/// reaches every registered command property.
		/// </summary>
		protected void RegisterCommandDestroyer(Action<ICommand> setter)
		{
			m_CommandDestroyer = (Action<ICommand>)Delegate.Combine(m_CommandDestroyer, setter);
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseManagedState();
				}
				finally
				{
					try
					{
						m_spModelObserverImpl.Dispose();
					}
					finally
					{
						m_spNativeModel.Dispose();
					}
				}
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}

	public abstract class ToolAxisControlViewModelBase : NotifyingViewModelBase, IDisposable
	{
		protected unsafe ToolAxisControlViewModelBase(IToolpathLatheBAxisBasicMotionControl.IEditableToolAxisControlMethod* model) : base(model) { }

		private ICommand m_EnterKeyCommand;

		/// <summary>
		/// Backing field used only by this class's Value; AssignValueViewModel overrides Value to
		/// go to the native model instead.
		/// </summary>
		private ToolpathLatheBAxisBasicMotionControlViewModel.ToolAxisControlMethod m_Value;

		[DisplayName("EnterKey")]
		public ICommand EnterKeyCommand
		{
			get
			{
				return m_EnterKeyCommand;
			}
			private set
			{
				if (value != null)
				{
					RegisterCommandDestroyer(command => EnterKeyCommand = command);
				}
				ICommand previous = m_EnterKeyCommand;
				if (previous != value)
				{
					m_EnterKeyCommand = value;
					RaisePropertyChanged("EnterKeyCommand");
					IDisposable disposable = previous as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		public virtual ToolpathLatheBAxisBasicMotionControlViewModel.ToolAxisControlMethod Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				m_Value = value;
			}
		}

		/// <summary>
		/// IsEnabled, the lock flags and HasValue read and write the native model on every access,
		/// while HasSyntaxError is kept only in managed memory.
		/// </summary>
		public unsafe bool IsEnabled
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get => RawNativeModel->IsEnabled;
			[param: MarshalAs(UnmanagedType.U1)]
			set => RawNativeModel->IsEnabled = value;
		}

		public unsafe bool IsHardLocked
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get => RawNativeModel->IsHardLocked;
			[param: MarshalAs(UnmanagedType.U1)]
			set => RawNativeModel->IsHardLocked = value;
		}

		public unsafe bool IsSoftLocked
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get => RawNativeModel->IsSoftLocked;
			[param: MarshalAs(UnmanagedType.U1)]
			set => RawNativeModel->IsSoftLocked = value;
		}

		public bool HasSyntaxError
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			[param: MarshalAs(UnmanagedType.U1)]
			set;
		}

		public unsafe bool HasValue
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get => RawNativeModel->HasValue;
			[param: MarshalAs(UnmanagedType.U1)]
			set => RawNativeModel->HasValue = value;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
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
	}

	public class AssignValueViewModel : ToolAxisControlViewModelBase
	{
		public unsafe AssignValueViewModel(IToolpathLatheBAxisBasicMotionControl.IEditableToolAxisControlMethod* model) : base(model)
		{
			// The command parameter is cast to string, so executing it with a non-string parameter
			// throws InvalidCastException.
			AssignValueCommand = new DelegateCommand(value => OnAssignValueCommand((string)value));
		}

		private ICommand m_AssignValueCommand;

		[DisplayName("AssignValue")]
		public ICommand AssignValueCommand
		{
			get
			{
				return m_AssignValueCommand;
			}
			private set
			{
				if (value != null)
				{
					RegisterCommandDestroyer(command => AssignValueCommand = command);
				}
				ICommand previous = m_AssignValueCommand;
				if (previous != value)
				{
					m_AssignValueCommand = value;
					RaisePropertyChanged("AssignValueCommand");
					IDisposable disposable = previous as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Converts between the native integer and the enum with plain casts. A native 2 reads as
		/// Modified, and any integer outside 0 to 2 comes back as an unnamed enum value.
		/// </summary>
		public override unsafe ToolpathLatheBAxisBasicMotionControlViewModel.ToolAxisControlMethod Value { get => (ToolpathLatheBAxisBasicMotionControlViewModel.ToolAxisControlMethod)RawNativeModel->Value; set => RawNativeModel->Value = (int)value; }

		/// <summary>
		/// Enum.Parse accepts a member name such as "Automatic", which is written as 1, or a
		/// numeric string. It is case-sensitive, throws ArgumentException for an unknown name and
		/// throws ArgumentNullException for null.
		/// </summary>
		private void OnAssignValueCommand(string value)
		{
			this.Value = (ToolpathLatheBAxisBasicMotionControlViewModel.ToolAxisControlMethod)Enum.Parse(typeof(ToolpathLatheBAxisBasicMotionControlViewModel.ToolAxisControlMethod), value);
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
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
	}
}
