/*
 * Base for view models over a native lathe tool angle. It owns a handle to the native model and a
 * native observer created with RaisePropertyChanged as its callback, and it implements the change
 * and error notification interfaces by hand. Derived classes register setter delegates as
 * destroyers, and on disposal these are invoked with null so each property or command drops its
 * value. Only after that is the native model reset and both handles released. Error reporting is
 * inert: HasErrors is never assigned and GetErrors returns null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
namespace ManagedUI.Interop
{
	[TypeConverter (typeof(ExpandableObjectConverter))]
	public partial class ToolAngleViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
	{
		private PropertyChangedEventHandler m_PropertyChangedHandler;
		private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChangedHandler;
		protected readonly global::NativeToolAngleHandle m_spNativeModel;
		private readonly global::NativeObserverHandle m_spModelObserverImpl;
		private bool m_IsDisposed;
		private Action<System.Windows.Input.ICommand> m_CommandDestroyer;
		private readonly List<Delegate> m_PropertyDestroyers;

		public unsafe ToolAngleViewModelBase (global::IToolpathLatheToolAngle* model)
		{
			m_spNativeModel = new global::NativeToolAngleHandle (model);
			m_PropertyDestroyers = new List<Delegate> ();
			m_spModelObserverImpl = new global::NativeObserverHandle (model);
			m_spModelObserverImpl.reset (NativeRecords.CreateObserver<NativeObserverTarget> (RaisePropertyChanged, string.Empty));
		}

		public virtual bool HasErrors { get; }

		public System.Collections.IEnumerable GetErrors (string propertyName) => null;
		
		private void ReleaseNativeResources ()
		{
			// Commands are handled first: the combined delegate calls every registered command
			// setter with null, and it is then cleared so a second call skips commands.
			Action<System.Windows.Input.ICommand> cmdDestroyer = m_CommandDestroyer;
			if (cmdDestroyer != null) {
				cmdDestroyer.Invoke (null);
				m_CommandDestroyer = null;
			}
			// Next, each property destroyer is invoked late-bound with a single null argument. The
			// list is not cleared, so a repeated call runs them again, and with no registrations
			// the loop body never runs.
			List<Delegate>.Enumerator fieldEnumerator = m_PropertyDestroyers.GetEnumerator ();
			if (fieldEnumerator.MoveNext ()) {
				do {
					Delegate propDestroyer = fieldEnumerator.Current;
					propDestroyer.DynamicInvoke (new object[] {null});
				} while (fieldEnumerator.MoveNext ());
			}
			// The native model is reset only after all registered setters have been given null.
			m_spNativeModel.reset ();
			if (!m_IsDisposed) {
				m_IsDisposed = true;
			}
		}
		
		public virtual event PropertyChangedEventHandler PropertyChanged {
			// Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
			// cannot lose a delegate.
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
			// Copying the handler into a local keeps the null check and the call on the same
			// delegate, even if a subscriber is removed in between.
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
		
		public unsafe global::IToolpathLatheToolAngle* RawNativeModel {
			get {
				var nativeModel = m_spNativeModel.@get ();
				GC.KeepAlive (this);
				return nativeModel;
			}
		}
		
		
		/// <summary>
		/// The setter is stored as a plain Delegate and later called through DynamicInvoke with one
		/// null argument, so its parameter must accept null.
		/// </summary>
		protected void RegisterPropertyDestroyer (Action<EditableDoubleViewModel> setter)
		{
			m_PropertyDestroyers.Add (setter);
			GC.KeepAlive (this);
		}
		
		protected void RegisterCommandDestroyer (Action<System.Windows.Input.ICommand> setter)
		{
			m_CommandDestroyer = (Action<System.Windows.Input.ICommand>)Delegate.Combine (m_CommandDestroyer, setter);
			GC.KeepAlive (this);
		}
		
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose (bool disposing)
		{
			// Only explicit disposal releases anything. The nested finally blocks make sure the
			// observer handle and then the model handle are disposed even if releasing the
			// wrappers throws.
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
		
		public void RaiseErrorsChanged (System.String propertyName)
		{
			var args = new DataErrorsChangedEventArgs (propertyName);
			raise_ErrorsChanged (this, args);
		}
	}
}
