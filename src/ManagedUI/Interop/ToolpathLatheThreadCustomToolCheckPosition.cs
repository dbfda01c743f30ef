/*
 * Pairs a native thread tool-check-position model with a bindable view model base.
 * ToolCheckPositionHandle owns a record that stores the model pointer. ToolCheckPositionObserver
 * owns a second record, which is given an implementation that calls RaisePropertyChanged. Derived
 * view models register setters for their commands and editable properties, and disposal calls each
 * setter with null to release what it holds. After that it resets the native record, then disposes
 * the observer and then the handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Input;

public sealed partial class ToolCheckPositionHandle : IDisposable
{
	private unsafe NativeLayouts.RawRecord77* pPtr;

	public unsafe ToolCheckPositionHandle(IToolpathLatheThreadCustomToolCheckPosition* model)
	{
		pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord77>(model);
	}

	private unsafe void DestroyNative() => pPtr = NativeRecords.FreeModelRecord(pPtr);

	private void FinalizeNative() => DestroyNative();

	public unsafe IToolpathLatheThreadCustomToolCheckPosition* GetHandle()
	{
		// Reads the record's first pointer-sized field as the model pointer; op_MemberSelection
		// does the same read.
		IToolpathLatheThreadCustomToolCheckPosition* handle = *(IToolpathLatheThreadCustomToolCheckPosition**)pPtr;
		GC.KeepAlive(this);
		return handle;
	}

	public unsafe IToolpathLatheThreadCustomToolCheckPosition* op_MemberSelection()
	{
		IToolpathLatheThreadCustomToolCheckPosition* handle = *(IToolpathLatheThreadCustomToolCheckPosition**)pPtr;
		GC.KeepAlive(this);
		return handle;
	}

	public unsafe void reset()
	{
		NativeMethods.ResetToolCheckPositionModel(pPtr);
		GC.KeepAlive(this);
	}

	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool isDisposing)
	{
		if (isDisposing)
		{
			DestroyNative();
		}
		else
		{
			FinalizeNative();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}

public sealed partial class ToolCheckPositionObserver : IDisposable
{
	private unsafe NativeLayouts.NativeRecord25* pPtr;

	/// <summary>
	/// Takes the model as an untyped pointer; the base passes the same model it gave the handle.
	/// </summary>
	public unsafe ToolCheckPositionObserver(void* model)
	{
		pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord25>(model);
	}

	private unsafe void DestroyNative() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

	private void FinalizeNative() => DestroyNative();

	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool isDisposing)
	{
		if (isDisposing)
		{
			DestroyNative();
		}
		else
		{
			FinalizeNative();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	public unsafe void reset(ManagedUI.Interop.ToolCheckPositionObserverImpl* ptr)
	{
		NativeMethods.ResetToolCheckPositionObserver(pPtr, ptr);
		GC.KeepAlive(this);
	}
}

namespace ManagedUI.Interop
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class ToolCheckPositionViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
	{
		protected readonly global::ToolCheckPositionHandle m_spNativeModel;

		private readonly global::ToolCheckPositionObserver m_spModelObserverImpl;

		private bool m_IsDisposed;

		private Action<ICommand> m_CommandDestroyer;

		private readonly List<Delegate> m_PropertyDestroyers;

		/// <summary>
		/// The handle is created first, so RawNativeModel works once construction ends.
		/// m_PropertyDestroyers exists before derived constructors assign properties, because each
		/// of those assignments adds to it.
		/// </summary>
		public unsafe ToolCheckPositionViewModelBase(global::IToolpathLatheThreadCustomToolCheckPosition* model)
		{
			m_spNativeModel = new global::ToolCheckPositionHandle(model);
			m_PropertyDestroyers = new List<Delegate>();
			m_spModelObserverImpl = new global::ToolCheckPositionObserver(model);
			m_spModelObserverImpl.reset(NativeRecords.CreateObserver<ToolCheckPositionObserverImpl>(RaisePropertyChanged, string.Empty));
		}

		public virtual bool HasErrors { get; }

		public System.Collections.IEnumerable GetErrors(string propertyName) => null;

		public virtual event PropertyChangedEventHandler PropertyChanged;

		public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

		private void ReleaseNativeModel()
		{
			// Each RegisterCommandDestroyer call added one setter to this multicast delegate, so
			// one invocation with null clears every registered command. The field is then nulled
			// so a repeated release skips this step.
			Action<ICommand> commandDestroyer = m_CommandDestroyer;
			if (commandDestroyer != null)
			{
				commandDestroyer(null);
				m_CommandDestroyer = null;
			}
			foreach (Delegate propertyDestroyer in m_PropertyDestroyers)
			{
				propertyDestroyer.DynamicInvoke(new object[] { null });
			}
			m_spNativeModel.reset();
			if (!m_IsDisposed)
			{
				m_IsDisposed = true;
			}
		}

		protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		public virtual void RaisePropertyChanged(string propertyName)
		{
			raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
		{
			EventHandler<DataErrorsChangedEventArgs> handler = ErrorsChanged;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		public unsafe global::IToolpathLatheThreadCustomToolCheckPosition* RawNativeModel
		{
			get
			{
				global::IToolpathLatheThreadCustomToolCheckPosition* model = m_spNativeModel.GetHandle();
				GC.KeepAlive(this);
				return model;
			}
		}

		protected void RegisterDoublePropertyDestroyer(Action<EditableDoubleViewModel> setter)
		{
			m_PropertyDestroyers.Add(setter);
			GC.KeepAlive(this);
		}

		protected void RegisterBoolPropertyDestroyer(Action<EditableBoolViewModel> setter)
		{
			m_PropertyDestroyers.Add(setter);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Uses += so registrations accumulate in one multicast delegate. A command assigned twice
		/// is cleared twice, and the second call finds null already stored and does nothing.
		/// </summary>
		protected void RegisterCommandDestroyer(Action<ICommand> setter)
		{
			m_CommandDestroyer += setter;
			GC.KeepAlive(this);
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool isDisposing)
		{
			if (isDisposing)
			{
				try
				{
					ReleaseNativeModel();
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
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

		public void RaiseErrorsChanged(string propertyName)
		{
			raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
		}
	}
}
