/*
 * Exposes a native lathe lead model to managed UI code as a view model that raises property-change
 * and error-change events. The constructor wraps the native pointer in a handle, then attaches a
 * native observer over the same model whose callback is RaisePropertyChanged, so native
 * notifications reach managed subscribers. Derived code registers setter delegates; on disposal
 * ReleaseModel calls the command destroyer and each registered setter with null before resetting
 * the native handle. The observer and the native handle are then disposed in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace ManagedUI.Interop
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class LatheLeadViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
	{
		private PropertyChangedEventHandler m_PropertyChangedHandler;
		private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChangedHandler;
		/// <summary>
		/// Owns the native lead pointer; RawNativeModel reads it and ReleaseModel resets it.
		/// </summary>
		protected readonly NativeLeadHandle m_spNativeModel;
		private readonly NativeLeadObserverHandle m_spModelObserverImpl;
		private bool m_IsDisposed;
		private Action<ICommand> m_CommandDestroyer;
		private readonly List<Delegate> m_PropertyDestroyers;

		public unsafe LatheLeadViewModelBase(IToolpathLatheLead* model)
		{
			this.m_spNativeModel = new NativeLeadHandle(model);
			this.m_PropertyDestroyers = new List<Delegate>();
			this.m_spModelObserverImpl = new NativeLeadObserverHandle(model);
			// The observer's callback is this instance's RaisePropertyChanged, with string.Empty
			// as the property name argument.
			this.m_spModelObserverImpl.reset(NativeRecords.CreateObserver<LeadObserver>(this.RaisePropertyChanged, string.Empty));
		}

		public virtual bool HasErrors { get; }

		/// <summary>
		/// Returns null for every property name.
		/// </summary>
		public System.Collections.IEnumerable GetErrors(string propertyName) => null;

		public virtual event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				// The accessor is synchronized, so concurrent subscribers cannot lose each other's
				// Combine result.
				this.m_PropertyChangedHandler = (PropertyChangedEventHandler)Delegate.Combine(this.m_PropertyChangedHandler, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_PropertyChangedHandler = (PropertyChangedEventHandler)Delegate.Remove(this.m_PropertyChangedHandler, value);
				GC.KeepAlive(this);
			}
		}

		[SpecialName]
		protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Reading the field into a local first means an unsubscribe on another thread between
			// the null check and the call cannot leave a null delegate to invoke.
			PropertyChangedEventHandler eventHandler = this.m_PropertyChangedHandler;
			if (eventHandler != null)
			{
				eventHandler.Invoke(sender, e);
			}
		}

		public virtual void RaisePropertyChanged(string propertyName)
		{
			this.raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.m_ErrorsChangedHandler = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine(this.m_ErrorsChangedHandler, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_ErrorsChangedHandler = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove(this.m_ErrorsChangedHandler, value);
				GC.KeepAlive(this);
			}
		}

		[SpecialName]
		protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
		{
			EventHandler<DataErrorsChangedEventArgs> eventHandler = this.m_ErrorsChangedHandler;
			if (eventHandler != null)
			{
				eventHandler.Invoke(sender, e);
			}
		}

		public unsafe IToolpathLatheLead* RawNativeModel
		{
			get
			{
				IToolpathLatheLead* result = this.m_spNativeModel.GetNativeLead();
				// Keeps this instance reachable until the pointer has been read, so its handle is
				// not collected while the read is under way.
				GC.KeepAlive(this);
				return result;
			}
		}

		private void ReleaseModel()
		{
			Action<ICommand> commandDestroyer = this.m_CommandDestroyer;
			if (commandDestroyer != null)
			{
				// Passing null lets each combined setter clear its command in one call; the field
				// is then nulled so a second release does not repeat it.
				commandDestroyer(null);
				this.m_CommandDestroyer = null;
			}
			List<Delegate>.Enumerator enumerator = this.m_PropertyDestroyers.GetEnumerator();
			if (enumerator.MoveNext())
			{
				do
				{
					Delegate current = enumerator.Current;
					// Each registered setter takes one argument, so a one-element array holding
					// null clears that property whatever its delegate type.
					current.DynamicInvoke(new object[]
					{
						null
					});
				}
				while (enumerator.MoveNext());
			}
			// The handle is reset only after every setter has run, so setters that reach the
			// native model still find it in place.
			this.m_spNativeModel.reset();
			if (!this.m_IsDisposed)
			{
				this.m_IsDisposed = true;
			}
		}

		protected void RegisterDoubleDestroyer(Action<EditableDoubleViewModel> setter)
		{
			this.m_PropertyDestroyers.Add(setter);
			GC.KeepAlive(this);
		}

		protected void RegisterBoolDestroyer(Action<EditableBoolViewModel> setter)
		{
			this.m_PropertyDestroyers.Add(setter);
			GC.KeepAlive(this);
		}

		protected void RegisterFeedRateTypeDestroyer(Action<BriraTro.Interop.Toolpath.ToolpathLatheLeadViewModel.EditableFeedRateTypeViewModel> setter)
		{
			this.m_PropertyDestroyers.Add(setter);
			GC.KeepAlive(this);
		}

		protected void RegisterFeedRateUnitDestroyer(Action<BriraTro.Interop.Toolpath.ToolpathLatheLeadViewModel.EditableFeedRateUnitViewModel> setter)
		{
			this.m_PropertyDestroyers.Add(setter);
			GC.KeepAlive(this);
		}

		protected void RegisterContourModificationTypeDestroyer(Action<BriraTro.Interop.Toolpath.ToolpathLatheLeadViewModel.EditableContourModificationTypeViewModel> setter)
		{
			this.m_PropertyDestroyers.Add(setter);
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// The nested finally blocks still dispose the observer and then the native handle
				// if ReleaseModel throws.
				try
				{
					this.ReleaseModel();
				}
				finally
				{
					try
					{
						this.m_spModelObserverImpl.Dispose();
					}
					finally
					{
						this.m_spNativeModel.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Releases all resources used by this object.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			// Tells the garbage collector not to finalize this object, since Dispose(true) has
			// already run.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

		public void RaiseErrorsChanged(string propertyName)
		{
			this.raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
		}
	}
}
