	/*
	 * Wraps a native lathe B-axis geometry chain in a bindable view model. The constructor builds
	 * child view models for the compensation direction and the selected chain name, a collection
	 * of chain names, and four commands that call native methods. Each property setter registers a
	 * destroyer with the NativeBoundViewModel base, raises PropertyChanged, then disposes the
	 * value it replaced. Base disposal later uses those destroyers to null every property and
	 * command. Apart from construction and disposal, only the chain-manager command replaces the
	 * chain name collection.
	 */
	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.InteropServices;
	using System.Runtime.ExceptionServices;
	using ManagedUI.Interop;
	using ManagedUI.Shared;
	using MCCoreBase.Interop.Chaining;
	using System.Windows.Input;

	namespace BriraTro.Interop.Toolpath.BAxis
	{
		#region Constructor

		// **DO NOT MODIFY** - automatically generated code
		[SuppressMessageAttribute("Microsoft.Maintainability", "CA1502")]
		[SuppressMessageAttribute("Microsoft.Maintainability", "CA1506")]
		[SuppressMessageAttribute("Microsoft.Design", "CA1053")]
		public class ToolpathLatheBAxisGeometryChainViewModel : 
			ManagedUI.Interop.NativeBoundViewModel
		{
			/// <summary>
			/// The base constructor runs first and binds the native handle. The command lambdas
			/// read RawNativeModel each time they execute rather than capturing the model argument,
			/// so they use whatever pointer the handle holds at that moment. Every command ignores
			/// its parameter.
			/// </summary>
			public unsafe ToolpathLatheBAxisGeometryChainViewModel (IToolpathLatheBAxisGeometryChain* model) : base (model)
			{
				ChainReferences = NewChainReferences (model);
				CompensateChainsTo = new EditableCompensationDirectionViewModel (model->CompensateChainsTo);
				SelectedChainName = new EditableStringViewModel (model->SelectedChainName);
				ChangeAtPointCommand = new DelegateCommand (value => RawNativeModel->ChangeAtPoint ());
				// After the native chain manager returns, the name list is read again so that
				// chains added, removed or renamed there appear. The ChainReferences setter
				// disposes the previous collection.
				ChainManagerCommand = new DelegateCommand (value =>
				{
					RawNativeModel->ChainManager ();
					ChainReferences = NewChainReferences (RawNativeModel);
				});
				ChainGotFocusCommand = new DelegateCommand (value => RawNativeModel->ChainGotFocus ());
				ChainLostFocusCommand = new DelegateCommand (value => RawNativeModel->ChainLostFocus ());
			}

			#region Enumerations

			/// <summary>
			/// The implicit values Left = 0 and Right = 1 are the ints stored natively.
			/// AssignableCompensationDirectionViewModel.Value casts between the two without a range
			/// check, so any other native number reads as an unnamed enum value.
			/// </summary>
			public enum CompensationDirection
			{
				Left,
				Right,
			}

			#endregion

			#region Inner Class(s)

			public class EditableCompensationDirectionViewModel :
				global::ManagedUI.Interop.AssignableCompensationDirectionViewModel
			{
				/// <summary>
				/// The native direction pointer comes from the owning chain's CompensateChainsTo
				/// member. This class adds only a local disposal flag to
				/// AssignableCompensationDirectionViewModel.
				/// </summary>
				public unsafe EditableCompensationDirectionViewModel (IToolpathLatheBAxisGeometryChain.IEditableCompensationDirection* model) : base (model) { }

				#region IDisposable Impl

				/// <summary>
				/// Begin local IDisposable Impl.
				/// </summary>
				[SuppressMessageAttribute("Microsoft.Design", "CA1063")]
				[HandleProcessCorruptedStateExceptions]
				protected override void Dispose ([MarshalAs( UnmanagedType.U1 )] bool disposing)
				{
					// Both branches reach base.Dispose through finally, so the base chain runs
					// even if local work throws. Only the disposing branch sets the flag.
					if (disposing)
					{
						try
						{
							if (!m_IsDisposed)
							{
								m_IsDisposed = true;
							}
						}
						finally { base.Dispose(disposing); }
					}
					else
					{
						try { }
						finally { base.Dispose(disposing); }
					}
				}

				#endregion

				#region Bridge Variables

				private bool m_IsDisposed;

				#endregion
			}

			#endregion

			#region Constructors and Destructors

			#endregion

			#region Properties

			public global::MCCoreBase.Interop.Chaining.ChainReferenceViewModelCollection ChainReferences
			{
				get
				{
					return m_ChainReferences;
				}
				// Each non-null assignment adds another destroyer to the base list, so after one
				// rebuild by ChainManagerCommand there are two. At disposal the first destroyer
				// sets null and disposes the collection. The second then finds null equal to null
				// and does nothing.
				private set
				{
					// validate parameter(s)
					if (null != value)
					{
						RegisterChainReferencesDestroyer (newChainReferences => ChainReferences = newChainReferences);
					}

					global::MCCoreBase.Interop.Chaining.ChainReferenceViewModelCollection oldValue = m_ChainReferences;
					if (oldValue != value)
					{
						// The new value is stored and announced before the old one is disposed, so
						// bindings have moved to the new collection when the old one is torn down.
						m_ChainReferences = value;
						RaisePropertyChanged ("ChainReferences");

						if (null != oldValue)
						{
							oldValue.Dispose ();
						}
					}
					// Keeps this instance reachable until the setter finishes, so it cannot be
					// collected while the native-backed values above are being swapped.
					GC.KeepAlive (this);
				}
			}

			public ToolpathLatheBAxisGeometryChainViewModel.EditableCompensationDirectionViewModel CompensateChainsTo
			{
				get
				{
					return m_CompensateChainsTo;
				}
				private set
				{
					// validate parameter(s)
					if (null != value)
					{
						// Same replace-then-dispose order as ChainReferences. When the base
						// destroyer assigns null at disposal, the current direction view model is
						// disposed and no new destroyer is registered.
						RegisterCompensateDestroyer (newCompensateChainsTo => CompensateChainsTo = newCompensateChainsTo);
					}

					ToolpathLatheBAxisGeometryChainViewModel.EditableCompensationDirectionViewModel oldValue = m_CompensateChainsTo;
					if (oldValue != value)
					{
						m_CompensateChainsTo = value;
						RaisePropertyChanged ("CompensateChainsTo");

						if (null != oldValue)
						{
							oldValue.Dispose ();
						}
					}
					GC.KeepAlive (this);
				}
			}

			public global::ManagedUI.Interop.EditableStringViewModel SelectedChainName
			{
				get
				{
					return m_SelectedChainName;
				}
				// Assigned only by the constructor and by its own destroyer, so it holds a single
				// EditableStringViewModel until disposal.
				private set
				{
					// validate parameter(s)
					if (null != value)
					{
						RegisterSelectedChainNameDestroyer (newSelectedChainName => SelectedChainName = newSelectedChainName);
					}

					global::ManagedUI.Interop.EditableStringViewModel oldValue = m_SelectedChainName;
					if (oldValue != value)
					{
						m_SelectedChainName = value;
						RaisePropertyChanged ("SelectedChainName");

						if (null != oldValue)
						{
							oldValue.Dispose ();
						}
					}
					GC.KeepAlive (this);
				}
			}

			[DisplayName("ChangeAtPoint")]
			public System.Windows.Input.ICommand ChangeAtPointCommand
			{
				get { return m_ChangeAtPointCommand; }
				// All four command setters register with the base's multicast command destroyer.
				// One call with null at disposal runs every registered setter.
				private set
				{
					if( null != value )
					{
						RegisterCommandDestroyer( newChangeAtPointCommand => ChangeAtPointCommand = newChangeAtPointCommand );
					}

					System.Windows.Input.ICommand oldValue = m_ChangeAtPointCommand;
					if (oldValue != value)
					{
						m_ChangeAtPointCommand = value;
						RaisePropertyChanged ("ChangeAtPointCommand");

						// The as-cast yields null for commands that do not implement IDisposable,
						// so those are simply dropped without being disposed.
						IDisposable disposable = oldValue as IDisposable;
						if (null != disposable)
						{
							disposable.Dispose ();
						}
					}
					GC.KeepAlive (this);
				}
			}

			[DisplayName("ChainManager")]
			public System.Windows.Input.ICommand ChainManagerCommand
			{
				get { return m_ChainManagerCommand; }
				private set
				{
					if( null != value )
					{
						RegisterCommandDestroyer( newChainManagerCommand => ChainManagerCommand = newChainManagerCommand );
					}

					System.Windows.Input.ICommand oldValue = m_ChainManagerCommand;
					if (oldValue != value)
					{
						m_ChainManagerCommand = value;
						RaisePropertyChanged ("ChainManagerCommand");

						IDisposable disposable = oldValue as IDisposable;
						if (null != disposable)
						{
							disposable.Dispose ();
						}
					}
					GC.KeepAlive (this);
				}
			}

			[DisplayName("ChainGotFocus")]
			public System.Windows.Input.ICommand ChainGotFocusCommand
			{
				get { return m_ChainGotFocusCommand; }
				private set
				{
					if( null != value )
					{
						RegisterCommandDestroyer( newChainGotFocusCommand => ChainGotFocusCommand = newChainGotFocusCommand );
					}

					System.Windows.Input.ICommand oldValue = m_ChainGotFocusCommand;
					if (oldValue != value)
					{
						m_ChainGotFocusCommand = value;
						RaisePropertyChanged ("ChainGotFocusCommand");

						IDisposable disposable = oldValue as IDisposable;
						if (null != disposable)
						{
							disposable.Dispose ();
						}
					}
					GC.KeepAlive (this);
				}
			}

			[DisplayName("ChainLostFocus")]
			public System.Windows.Input.ICommand ChainLostFocusCommand
			{
				get { return m_ChainLostFocusCommand; }
				private set
				{
					if( null != value )
					{
						RegisterCommandDestroyer( newChainLostFocusCommand => ChainLostFocusCommand = newChainLostFocusCommand );
					}

					System.Windows.Input.ICommand oldValue = m_ChainLostFocusCommand;
					if (oldValue != value)
					{
						m_ChainLostFocusCommand = value;
						RaisePropertyChanged ("ChainLostFocusCommand");

						IDisposable disposable = oldValue as IDisposable;
						if (null != disposable)
						{
							disposable.Dispose ();
						}
					}
					GC.KeepAlive (this);
				}
			}

			#endregion

			#region Command Execute and CanExecute Delegates

			/// <summary>
			/// Reads ChainCount once, then asks the native chain for each name by index. With
			/// ChainCount 3 the array holds GetChainName(0), GetChainName(1) and GetChainName(2).
			/// With 0 the collection is built from an empty array. The constructor passes its model
			/// argument, while ChainManagerCommand passes RawNativeModel.
			/// </summary>
			private static unsafe ChainReferenceViewModelCollection NewChainReferences (IToolpathLatheBAxisGeometryChain* chain)
			{
				string[] names = new string[chain->ChainCount];
				for (int index = 0; index < names.Length; index++)
					names[index] = chain->GetChainName (index);
				return new ChainReferenceViewModelCollection (names);
			}

			#endregion

			#region IModelObserver Service Requirements

			/// <summary>
			/// Begin local IDisposable Impl.
			/// </summary>
			[SuppressMessageAttribute("Microsoft.Design", "CA1063")]
			[HandleProcessCorruptedStateExceptions]
			protected override void Dispose ([MarshalAs( UnmanagedType.U1 )] bool disposing)
			{
				// The base Dispose(bool) runs through finally after the local step. The base nulls
				// commands and properties and releases the native handles.
				if (disposing)
				{
					try
					{
						// destroy our stuff
						if (!m_IsDisposed)
						{
							m_IsDisposed = true;
						}
					}
					finally { base.Dispose(disposing); }
				}
				else
				{
					try { }
					finally { base.Dispose(disposing); }
				}
			}

			#endregion

 			#region Support Methods and Data

			#endregion

			#region Bridge Variables

			private bool m_IsDisposed;
			private global::MCCoreBase.Interop.Chaining.ChainReferenceViewModelCollection m_ChainReferences;
			private ToolpathLatheBAxisGeometryChainViewModel.EditableCompensationDirectionViewModel m_CompensateChainsTo;
			private global::ManagedUI.Interop.EditableStringViewModel m_SelectedChainName;
			private System.Windows.Input.ICommand m_ChangeAtPointCommand;
			private System.Windows.Input.ICommand m_ChainManagerCommand;
			private System.Windows.Input.ICommand m_ChainGotFocusCommand;
			private System.Windows.Input.ICommand m_ChainLostFocusCommand;

			#endregion
		}

		#endregion
	}
