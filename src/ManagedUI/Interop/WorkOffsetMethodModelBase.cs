/*
 * Base for the managed wrapper around a native editable work-offset method. It owns a handle to
 * the native model plus a native observer created with RaisePropertyChanged and the property name
 * "Value", and it implements change and error notification by hand. Disposal follows a fixed
 * order: registered command setters are called with null, then any property destroyers, then the
 * native model is reset, and finally the observer and model handles are disposed. HasErrors is
 * never assigned and GetErrors returns null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
namespace ManagedUI.Interop
{
	[TypeConverter (typeof(ExpandableObjectConverter))]
	public partial class WorkOffsetMethodModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
	{
		private PropertyChangedEventHandler m_PropertyChangedHandler;
		private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChangedHandler;
		protected readonly global::NativeWorkOffsetModel m_spNativeModel;
		private readonly global::NativeEditableObserverHandle m_spModelObserverImpl;
		private bool m_IsDisposed;
		private Action<System.Windows.Input.ICommand> m_CommandDestroyer;
		private readonly List<Delegate> m_PropertyDestroyers;

		public unsafe WorkOffsetMethodModelBase (global::IToolpathLatheSpindleOrigin.IEditableWorkOffsetMethod* model)
		{
			// The observer handle is built from the same native pointer as the model handle, and
			// reset then attaches an observer created with the name Value.
			m_spNativeModel = new global::NativeWorkOffsetModel (model);
			m_PropertyDestroyers = new List<Delegate> ();
			m_spModelObserverImpl = new global::NativeEditableObserverHandle (model);
			m_spModelObserverImpl.reset (NativeRecords.CreateObserver<NativeModelObserver> (RaisePropertyChanged, "Value"));
		}

		public System.Collections.IEnumerable GetErrors (string propertyName) => null;
		
		private void ReleaseNativeResources ()
		{
			// This is a multicast delegate, so one Invoke reaches every setter registered through
			// RegisterCommandDestroyer, each of which swaps in null and disposes its old command.
			Action<System.Windows.Input.ICommand> cmdDestroyer = m_CommandDestroyer;
			if (cmdDestroyer != null) {
				cmdDestroyer.Invoke (null);
				m_CommandDestroyer = null;
			}
			// Each entry is called with one null argument through DynamicInvoke, and an empty list
			// skips the loop entirely.
			List<Delegate>.Enumerator fieldEnumerator = m_PropertyDestroyers.GetEnumerator ();
			if (fieldEnumerator.MoveNext ()) {
				do {
					Delegate propDestroyer = fieldEnumerator.Current;
					propDestroyer.DynamicInvoke (new object[] {null});
				} while (fieldEnumerator.MoveNext ());
			}
			// The reset comes after every destroyer has run.
			m_spNativeModel.reset ();
			if (!m_IsDisposed) {
				m_IsDisposed = true;
			}
		}
		
		public virtual event PropertyChangedEventHandler PropertyChanged {
			// Synchronized accessors lock on this instance while handlers are combined or removed.
			[MethodImpl (MethodImplOptions.Synchronized)]
			add {
				m_PropertyChangedHandler = (PropertyChangedEventHandler)Delegate.Combine (m_PropertyChangedHandler, value);
				GC.KeepAlive (this);
			}
			[MethodImpl (MethodImplOptions.Synchronized)]
			remove {
				m_PropertyChangedHandler = (PropertyChangedEventHandler)Delegate.Remove (m_PropertyChangedHandler, value);
				GC.KeepAlive (this);
			}
		}
		
		[SpecialName()]
		protected virtual void raise_PropertyChanged (System.Object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// The handler is read once into a local, so a concurrent unsubscribe cannot null it
			// between the check and the call.
			PropertyChangedEventHandler handler = m_PropertyChangedHandler;
			if (handler != null) {
				handler.Invoke (sender, e);
			}
		}
		
		public virtual void RaisePropertyChanged (System.String propertyName)
		{
			var args = new PropertyChangedEventArgs (propertyName);
			raise_PropertyChanged (this, args);
		}
		
		public virtual bool HasErrors {
			get;
		}
		
		public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged {
			[MethodImpl (MethodImplOptions.Synchronized)]
			add {
				m_ErrorsChangedHandler = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine (m_ErrorsChangedHandler, value);
				GC.KeepAlive (this);
			}
			[MethodImpl (MethodImplOptions.Synchronized)]
			remove {
				m_ErrorsChangedHandler = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove (m_ErrorsChangedHandler, value);
				GC.KeepAlive (this);
			}
		}
		
		[SpecialName()]
		protected virtual void raise_ErrorsChanged (System.Object sender, System.ComponentModel.DataErrorsChangedEventArgs e)
		{
			EventHandler<DataErrorsChangedEventArgs> handler = m_ErrorsChangedHandler;
			if (handler != null) {
				handler.Invoke (sender, e);
			}
		}
		
		public void RaiseErrorsChanged (System.String propertyName)
		{
			var args = new DataErrorsChangedEventArgs (propertyName);
			raise_ErrorsChanged (this, args);
		}
		
		public unsafe global::IToolpathLatheSpindleOrigin.IEditableWorkOffsetMethod* RawNativeModel {
			get {
				var nativeModel = m_spNativeModel.@get ();
				GC.KeepAlive (this);
				return nativeModel;
			}
		}
		
		
		/// <summary>
		/// Registrations stack, so a setter registered twice is called twice when resources are
		/// released.
		/// </summary>
		protected void RegisterCommandDestroyer (Action<System.Windows.Input.ICommand> setter)
		{
			m_CommandDestroyer = (Action<System.Windows.Input.ICommand>)Delegate.Combine (m_CommandDestroyer, setter);
			GC.KeepAlive (this);
		}
		
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose (bool disposing)
		{
			// Nothing is released on the finalizer path. The nested finally blocks dispose the
			// observer handle and then the model handle even if an earlier step throws.
			if (disposing) {
				try {
					ReleaseNativeResources ();
				}
				finally {
					try {
						m_spModelObserverImpl.Dispose ();
					}
					finally {
						m_spNativeModel.Dispose ();
					}
				}
			}
		}
		
		
		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
			GC.KeepAlive (this);
		}
	}
}
