/*
 * Owns two native records for a stock-update model: a handle record that stores the model pointer
 * and an observer record. It ties them to a bindable view model base. The observer is given an
 * implementation that calls back into RaisePropertyChanged, so native changes surface as property
 * notifications. Disposing the view model first sets registered commands and properties to null,
 * then resets the handle, then disposes the observer and finally the handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Input;

public sealed partial class StockUpdateHandle : IDisposable
{
	private unsafe NativeLayouts.RawRecord57* pPtr;

	public unsafe StockUpdateHandle(IToolpathLatheStockUpdate* model)
	{
		pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord57>(model);
	}

	private unsafe void DestroyNative() => pPtr = NativeRecords.FreeModelRecord(pPtr);

	private void FinalizeNative() => DestroyNative();

	public unsafe IToolpathLatheStockUpdate* GetHandle()
	{
		// The record's first pointer-sized field is read as the model pointer; op_MemberSelection
		// below performs the identical read.
		IToolpathLatheStockUpdate* handle = *(IToolpathLatheStockUpdate**)pPtr;
		GC.KeepAlive(this);
		return handle;
	}

	public unsafe IToolpathLatheStockUpdate* op_MemberSelection()
	{
		IToolpathLatheStockUpdate* handle = *(IToolpathLatheStockUpdate**)pPtr;
		GC.KeepAlive(this);
		return handle;
	}

	public unsafe void reset()
	{
		NativeMethods.ResetStockUpdateModel(pPtr);
		GC.KeepAlive(this);
	}

	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool isDisposing)
	{
		// Both branches end in DestroyNative, so explicit disposal and the finalizer path free the
		// record the same way.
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

public sealed partial class StockUpdateObserver : IDisposable
{
	private unsafe NativeLayouts.NativeRecord05* pPtr;

	public unsafe StockUpdateObserver(void* model)
	{
		pPtr = NativeRecords.NewObserverRecord<NativeLayouts.NativeRecord05>(model);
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

	public unsafe void reset(ManagedUI.Interop.StockUpdateObserverImpl* ptr)
	{
		NativeMethods.ResetStockUpdateObserver(pPtr, ptr);
		GC.KeepAlive(this);
	}
}

namespace ManagedUI.Interop
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class StockUpdateViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
	{
		protected readonly global::StockUpdateHandle m_spNativeModel;

		private readonly global::StockUpdateObserver m_spModelObserverImpl;

		private bool m_IsDisposed;

		private Action<ICommand> m_CommandDestroyer;

		private readonly List<Delegate> m_PropertyDestroyers;

		public unsafe StockUpdateViewModelBase(global::IToolpathLatheStockUpdate* model)
		{
			m_spNativeModel = new global::StockUpdateHandle(model);
			m_PropertyDestroyers = new List<Delegate>();
			m_spModelObserverImpl = new global::StockUpdateObserver(model);
			// The handle exists before the observer is built on the same model. The callback is
			// this instance's virtual RaisePropertyChanged, so notifications reach an override in
			// a derived view model.
			m_spModelObserverImpl.reset(NativeRecords.CreateObserver<StockUpdateObserverImpl>(RaisePropertyChanged, string.Empty));
		}

		/// <summary>
		/// It has no setter, so it stays false unless a derived class overrides it, and GetErrors
		/// returns null for any name.
		/// </summary>
		public virtual bool HasErrors { get; }

		public System.Collections.IEnumerable GetErrors(string propertyName) => null;

		public virtual event PropertyChangedEventHandler PropertyChanged;

		public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

		/// <summary>
		/// Commands and properties are set to null, which disposes their view models, before the
		/// native model is reset. The command destroyer is cleared after its call. The property
		/// list is kept, so a second release calls each setter with null again, and that call finds
		/// null stored and changes nothing.
		/// </summary>
		private void ReleaseNativeModel()
		{
			Action<ICommand> commandDestroyer = m_CommandDestroyer;
			if (commandDestroyer != null)
			{
				commandDestroyer(null);
				m_CommandDestroyer = null;
			}
			foreach (Delegate propertyDestroyer in m_PropertyDestroyers)
			{
				// DynamicInvoke is needed because the list holds both
				// Action<EditableDoubleViewModel> and Action<EditableBoolViewModel>; one null
				// argument fits either.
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

		public unsafe global::IToolpathLatheStockUpdate* RawNativeModel
		{
			get
			{
				global::IToolpathLatheStockUpdate* model = m_spNativeModel.GetHandle();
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
