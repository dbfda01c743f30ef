    /*
     * Binds a native editable compensation-direction value to a managed view model through
     * NativeCompensationDirectionHandle. It follows the same handle-plus-observer setup as
     * NativeBoundViewModel, along with property and error notification and destroyer-driven
     * disposal. The observer is created with RaisePropertyChanged and the property name "Value".
     * Disposal nulls the registered commands and walks the property destroyer list. It then resets
     * the native handle, disposes the observer handle, and finally disposes the native handle.
     */
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

namespace ManagedUI.Interop
{
	#region Constructor

	// **DO NOT MODIFY** - automatically generated code
	[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1053")]
	[TypeConverter(typeof (ExpandableObjectConverter))]
	public partial class ValidatedNativeViewModel : 
		global::System.ComponentModel.INotifyPropertyChanged, global::System.ComponentModel.INotifyDataErrorInfo, global::System.IDisposable
	{
		/// <summary>
		/// Both handles wrap the same native pointer, and the native model handle is built before
		/// the observer handle is reset.
		/// </summary>
		public unsafe ValidatedNativeViewModel (global::IToolpathLatheBAxisGeometryChain.IEditableCompensationDirection* model)
		{
			m_spNativeModel = new global::NativeCompensationDirectionHandle (model);
			m_spModelObserverImpl = new global::NativeCompensationDirectionObserverHandle (model);
			m_spModelObserverImpl.reset (NativeRecords.CreateObserver<CompensationDirectionObserver> (RaisePropertyChanged, "Value"));
		}

		#region IModelObserver Service Requirements

		/// <summary>
		/// Begin local IDisposable Impl.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1063")]
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose ([MarshalAs( UnmanagedType.U1 )] bool disposing)
		{
			// Each cleanup step sits in its own finally block. A throw in onDestroy still disposes
			// the observer handle, and a throw there still disposes the native handle. Calls with
			// disposing false do nothing at this level.
			if (disposing)
			{
				try
				{
					// destroy everything destroyable
					onDestroy();
				}
				finally
				{
					try
					{
						// make certain to suppress the model observer's notifications
						m_spModelObserverImpl.Dispose ();
					}
					finally
					{
						// revoke the bridge reference
						m_spNativeModel.Dispose ();
					}
				}
			}
		}

		/// <summary>
		/// For an EditableCompensationDirectionViewModel, Dispose(true) runs that class's override
		/// first, then AssignableCompensationDirectionViewModel's, then
		/// EditableValueViewModelBase's, and finally this class's.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1063")]
		public void Dispose ()
		{
			// destroy ourself here
			Dispose (true);

			// ensure we never double-delete
			GC.SuppressFinalize (this);

			GC.KeepAlive (this);
		}
		#endregion

		#region INotifyPropertyChanged Impl

		public virtual event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
		{
			[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062")]
			[MethodImpl( MethodImplOptions.Synchronized )]
			add 
			{
				// The instance lock makes subscriptions from different threads combine rather than
				// overwrite each other.
				m_PropertyChangedHandler = (global::System.ComponentModel.PropertyChangedEventHandler) global::System.Delegate.Combine (m_PropertyChangedHandler, value);
				GC.KeepAlive (this);
			}
			[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062")]
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove
			{
				m_PropertyChangedHandler = (global::System.ComponentModel.PropertyChangedEventHandler) global::System.Delegate.Remove (m_PropertyChangedHandler, value);
				GC.KeepAlive (this);
			}
		}

		[SpecialName]
		protected virtual void raise_PropertyChanged (
			[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1720")]
			object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
		{
			// The local copy keeps a concurrent unsubscribe from nulling the handler between the
			// check and the invocation.
			global::System.ComponentModel.PropertyChangedEventHandler localHandler = this.m_PropertyChangedHandler;

			if (localHandler != null)
			{
				localHandler (sender, e);
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062")]
		public virtual void RaisePropertyChanged (string propertyName)
		{
			raise_PropertyChanged (this, new global::System.ComponentModel.PropertyChangedEventArgs (propertyName));
		}

		#endregion

		#region INotifyDataErrorInfo Impl

		/// <summary>
		/// Has no setter and no initializer, so it stays false unless a subclass overrides it.
		/// ErrorsChanged fires only when RaiseErrorsChanged is called.
		/// </summary>
		public virtual bool HasErrors
		{
			[return: MarshalAs( UnmanagedType.U1 )]
			get;
		}

		public virtual event global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs> ErrorsChanged
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add
			{
				m_ErrorsChangedHandler = (global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs>) global::System.Delegate.Combine ( m_ErrorsChangedHandler, value );
				GC.KeepAlive( this );
			}
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove
			{
				m_ErrorsChangedHandler = (global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs>) global::System.Delegate.Remove (m_ErrorsChangedHandler, value );
				GC.KeepAlive( this );
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062")]
		[SpecialName]
		protected virtual void raise_ErrorsChanged (object sender, global::System.ComponentModel.DataErrorsChangedEventArgs e)
		{
			EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs> localErrorsChangedHandler = m_ErrorsChangedHandler;
			if( null != localErrorsChangedHandler )
			{
				localErrorsChangedHandler( sender, e );
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062")]
		public void RaiseErrorsChanged (string propertyName)
		{
			raise_ErrorsChanged( this, new global::System.ComponentModel.DataErrorsChangedEventArgs( propertyName ) );
		}

		/// <summary>
		/// Returns null for every property name, including null or empty, so no error list is ever
		/// supplied.
		/// </summary>
		public System.Collections.IEnumerable GetErrors (string propertyName) => null;

		#endregion

		#region Native Model Access

		/// <summary>
		/// Unmanaged access to <c>IToolpathLatheBAxisGeometryChain_IEditableCompensationDirection</c> - allows callers to get at the native instance if needed.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1720")]
 		public unsafe global::IToolpathLatheBAxisGeometryChain.IEditableCompensationDirection * RawNativeModel
 		{
 			[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1720")]
			get 
			{
				// Fetched fresh on each access, so Value, IsEnabled and the other pass-through
				// properties always use the pointer the handle currently holds.
				global::IToolpathLatheBAxisGeometryChain.IEditableCompensationDirection * nativeModel = m_spNativeModel.GetNativeModel ();
				GC.KeepAlive( this );
				return nativeModel;
			}
		}

		#endregion

		#region Support Methods and Data

		/// <summary>
		/// Registers a delegate that will re-set the <c>EnterKeyCommand</c> property, thereby releasing stuff that was indirectly retained for performance.
		/// </summary>
		protected void RegisterCommandDestroyer(System.Action<System.Windows.Input.ICommand> setter)
		{
			// The EnterKeyCommand and AssignValueCommand setters both register here. One null call
			// at disposal clears both commands.
			m_CommandDestroyer = (global::System.Action<System.Windows.Input.ICommand>) global::System.Delegate.Combine (m_CommandDestroyer, setter);
			GC.KeepAlive (this);
		}

		private System.Action<System.Windows.Input.ICommand> m_CommandDestroyer;

		private readonly System.Collections.Generic.List<System.Delegate> m_PropertyDestroyers = new System.Collections.Generic.List<System.Delegate>();

		/// <summary>
		/// Commands and properties are released before the native handle is reset. Their setters
		/// and Dispose calls therefore run while the handle still holds the pointer given at
		/// construction.
		/// </summary>
		private void onDestroy()
		{
			////////////
			// Commands
			{
				// For each command that isn't null, set it to null to release memory
				var commandDestroyer = m_CommandDestroyer;
				if( commandDestroyer != null )
				{
					commandDestroyer( null );
					// Dropping the delegate after its single call means a repeated onDestroy does
					// not rerun the command setters.
					m_CommandDestroyer = null;
				}
			}

			/////////////
			// Properties
			{
				// For each non-null property scrub it to release memory
				foreach( var destroyer in m_PropertyDestroyers )
				{
					// Entries stay in the list, so a repeated onDestroy calls them again. With the
					// properties already null, those calls change nothing.
					destroyer.DynamicInvoke( new object[] { null } );
				}
			}

			// and release the native model as well
			m_spNativeModel.reset();
			if (!m_IsDisposed)
				m_IsDisposed = true;
		}

		#endregion

		#region Bridge Variables

		private global::System.ComponentModel.PropertyChangedEventHandler m_PropertyChangedHandler;
		private global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs> m_ErrorsChangedHandler;
		protected readonly global::NativeCompensationDirectionHandle m_spNativeModel;
		private readonly global::NativeCompensationDirectionObserverHandle m_spModelObserverImpl;
		private bool m_IsDisposed;

		#endregion
	}

	#endregion
}
