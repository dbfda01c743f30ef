	/*
	 * Binds a managed view model to a native geometry chain. The constructor wraps the native
	 * pointer in a handle and attaches an observer built around RaisePropertyChanged. Derived
	 * classes register setter delegates for their properties and commands. Dispose calls those
	 * delegates with null to drop and dispose child objects, then resets and releases the native
	 * handle and the observer. PropertyChanged and ErrorsChanged store handlers in private fields
	 * whose add and remove accessors lock on the instance. GetErrors returns null for every
	 * property.
	 */
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.Runtime.ExceptionServices;
	using System.Runtime.InteropServices;
	using MCCoreBase.Interop.Chaining;
	using BriraTro.Interop.Toolpath.BAxis;
	using ManagedUI.Shared;
	using System.Windows.Input;

	namespace ManagedUI.Interop
	{
		#region Constructor

		// **DO NOT MODIFY** - automatically generated code
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1053")]
		[TypeConverter(typeof (ExpandableObjectConverter))]
		public partial class NativeBoundViewModel : 
			global::System.ComponentModel.INotifyPropertyChanged, global::System.ComponentModel.INotifyDataErrorInfo, global::System.IDisposable
		{
			#region IModelObserver Service Requirements

			/// <summary>
			/// Begin local IDisposable Impl.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1063")]
			[HandleProcessCorruptedStateExceptions]
			protected virtual void Dispose ([MarshalAs( UnmanagedType.U1 )] bool disposing)
			{
				// Only the disposing path does work, in this order: destroyers, then the observer
				// handle, then the native handle. The nested finally blocks still dispose both
				// handles if onDestroy or the observer's Dispose throws.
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
			/// Derived overrides of Dispose(bool) run first through virtual dispatch. Each override
			/// passes down to this class's version in its finally block.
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
					// Synchronized locks on this instance, so concurrent subscribes and
					// unsubscribes cannot overwrite each other's handler list. Removing a handler
					// that is not present leaves the list unchanged.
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
				// Copying the field to a local first means a concurrent unsubscribe cannot null it
				// between the check and the call.
				global::System.ComponentModel.PropertyChangedEventHandler localHandler = this.m_PropertyChangedHandler;

				if (localHandler != null)
				{
					localHandler (sender, e);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062")]
			public virtual void RaisePropertyChanged (string propertyName)
			{
				// The sender is always this instance. This method is the callback handed to the
				// observer factory in the constructor.
				raise_PropertyChanged (this, new global::System.ComponentModel.PropertyChangedEventArgs (propertyName));
			}

			#endregion

			#region INotifyDataErrorInfo Impl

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

			#endregion

			#region Native Model Access

			/// <summary>
			/// Unmanaged access to <c>IToolpathLatheBAxisGeometryChain</c> - allows callers to get at the native instance if needed.
			/// </summary>
			public unsafe global::IToolpathLatheBAxisGeometryChain * RawNativeModel
			{
				get 
				{
					// Fetched from the handle on every access rather than cached, so it follows
					// the handle through reset and disposal.
					global::IToolpathLatheBAxisGeometryChain * nativeModel = m_spNativeModel.GetChain ();
					GC.KeepAlive( this );
					return nativeModel;
				}
			}

			#endregion

			#region Support Methods and Data

			/// <summary>
			/// Registers a delegate that will re-set the <c>ChainReferences</c> property, thereby releasing stuff that was indirectly retained for performance.
			/// </summary>
			protected void RegisterChainReferencesDestroyer (System.Action<global::MCCoreBase.Interop.Chaining.ChainReferenceViewModelCollection> setter)
			{
				// Stored as a plain Delegate so that setters for different property types can
				// share one list. onDestroy invokes each one with a null argument through
				// DynamicInvoke.
				m_PropertyDestroyers.Add (setter);
				GC.KeepAlive (this);
			}

			/// <summary>
			/// Registers a delegate that will re-set the <c>CompensateChainsTo</c> property, thereby releasing stuff that was indirectly retained for performance.
			/// </summary>
			protected void RegisterCompensateDestroyer (System.Action<ToolpathLatheBAxisGeometryChainViewModel.EditableCompensationDirectionViewModel> setter)
			{
				m_PropertyDestroyers.Add (setter);
				GC.KeepAlive (this);
			}

			/// <summary>
			/// Registers a delegate that will re-set the <c>SelectedChainName</c> property, thereby releasing stuff that was indirectly retained for performance.
			/// </summary>
			protected void RegisterSelectedChainNameDestroyer (System.Action<ManagedUI.Interop.EditableStringViewModel> setter)
			{
				m_PropertyDestroyers.Add (setter);
				GC.KeepAlive (this);
			}

			/// <summary>
			/// Registers a delegate that will re-set a command property, thereby releasing stuff that was indirectly retained for performance.
			/// </summary>
			protected void RegisterCommandDestroyer(System.Action<System.Windows.Input.ICommand> setter)
			{
				// Combined into one multicast delegate, so a single call at disposal runs every
				// registered command setter in registration order.
				m_CommandDestroyer = (global::System.Action<ICommand>) global::System.Delegate.Combine (m_CommandDestroyer, setter);
				GC.KeepAlive (this);
			}

			#endregion

			#region Support Methods and Data

			private System.Action<System.Windows.Input.ICommand> m_CommandDestroyer;

			private readonly System.Collections.Generic.List<System.Delegate> m_PropertyDestroyers = new System.Collections.Generic.List<System.Delegate>();

			/// <summary>
			/// Commands are nulled first, then properties, and then the native model handle is
			/// reset. The command delegate is cleared after its call, but the property list keeps
			/// its entries.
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
						m_CommandDestroyer = null;
					}
				}

				/////////////
 				// Properties
				{
					// For each non-null property scrub it to release memory
					foreach( var destroyer in m_PropertyDestroyers )
					{
						// Passing an array with one null element hands null to the setter's single
						// parameter. An exception thrown by a setter arrives wrapped in
						// TargetInvocationException and ends the loop.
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
			/// <summary>
			/// Protected and readonly: derived classes can reach it, and the handle object is fixed
			/// at construction, while its contents are reset and then disposed.
			/// </summary>
			protected readonly global::GeometryChainHandle m_spNativeModel;
			private readonly global::GeometryChainObserverHandle m_spModelObserverImpl;

			/// <summary>
			/// Both handles wrap the same native chain pointer. The observer handle then receives
			/// an observer built from RaisePropertyChanged.
			/// </summary>
			public unsafe NativeBoundViewModel (global::IToolpathLatheBAxisGeometryChain* model)
			{
				m_spNativeModel = new global::GeometryChainHandle (model);
				m_spModelObserverImpl = new global::GeometryChainObserverHandle (model);
				m_spModelObserverImpl.reset (NativeRecords.CreateObserver<GeometryChainObserver> (RaisePropertyChanged, string.Empty));
			}

			/// <summary>
			/// A get-only auto-property that nothing here assigns, so it reads false unless a
			/// subclass overrides it.
			/// </summary>
			public virtual bool HasErrors { get; }

			public System.Collections.IEnumerable GetErrors (string propertyName) => null;
			private bool m_IsDisposed;

			#endregion
		}

		#endregion
	}
