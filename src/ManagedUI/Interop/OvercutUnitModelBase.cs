/*
 * Base for overcut unit view models. It holds a handle to the native editable unit and an observer
 * handle, and exposes PropertyChanged and ErrorsChanged for binding. The constructor creates both
 * handles and wires the observer with RaisePropertyChanged and the name "Value". Subclass setters
 * register destroyer delegates. Dispose(true) runs Destroy, which calls those delegates with null
 * and resets the native handle, then disposes the observer handle and finally the model handle.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::System.Text;
using global::System.Windows;
using global::System.Windows.Input;
using global::BriraTro.Interop;

namespace ManagedUI.Interop
{
	[global::System.ComponentModel.TypeConverter(typeof(global::System.ComponentModel.ExpandableObjectConverter))]
	public partial class OvercutUnitModelBase : global::System.ComponentModel.INotifyPropertyChanged, global::System.ComponentModel.INotifyDataErrorInfo, global::System.IDisposable
	{
		public virtual event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
		{
			// Synchronized makes add and remove lock on this instance, so concurrent subscriptions
			// do not lose handlers.
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.m_PropertyChangedHandler = (global::System.ComponentModel.PropertyChangedEventHandler)Delegate.Combine(this.m_PropertyChangedHandler, value);
				GC.KeepAlive(this);
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.m_PropertyChangedHandler = (global::System.ComponentModel.PropertyChangedEventHandler)Delegate.Remove(this.m_PropertyChangedHandler, value);
				GC.KeepAlive(this);
			}
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		protected virtual void raise_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Copies the handler to a local so a concurrent remove cannot null it between the
			// check and the call.
			global::System.ComponentModel.PropertyChangedEventHandler pPropertyChanged = this.m_PropertyChangedHandler;
			if (pPropertyChanged != null)
			{
				pPropertyChanged(sender, e);
			}
		}

		public virtual void RaisePropertyChanged(string propertyName)
		{
			this.raise_PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}

		public unsafe global::IToolpathLatheThreadOvercut.IEditableOvercutUnit* RawNativeModel
		{
			get
			{
				// Fetched from the handle on every access rather than stored.
				global::IToolpathLatheThreadOvercut.IEditableOvercutUnit* result = this.m_spNativeModel.GetNativeUnit();
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>
		/// The constructor shown does not set it, so it reads false.
		/// </summary>
		public virtual bool HasErrors
		{
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			get;
		}

		public virtual event global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs> ErrorsChanged
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.m_ErrorsChangedHandler = (global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs>)Delegate.Combine(this.m_ErrorsChangedHandler, value);
				GC.KeepAlive(this);
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.m_ErrorsChangedHandler = (global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs>)Delegate.Remove(this.m_ErrorsChangedHandler, value);
				GC.KeepAlive(this);
			}
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		protected virtual void raise_ErrorsChanged(object sender, global::System.ComponentModel.DataErrorsChangedEventArgs e)
		{
			// Same local-copy guard as for PropertyChanged.
			global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs> pErrorsChanged = this.m_ErrorsChangedHandler;
			if (pErrorsChanged != null)
			{
				pErrorsChanged(sender, e);
			}
		}

		public void RaiseErrorsChanged(string propertyName)
		{
			this.raise_ErrorsChanged(this, new global::System.ComponentModel.DataErrorsChangedEventArgs(propertyName));
		}

		private void Destroy()
		{
			// Commands go first: one multicast call with null makes each registered command setter
			// clear its property and dispose the old command.
			if (this.m_CommandDestroyer != null)
			{
				this.m_CommandDestroyer(null);
				this.m_CommandDestroyer = null;
			}
			List<Delegate>.Enumerator enumerator = this.m_PropertyDestroyers.GetEnumerator();
			if (enumerator.MoveNext())
			{
				do
				{
					Delegate propertyDestroyer = enumerator.Current;
					// DynamicInvoke takes an argument array. The single null becomes the setter's
					// parameter, which clears the property and disposes the old value.
					propertyDestroyer.DynamicInvoke(new object[]
					{
						null
					});
				}
				while (enumerator.MoveNext());
			}
			// Runs after the destroyers, so the child objects are released before the native side
			// is reset.
			this.m_spNativeModel.reset();
			if (!this.m_IsDisposed)
			{
				this.m_IsDisposed = true;
			}
		}

		protected void RegisterCommandDestroyer(global::System.Action<ICommand> setter)
		{
			// Combine appends to the multicast delegate; when nothing is registered yet it just
			// yields the setter.
			this.m_CommandDestroyer = (global::System.Action<ICommand>)Delegate.Combine(this.m_CommandDestroyer, setter);
			GC.KeepAlive(this);
		}

		[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			// Each step sits in the finally of the one before it. The order is Destroy, then the
			// observer handle, then the model handle, and later steps still run if an earlier one
			// throws. The finalizing path does nothing at this level.
			if (disposing)
			{
				try
				{
					this.Destroy();
				}
				finally
				{
					try
					{
						this.m_spModelObserverImpl.Dispose();
					}
					finally
					{
						try
						{
							this.m_spNativeModel.Dispose();
						}
						finally
						{
						}
					}
				}
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			// Finalization is suppressed after the explicit teardown.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

		protected readonly NativeOvercutUnitHandle m_spNativeModel;

		private readonly NativeOvercutUnitObserverHandle m_spModelObserverImpl;

		private bool m_IsDisposed;

		private Action<ICommand> m_CommandDestroyer;

		private readonly List<Delegate> m_PropertyDestroyers;

		public unsafe OvercutUnitModelBase(global::IToolpathLatheThreadOvercut.IEditableOvercutUnit* model)
		{
			this.m_spNativeModel = new NativeOvercutUnitHandle(model);
			this.m_PropertyDestroyers = new List<Delegate>();
			this.m_spModelObserverImpl = new NativeOvercutUnitObserverHandle(model);
			// The observer is wired last, after both handles exist. It is built from
			// RaisePropertyChanged and the property name "Value".
			this.m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeOvercutUnitValue>(this.RaisePropertyChanged, "Value"));
		}

		/// <summary>
		/// Returns null for every property name.
		/// </summary>
		public System.Collections.IEnumerable GetErrors(string propertyName) => null;

		private PropertyChangedEventHandler m_PropertyChangedHandler;

		private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChangedHandler;
	}
}
