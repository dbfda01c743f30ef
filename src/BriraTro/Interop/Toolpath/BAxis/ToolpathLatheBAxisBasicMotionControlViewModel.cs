/*
 * Exposes a lathe B-axis motion-control native model to the UI as bindable child view models,
 * three commands and six expander flags. It also defines two handle classes that own native
 * records for a geometry chain and for its observer. The constructor wraps each native child,
 * subscribes to the tool-axis method's PropertyChanged and runs that handler once, so the expander
 * flags match the chosen method from the start. Each child property setter registers a destroyer,
 * swaps the field, raises the change and then disposes the replaced object, so replacing a child
 * releases the old one. Dispose removes the handler before the base class tears down the rest.
 */
using global::System;
using global::System.ComponentModel;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.ExceptionServices;
using global::System.Runtime.InteropServices;
using global::System.Windows.Input;
using global::ManagedUI.Interop;
using global::NativeLayouts;

namespace BriraTro.Interop.Toolpath.BAxis
{
	public class ToolpathLatheBAxisBasicMotionControlViewModel : BasicMotionControlViewModelBase
	{
		/// <summary>
		/// Order matters here: DefineToolAxisControlBy must be assigned before the handler is first
		/// called, because the handler reads m_DefineToolAxisControlBy directly. The entity
		/// collection is sized from the native entity count at construction time.
		/// </summary>
		public unsafe ToolpathLatheBAxisBasicMotionControlViewModel(IToolpathLatheBAxisBasicMotionControl* model) : base(model)
		{
			ToolAngle = new ToolpathLatheToolAngleViewModel(model->ToolAngle);
			MinToolAngle = new EditableDoubleViewModel(model->MinToolAngle);
			MaxToolAngle = new EditableDoubleViewModel(model->MaxToolAngle);
			ToolOffsetAngle = new EditableDoubleViewModel(model->ToolOffsetAngle);
			// The handler is kept in a field so UnsubscribeDefineToolAxisControlBy removes the
			// same delegate that is added on the next lines.
			m_DefineToolAxisControlByValuePropertyChanged = OnDefineToolAxisControlByValuePropertyChanged;
			DefineToolAxisControlBy = new EditableToolAxisControlMethodViewModel(model->DefineToolAxisControlBy);
			((NotifyingViewModelBase)DefineToolAxisControlBy).PropertyChanged += m_DefineToolAxisControlByValuePropertyChanged;
			// Seeds the six expander flags from the current method; without this call they stay
			// false until the method first changes. For example, a native value of 1 (Automatic)
			// expands and enables only the tool angle limits expander.
			OnDefineToolAxisControlByValuePropertyChanged(this, new PropertyChangedEventArgs("Value"));
			// The collection gets one item per native entity, so a count of 3 yields three
			// EntityReferenceViewModel items.
			ToolAxisControlEntityReferences = NewEntityReferences(model->EntityCount);
			EditAxisControlVectorCommand = new ManagedUI.Shared.DelegateCommand(value => RawNativeModel->EditAxisControlVector());
			// After the native selection changes, the collection is rebuilt from the new count.
			// Assigning it through the property raises the change and disposes the previous
			// collection.
			ModifySelectionCommand = new ManagedUI.Shared.DelegateCommand(value =>
			{
				RawNativeModel->ModifySelection();
				ToolAxisControlEntityReferences = NewEntityReferences(RawNativeModel->EntityCount);
			});
			// Same rebuild as ModifySelection, done after the native model reselects all entities.
			ReselectAllCommand = new ManagedUI.Shared.DelegateCommand(value =>
			{
				RawNativeModel->ReselectAll();
				ToolAxisControlEntityReferences = NewEntityReferences(RawNativeModel->EntityCount);
			});
		}

		/// <summary>
		/// Tool-axis method editor whose Value is read from and written to the native model through
		/// AssignValueViewModel; here it adds only its own disposal override.
		/// </summary>
		public class EditableToolAxisControlMethodViewModel : AssignValueViewModel
		{
			public unsafe EditableToolAxisControlMethodViewModel(IToolpathLatheBAxisBasicMotionControl.IEditableToolAxisControlMethod* model) : base(model) { }

			private bool m_IsDisposed;

			[HandleProcessCorruptedStateExceptions]
			protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				if (disposing)
				{
					try
					{
						if (!m_IsDisposed)
						{
							m_IsDisposed = true;
						}
					}
					finally
					{
						// The finally makes the base teardown run even if the flag step throws.
						base.Dispose(true);
					}
				}
				else
				{
					base.Dispose(false);
				}
			}
		}

		/// <summary>
		/// These numbers are the integers stored in the native Value field, and
		/// AssignValueViewModel casts them both ways, so they must match the native side. Manual is
		/// 0, which is also the default of an unset enum field.
		/// </summary>
		public enum ToolAxisControlMethod
		{
			Automatic = 1,
			Manual = 0,
			Modified = 2
		}

		private bool m_IsDisposed;

		private ToolpathLatheToolAngleViewModel m_ToolAngle;

		private EditableDoubleViewModel m_MinToolAngle;

		private EditableDoubleViewModel m_MaxToolAngle;

		private EditableDoubleViewModel m_ToolOffsetAngle;

		private EditableToolAxisControlMethodViewModel m_DefineToolAxisControlBy;

		private EntityReferenceViewModelCollection m_ToolAxisControlEntityReferences;

		/// <summary>
		/// The IsExpanded flags have public setters so the view can open or close the expanders.
		/// The IsContentEnabled flags are set only by
		/// OnDefineToolAxisControlByValuePropertyChanged.
		/// </summary>
		private bool m_ToolAngleLimitsAdvancedExpanderIsExpanded;

		private bool m_ToolAngleLimitsAdvancedExpanderIsContentEnabled;

		private bool m_SelectionAdvancedExpanderIsExpanded;

		private bool m_SelectionAdvancedExpanderIsContentEnabled;

		private bool m_ToolOffsetAngleAdvancedExpanderIsExpanded;

		private bool m_ToolOffsetAngleAdvancedExpanderIsContentEnabled;

		private ICommand m_EditAxisControlVectorCommand;

		private ICommand m_ModifySelectionCommand;

		private ICommand m_ReselectAllCommand;

		private PropertyChangedEventHandler m_DefineToolAxisControlByValuePropertyChanged;

		/// <summary>
		/// Removes the Value listener from the current method view model; the null check covers a
		/// property that was cleared or never assigned.
		/// </summary>
		private void UnsubscribeDefineToolAxisControlBy()
		{
			EditableToolAxisControlMethodViewModel editableToolAxisControlMethodViewModel = m_DefineToolAxisControlBy;
			if (editableToolAxisControlMethodViewModel != null)
			{
				((NotifyingViewModelBase)editableToolAxisControlMethodViewModel).PropertyChanged -= m_DefineToolAxisControlByValuePropertyChanged;
			}
			// KeepAlive holds this instance reachable until the end of the method.
			GC.KeepAlive(this);
		}

		public ToolpathLatheToolAngleViewModel ToolAngle
		{
			get
			{
				return m_ToolAngle;
			}
			// Every child setter below follows this pattern. A non-null value registers a lambda
			// that writes back through this setter. The field is swapped only when the reference
			// differs, and the old object is disposed only after the change is raised. Assigning
			// the same object again changes nothing except calling the register method once more.
			private set
			{
				if (value != null)
				{
					RegisterToolAngleDestroyer(toolAngle => ToolAngle = toolAngle);
				}
				ToolpathLatheToolAngleViewModel toolpathLatheToolAngleViewModel = m_ToolAngle;
				if (toolpathLatheToolAngleViewModel != value)
				{
					m_ToolAngle = value;
					RaisePropertyChanged("ToolAngle");
					toolpathLatheToolAngleViewModel?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		public EditableDoubleViewModel MinToolAngle
		{
			get
			{
				return m_MinToolAngle;
			}
			private set
			{
				if (value != null)
				{
					RegisterEditableDoubleDestroyer(editableDouble => MinToolAngle = editableDouble);
				}
				EditableDoubleViewModel editableDoubleViewModel = m_MinToolAngle;
				if (editableDoubleViewModel != value)
				{
					m_MinToolAngle = value;
					RaisePropertyChanged("MinToolAngle");
					editableDoubleViewModel?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		public EditableDoubleViewModel MaxToolAngle
		{
			get
			{
				return m_MaxToolAngle;
			}
			private set
			{
				if (value != null)
				{
					RegisterEditableDoubleDestroyer(editableDouble => MaxToolAngle = editableDouble);
				}
				EditableDoubleViewModel editableDoubleViewModel = m_MaxToolAngle;
				if (editableDoubleViewModel != value)
				{
					m_MaxToolAngle = value;
					RaisePropertyChanged("MaxToolAngle");
					editableDoubleViewModel?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		public EditableDoubleViewModel ToolOffsetAngle
		{
			get
			{
				return m_ToolOffsetAngle;
			}
			private set
			{
				if (value != null)
				{
					RegisterEditableDoubleDestroyer(editableDouble => ToolOffsetAngle = editableDouble);
				}
				EditableDoubleViewModel editableDoubleViewModel = m_ToolOffsetAngle;
				if (editableDoubleViewModel != value)
				{
					m_ToolOffsetAngle = value;
					RaisePropertyChanged("ToolOffsetAngle");
					editableDoubleViewModel?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		public EditableToolAxisControlMethodViewModel DefineToolAxisControlBy
		{
			get
			{
				return m_DefineToolAxisControlBy;
			}
			private set
			{
				if (value != null)
				{
					RegisterToolAxisControlMethodDestroyer(method => DefineToolAxisControlBy = method);
				}
				EditableToolAxisControlMethodViewModel editableToolAxisControlMethodViewModel = m_DefineToolAxisControlBy;
				if (editableToolAxisControlMethodViewModel != value)
				{
					m_DefineToolAxisControlBy = value;
					RaisePropertyChanged("DefineToolAxisControlBy");
					editableToolAxisControlMethodViewModel?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		public EntityReferenceViewModelCollection ToolAxisControlEntityReferences
		{
			get
			{
				return m_ToolAxisControlEntityReferences;
			}
			private set
			{
				if (value != null)
				{
					// A fresh collection arrives from each ModifySelection or ReselectAll command,
					// and the one it replaces is disposed here once the change is raised.
					RegisterEntityReferenceDestroyer(references => ToolAxisControlEntityReferences = references);
				}
				EntityReferenceViewModelCollection entityReferenceViewModelCollection = m_ToolAxisControlEntityReferences;
				if (entityReferenceViewModelCollection != value)
				{
					m_ToolAxisControlEntityReferences = value;
					RaisePropertyChanged("ToolAxisControlEntityReferences");
					entityReferenceViewModelCollection?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		public bool ToolAngleLimitsAdvancedExpanderIsExpanded
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_ToolAngleLimitsAdvancedExpanderIsExpanded;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				if (m_ToolAngleLimitsAdvancedExpanderIsExpanded != value)
				{
					m_ToolAngleLimitsAdvancedExpanderIsExpanded = value;
					RaisePropertyChanged("ToolAngleLimitsAdvancedExpanderIsExpanded");
				}
			}
		}

		public bool ToolAngleLimitsAdvancedExpanderIsContentEnabled
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_ToolAngleLimitsAdvancedExpanderIsContentEnabled;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			private set
			{
				if (m_ToolAngleLimitsAdvancedExpanderIsContentEnabled != value)
				{
					m_ToolAngleLimitsAdvancedExpanderIsContentEnabled = value;
					RaisePropertyChanged("ToolAngleLimitsAdvancedExpanderIsContentEnabled");
				}
			}
		}

		public bool SelectionAdvancedExpanderIsExpanded
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_SelectionAdvancedExpanderIsExpanded;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				if (m_SelectionAdvancedExpanderIsExpanded != value)
				{
					m_SelectionAdvancedExpanderIsExpanded = value;
					RaisePropertyChanged("SelectionAdvancedExpanderIsExpanded");
				}
			}
		}

		public bool SelectionAdvancedExpanderIsContentEnabled
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_SelectionAdvancedExpanderIsContentEnabled;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			private set
			{
				if (m_SelectionAdvancedExpanderIsContentEnabled != value)
				{
					m_SelectionAdvancedExpanderIsContentEnabled = value;
					RaisePropertyChanged("SelectionAdvancedExpanderIsContentEnabled");
				}
			}
		}

		public bool ToolOffsetAngleAdvancedExpanderIsExpanded
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_ToolOffsetAngleAdvancedExpanderIsExpanded;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				if (m_ToolOffsetAngleAdvancedExpanderIsExpanded != value)
				{
					m_ToolOffsetAngleAdvancedExpanderIsExpanded = value;
					RaisePropertyChanged("ToolOffsetAngleAdvancedExpanderIsExpanded");
				}
			}
		}

		public bool ToolOffsetAngleAdvancedExpanderIsContentEnabled
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_ToolOffsetAngleAdvancedExpanderIsContentEnabled;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			private set
			{
				if (m_ToolOffsetAngleAdvancedExpanderIsContentEnabled != value)
				{
					m_ToolOffsetAngleAdvancedExpanderIsContentEnabled = value;
					RaisePropertyChanged("ToolOffsetAngleAdvancedExpanderIsContentEnabled");
				}
			}
		}

		[DisplayName("EditAxisControlVector")]
		public ICommand EditAxisControlVectorCommand
		{
			get
			{
				return m_EditAxisControlVectorCommand;
			}
			// Commands follow the same swap pattern, except that the old command is disposed only
			// when it implements IDisposable.
			private set
			{
				if (value != null)
				{
					RegisterCommandDestroyer(command => EditAxisControlVectorCommand = command);
				}
				ICommand previous = m_EditAxisControlVectorCommand;
				if (previous != value)
				{
					m_EditAxisControlVectorCommand = value;
					RaisePropertyChanged("EditAxisControlVectorCommand");
					IDisposable disposable = previous as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		[DisplayName("ModifySelection")]
		public ICommand ModifySelectionCommand
		{
			get
			{
				return m_ModifySelectionCommand;
			}
			private set
			{
				if (value != null)
				{
					RegisterCommandDestroyer(command => ModifySelectionCommand = command);
				}
				ICommand previous = m_ModifySelectionCommand;
				if (previous != value)
				{
					m_ModifySelectionCommand = value;
					RaisePropertyChanged("ModifySelectionCommand");
					IDisposable disposable = previous as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		[DisplayName("ReselectAll")]
		public ICommand ReselectAllCommand
		{
			get
			{
				return m_ReselectAllCommand;
			}
			private set
			{
				if (value != null)
				{
					RegisterCommandDestroyer(command => ReselectAllCommand = command);
				}
				ICommand previous = m_ReselectAllCommand;
				if (previous != value)
				{
					m_ReselectAllCommand = value;
					RaisePropertyChanged("ReselectAllCommand");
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
		/// Asks NewItems for count EntityReferenceViewModel items and wraps them in a new
		/// collection.
		/// </summary>
		private static EntityReferenceViewModelCollection NewEntityReferences(int count)
		{
			return new EntityReferenceViewModelCollection(ManagedViewModelBase.NewItems<EntityReferenceViewModel>(count));
		}

		/// <summary>
		/// Ignores every property except Value. For Automatic (1), only the tool angle limits
		/// expander is expanded and enabled. For Manual (0), the selection and tool offset angle
		/// expanders are. For Modified (2), all six flags are false. Each flag setter raises a
		/// change only when its value actually flips.
		/// </summary>
		private void OnDefineToolAxisControlByValuePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName.Equals("Value"))
			{
				bool isAutomatic = m_DefineToolAxisControlBy.Value == ToolAxisControlMethod.Automatic;
				ToolAngleLimitsAdvancedExpanderIsExpanded = isAutomatic;
				ToolAngleLimitsAdvancedExpanderIsContentEnabled = isAutomatic;
				bool isManual = m_DefineToolAxisControlBy.Value == ToolAxisControlMethod.Manual;
				SelectionAdvancedExpanderIsExpanded = isManual;
				SelectionAdvancedExpanderIsContentEnabled = isManual;
				ToolOffsetAngleAdvancedExpanderIsExpanded = isManual;
				ToolOffsetAngleAdvancedExpanderIsContentEnabled = isManual;
			}
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Unsubscribing comes first, so a Value change during teardown no longer runs the
			// handler that reads m_DefineToolAxisControlBy. The finally runs the base teardown
			// even if unsubscribing throws.
			if (disposing)
			{
				try
				{
					UnsubscribeDefineToolAxisControlBy();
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
}
public sealed partial class GeometryChainHandle : IDisposable
{
	/// <summary>
	/// Native record allocated for the chain model; GetChain and op_MemberSelection read its first
	/// pointer-sized field as the chain pointer.
	/// </summary>
	private unsafe RawRecord39* pPtr;

	public unsafe GeometryChainHandle(IToolpathLatheBAxisGeometryChain* model)
	{
		pPtr = NativeRecords.NewModelRecord<RawRecord39>(model);
	}

	/// <summary>
	/// Stores whatever FreeModelRecord returns back into pPtr; both dispose paths end here.
	/// </summary>
	private unsafe void DestroyNative() => pPtr = NativeRecords.FreeModelRecord(pPtr);

	private void FinalizeNative() => DestroyNative();

	public unsafe IToolpathLatheBAxisGeometryChain* GetChain()
	{
		IToolpathLatheBAxisGeometryChain* result = *(IToolpathLatheBAxisGeometryChain**)pPtr;
		GC.KeepAlive(this);
		return result;
	}

	/// <summary>
	/// Performs the same read as GetChain; the special name matches the member-selection operator.
	/// </summary>
	[SpecialName]
	public unsafe IToolpathLatheBAxisGeometryChain* op_MemberSelection()
	{
		IToolpathLatheBAxisGeometryChain* result = *(IToolpathLatheBAxisGeometryChain**)pPtr;
		GC.KeepAlive(this);
		return result;
	}

	/// <summary>
	/// Passes the owned record to ResetGeometryChainModel.
	/// </summary>
	public unsafe void reset()
	{
		NativeFunctions.ResetGeometryChainModel(pPtr);
		GC.KeepAlive(this);
	}

	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			DestroyNative();
			return;
		}
		FinalizeNative();
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		// SuppressFinalize after teardown tells the runtime not to finalize an already released
		// handle.
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}
public sealed partial class GeometryChainObserverHandle : IDisposable
{
	private unsafe RawRecord109* pPtr;

	/// <summary>
	/// The observer record is created from an untyped model pointer; reset later attaches a
	/// GeometryChainObserver to it.
	/// </summary>
	public unsafe GeometryChainObserverHandle(void* model)
	{
		pPtr = NativeRecords.NewObserverRecord<RawRecord109>(model);
	}

	private unsafe void DestroyNative() => pPtr = NativeRecords.FreeObserverRecord(pPtr);

	private void FinalizeNative() => DestroyNative();

	public unsafe void reset(GeometryChainObserver* ptr)
	{
		NativeFunctions.ResetGeometryChainObserver(pPtr, ptr);
		GC.KeepAlive(this);
	}

	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			DestroyNative();
			return;
		}
		FinalizeNative();
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}
