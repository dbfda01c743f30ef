/*
 * Wraps two native editable lead fields, feed rate type and contour modification type, as managed
 * view models with the same layering for each. A sealed ref class holds a native record made from
 * the editable pointer and hands the pointer back; a sealed observer class holds a second native
 * record whose reset installs a native observer. A model base owns one of each and routes native
 * notifications to RaisePropertyChanged("Value"). A view model base adds commands and
 * native-backed flags. The concrete view model maps Value to the native integer and builds an
 * AssignValue command that parses enum names. Disposal clears commands through registered setters,
 * then frees the observer and the ref records.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using BriraTro.Interop.Toolpath;

// IToolpathLatheLead.IEditableFeedRateType*
public sealed partial class FeedRateTypeNativeRef : IDisposable
{
	/// <summary>
	/// Points at a native record whose first field holds the editable pointer; GetNativeModel reads
	/// it from there.
	/// </summary>
	private unsafe NativeLayouts.RawRecord48* pPtr;

	public unsafe FeedRateTypeNativeRef(IToolpathLatheLead.IEditableFeedRateType* model)
	{
		// Allocates the record from the given editable pointer; the instance owns it until
		// DestroyNative.
		this.pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord48>(model);
	}

	/// <summary>
	/// Frees the record and stores whatever FreeModelRecord returns back into pPtr.
	/// </summary>
	private unsafe void DestroyNative() => this.pPtr = NativeRecords.FreeModelRecord(this.pPtr);

	private void FinalizeNative() => this.DestroyNative();

	public unsafe IToolpathLatheLead.IEditableFeedRateType* GetNativeModel()
	{
		// Reads the editable pointer from the first field of the record; pPtr must still point at
		// a live record.
		IToolpathLatheLead.IEditableFeedRateType* result = *(IToolpathLatheLead.IEditableFeedRateType**)this.pPtr;
		GC.KeepAlive(this);
		return result;
	}

	[SpecialName]
	public unsafe IToolpathLatheLead.IEditableFeedRateType* op_MemberSelection()
	{
		// Returns the same pointer as GetNativeModel, read the same way.
		IToolpathLatheLead.IEditableFeedRateType* result = *(IToolpathLatheLead.IEditableFeedRateType**)this.pPtr;
		GC.KeepAlive(this);
		return result;
	}

	public unsafe void reset()
	{
		// Called from the owning model base's ReleaseModel after all command and property setters
		// have run.
		NativeLeadMethods.ResetFeedRateTypeModel(this.pPtr);
		GC.KeepAlive(this);
	}

	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// Both branches end in DestroyNative, so the record is freed the same way either way.
		if (disposing)
		{
			this.DestroyNative();
		}
		else
		{
			this.FinalizeNative();
		}
	}

	/// <summary>
	/// Releases all resources used by this object.
	/// </summary>
	public void Dispose()
	{
		this.Dispose(true);
		// Skips finalization because the record has already been freed by Dispose(true).
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}

namespace ManagedUI.Interop
{
	public sealed partial class FeedRateTypeObserver : IDisposable
	{
		/// <summary>
		/// Native record for the observer slot, allocated from the model pointer in the
		/// constructor.
		/// </summary>
		private unsafe NativeLayouts.RawRecord118* pPtr;

		public unsafe FeedRateTypeObserver(void* model)
		{
			this.pPtr = NativeRecords.NewObserverRecord<NativeLayouts.RawRecord118>(model);
		}

		private unsafe void DestroyNative() => this.pPtr = NativeRecords.FreeObserverRecord(this.pPtr);

		private void FinalizeNative() => this.DestroyNative();

		public unsafe void reset(NativeFeedRateTypeObserver* ptr)
		{
			// Installs the given native observer into the record; the model base passes one built
			// around RaisePropertyChanged.
			NativeLeadMethods.ResetFeedRateTypeObserver(this.pPtr, ptr);
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.DestroyNative();
			}
			else
			{
				this.FinalizeNative();
			}
		}

		/// <summary>
		/// Releases all resources used by this object.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class FeedRateTypeModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
	{
		private PropertyChangedEventHandler m_PropertyChangedHandler;
		private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChangedHandler;
		/// <summary>
		/// Owns the record holding the editable pointer; RawNativeModel reads through it, and
		/// ReleaseModel resets it.
		/// </summary>
		protected readonly FeedRateTypeNativeRef m_spNativeModel;
		private readonly FeedRateTypeObserver m_spModelObserverImpl;
		private bool m_IsDisposed;
		/// <summary>
		/// Multicast delegate built by RegisterCommandDestroyer; one invocation with null clears
		/// every command property that registered.
		/// </summary>
		private Action<ICommand> m_CommandDestroyer;
		/// <summary>
		/// Setter delegates, each cleared with a single null argument during ReleaseModel.
		/// </summary>
		private readonly List<Delegate> m_PropertyDestroyers;

		public unsafe FeedRateTypeModelBase(IToolpathLatheLead.IEditableFeedRateType* model)
		{
			this.m_spNativeModel = new FeedRateTypeNativeRef(model);
			this.m_PropertyDestroyers = new List<Delegate>();
			this.m_spModelObserverImpl = new FeedRateTypeObserver(model);
			// Every notification from the native observer is raised as a change to Value, the
			// property the concrete view model maps to the native integer.
			this.m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeFeedRateTypeObserver>(this.RaisePropertyChanged, "Value"));
		}

		public System.Collections.IEnumerable GetErrors(string propertyName) => null;

		public virtual event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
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
			// The local copy keeps the invocation safe if the last handler is removed on another
			// thread after the null check.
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

		/// <summary>
		/// The getter's bool is marshalled as one byte (U1).
		/// </summary>
		public virtual bool HasErrors
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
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

		public void RaiseErrorsChanged(string propertyName)
		{
			this.raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
		}

		public unsafe IToolpathLatheLead.IEditableFeedRateType* RawNativeModel
		{
			get
			{
				IToolpathLatheLead.IEditableFeedRateType* result = this.m_spNativeModel.GetNativeModel();
				GC.KeepAlive(this);
				return result;
			}
		}

		private void ReleaseModel()
		{
			// Runs in three steps: clear commands through the combined destroyer, clear each
			// registered property setter, then reset the native ref while the setters could still
			// reach it.
			Action<ICommand> commandDestroyer = this.m_CommandDestroyer;
			if (commandDestroyer != null)
			{
				// A single call runs every delegate combined into the field, each receiving null.
				commandDestroyer(null);
				this.m_CommandDestroyer = null;
			}
			List<Delegate>.Enumerator enumerator = this.m_PropertyDestroyers.GetEnumerator();
			if (enumerator.MoveNext())
			{
				do
				{
					Delegate current = enumerator.Current;
					// DynamicInvoke with a one-element array matches any single-parameter setter
					// in the list.
					current.DynamicInvoke(new object[]
					{
						null
					});
				}
				while (enumerator.MoveNext());
			}
			this.m_spNativeModel.reset();
			if (!this.m_IsDisposed)
			{
				this.m_IsDisposed = true;
			}
		}

		protected void RegisterCommandDestroyer(Action<ICommand> setter)
		{
			// Combine appends rather than replaces, so every command property that registers is
			// cleared by the one call in ReleaseModel.
			this.m_CommandDestroyer = (Action<ICommand>)Delegate.Combine(this.m_CommandDestroyer, setter);
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// The finally chain disposes the observer and then the ref even if a setter throws
				// during ReleaseModel.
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
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}

	public abstract class FeedRateTypeViewModelBase : FeedRateTypeModelBase, IDisposable
	{
		protected unsafe FeedRateTypeViewModelBase(IToolpathLatheLead.IEditableFeedRateType* model) : base(model) { }

		private ICommand m_EnterKeyCommand;
		/// <summary>
		/// Backing store for the base Value, which reads and writes only this field.
		/// </summary>
		private ToolpathLatheLeadViewModel.FeedRateType m_Value;

		[DisplayName("EnterKey")]
		public ICommand EnterKeyCommand
		{
			get
			{
				return this.m_EnterKeyCommand;
			}
			private set
			{
				if (value != null)
				{
					// Each non-null assignment appends one more destroyer; during ReleaseModel
					// they are all called with null, and the value is null, so none registers
					// again. For example, set A, then B: two destroyers exist and A is disposed;
					// release calls the first, which stores null and disposes B, and the second
					// finds null already stored and does nothing.
					this.RegisterCommandDestroyer(new Action<ICommand>(command => this.EnterKeyCommand = command));
				}
				ICommand enterKeyCommand = this.m_EnterKeyCommand;
				// Reference equality means reassigning the same command raises no event and does
				// not dispose it.
				if (object.ReferenceEquals(enterKeyCommand, value) == false)
				{
					this.m_EnterKeyCommand = value;
					this.RaisePropertyChanged("EnterKeyCommand");
					IDisposable disposable = enterKeyCommand as IDisposable;
					if (disposable != null)
					{
						// The replaced command is disposed after the new one is stored and
						// announced, so listeners never see a disposed command as current.
						disposable.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// The base Value raises no change event itself; the concrete view model overrides it to
		/// use the native model.
		/// </summary>
		public virtual ToolpathLatheLeadViewModel.FeedRateType Value
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				this.m_Value = value;
			}
		}

		/// <summary>
		/// These flags read and write the host editable, with no validation.
		/// </summary>
		public unsafe bool IsEnabled
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get => RawNativeModel->IsEnabled;
			[param: MarshalAs(UnmanagedType.U1)]
			set => RawNativeModel->IsEnabled = value;
		}

		/// <summary>
		/// Passes straight through to the native editable, like IsEnabled.
		/// </summary>
		public unsafe bool IsHardLocked
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get => RawNativeModel->IsHardLocked;
			[param: MarshalAs(UnmanagedType.U1)]
			set => RawNativeModel->IsHardLocked = value;
		}

		public unsafe bool IsSoftLocked
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get => RawNativeModel->IsSoftLocked;
			[param: MarshalAs(UnmanagedType.U1)]
			set => RawNativeModel->IsSoftLocked = value;
		}

		/// <summary>
		/// Held only on the managed side and never written to the native model; it raises no change
		/// event.
		/// </summary>
		public bool HasSyntaxError
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			[param: MarshalAs(UnmanagedType.U1)]
			set;
		}

		/// <summary>
		/// Reads and writes the native HasValue flag on each access.
		/// </summary>
		public unsafe bool HasValue
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get => RawNativeModel->HasValue;
			[param: MarshalAs(UnmanagedType.U1)]
			set => RawNativeModel->HasValue = value;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches forward the flag unchanged, and the base does work only when it is
			// true.
			if (disposing)
			{
				base.Dispose(true);
			}
			else
			{
				base.Dispose(false);
			}
		}
	}

	public class FeedRateTypeViewModel : FeedRateTypeViewModelBase
	{
		public unsafe FeedRateTypeViewModel(IToolpathLatheLead.IEditableFeedRateType* model) : base(model)
		{
			// Assigning through the private setter registers a destroyer, so ReleaseModel later
			// clears and disposes this command.
			AssignValueCommand = new ManagedUI.Shared.DelegateCommand(value => OnAssignValueCommand((string)value));
		}

		private ICommand m_AssignValueCommand;

		[DisplayName("AssignValue")]
		public ICommand AssignValueCommand
		{
			get
			{
				return this.m_AssignValueCommand;
			}
			private set
			{
				if (value != null)
				{
					// Same registration rule as EnterKeyCommand: each non-null assignment adds a
					// setter that ReleaseModel calls with null.
					this.RegisterCommandDestroyer(new Action<ICommand>(command => this.AssignValueCommand = command));
				}
				ICommand assignValueCommand = this.m_AssignValueCommand;
				if (object.ReferenceEquals(assignValueCommand, value) == false)
				{
					this.m_AssignValueCommand = value;
					this.RaisePropertyChanged("AssignValueCommand");
					IDisposable disposable = assignValueCommand as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Stored natively as an int; for example, setting UserDefined writes its underlying
		/// integer, and reading casts the native int back, whatever its number.
		/// </summary>
		public override unsafe ToolpathLatheLeadViewModel.FeedRateType Value { get => (ToolpathLatheLeadViewModel.FeedRateType)RawNativeModel->Value; set => RawNativeModel->Value = (int)value; }

		private void OnAssignValueCommand(string value)
		{
			// The parameter must be a string, or the cast throws. Enum.Parse is case-sensitive,
			// throws on an unknown name or a null string, and accepts numeric text, so
			// "UserDefined" yields FeedRateType.UserDefined, which the Value override then writes
			// to the native model.
			this.Value = (ToolpathLatheLeadViewModel.FeedRateType)Enum.Parse(ToolpathLatheLeadViewModel.FeedRateType.UserDefined.GetType(), value);
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Returning early keeps base.Dispose(false) from also running after
			// base.Dispose(true).
			if (disposing)
			{
				base.Dispose(true);
				return;
			}
			base.Dispose(false);
		}
	}
}

// IToolpathLatheLead.IEditableContourModificationType*
public sealed partial class ContourModificationTypeNativeRef : IDisposable
{
	private unsafe NativeLayouts.RawRecord47* pPtr;

	public unsafe ContourModificationTypeNativeRef(IToolpathLatheLead.IEditableContourModificationType* model)
	{
		// Allocates the record from the contour editable pointer; it stays owned here until
		// DestroyNative frees it.
		this.pPtr = NativeRecords.NewModelRecord<NativeLayouts.RawRecord47>(model);
	}

	private unsafe void DestroyNative() => this.pPtr = NativeRecords.FreeModelRecord(this.pPtr);

	private void FinalizeNative() => this.DestroyNative();

	public unsafe IToolpathLatheLead.IEditableContourModificationType* GetNativeModel()
	{
		// Valid only while pPtr still holds a live record, since the pointer is read from its
		// first field.
		IToolpathLatheLead.IEditableContourModificationType* result = *(IToolpathLatheLead.IEditableContourModificationType**)this.pPtr;
		GC.KeepAlive(this);
		return result;
	}

	[SpecialName]
	public unsafe IToolpathLatheLead.IEditableContourModificationType* op_MemberSelection()
	{
		IToolpathLatheLead.IEditableContourModificationType* result = *(IToolpathLatheLead.IEditableContourModificationType**)this.pPtr;
		GC.KeepAlive(this);
		return result;
	}

	public unsafe void reset()
	{
		// ReleaseModel in the model base calls this as its last step, after every registered
		// setter.
		NativeLeadMethods.ResetContourModificationTypeModel(this.pPtr);
		GC.KeepAlive(this);
	}

	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			this.DestroyNative();
		}
		else
		{
			this.FinalizeNative();
		}
	}

	/// <summary>
	/// Releases all resources used by this object.
	/// </summary>
	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}

public sealed partial class ContourModificationTypeObserver : IDisposable
{
	private unsafe NativeLayouts.RawRecord117* pPtr;

	public unsafe ContourModificationTypeObserver(void* model)
	{
		// The observer record is created from the same editable pointer the ref record wraps.
		this.pPtr = NativeRecords.NewObserverRecord<NativeLayouts.RawRecord117>(model);
	}

	private unsafe void DestroyNative() => this.pPtr = NativeRecords.FreeObserverRecord(this.pPtr);

	private void FinalizeNative() => this.DestroyNative();

	public unsafe void reset(ManagedUI.Interop.NativeContourModificationTypeObserver* ptr)
	{
		// The native observer given here has its notifications routed to RaisePropertyChanged by
		// the model base constructor.
		NativeLeadMethods.ResetContourModificationTypeObserver(this.pPtr, ptr);
		GC.KeepAlive(this);
	}

	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			this.DestroyNative();
		}
		else
		{
			this.FinalizeNative();
		}
	}

	/// <summary>
	/// Releases all resources used by this object.
	/// </summary>
	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}

namespace ManagedUI.Interop
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class ContourModificationTypeModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
	{
		private PropertyChangedEventHandler m_PropertyChangedHandler;
		private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChangedHandler;
		/// <summary>
		/// The ref is reset in ReleaseModel and disposed after the observer, so the observer is
		/// disposed while the ref record is still allocated.
		/// </summary>
		protected readonly ContourModificationTypeNativeRef m_spNativeModel;
		private readonly ContourModificationTypeObserver m_spModelObserverImpl;
		private bool m_IsDisposed;
		private Action<ICommand> m_CommandDestroyer;
		private readonly List<Delegate> m_PropertyDestroyers;

		public unsafe ContourModificationTypeModelBase(IToolpathLatheLead.IEditableContourModificationType* model)
		{
			this.m_spNativeModel = new ContourModificationTypeNativeRef(model);
			this.m_PropertyDestroyers = new List<Delegate>();
			this.m_spModelObserverImpl = new ContourModificationTypeObserver(model);
			// The observer reports every native change as "Value", the name the concrete view
			// model binds to the native integer.
			this.m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeContourModificationTypeObserver>(this.RaisePropertyChanged, "Value"));
		}

		public System.Collections.IEnumerable GetErrors(string propertyName) => null;

		public virtual event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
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

		public virtual bool HasErrors
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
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

		public void RaiseErrorsChanged(string propertyName)
		{
			this.raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
		}

		public unsafe IToolpathLatheLead.IEditableContourModificationType* RawNativeModel
		{
			get
			{
				IToolpathLatheLead.IEditableContourModificationType* result = this.m_spNativeModel.GetNativeModel();
				GC.KeepAlive(this);
				return result;
			}
		}

		private void ReleaseModel()
		{
			// Same three-step release as the feed rate model: commands, then property setters,
			// then the native ref.
			Action<ICommand> commandDestroyer = this.m_CommandDestroyer;
			if (commandDestroyer != null)
			{
				commandDestroyer(null);
				this.m_CommandDestroyer = null;
			}
			List<Delegate>.Enumerator enumerator = this.m_PropertyDestroyers.GetEnumerator();
			if (enumerator.MoveNext())
			{
				do
				{
					Delegate current = enumerator.Current;
					current.DynamicInvoke(new object[]
					{
						null
					});
				}
				while (enumerator.MoveNext());
			}
			this.m_spNativeModel.reset();
			if (!this.m_IsDisposed)
			{
				this.m_IsDisposed = true;
			}
		}

		protected void RegisterCommandDestroyer(Action<ICommand> setter)
		{
			// Each registration combines with earlier ones, so AssignValueCommand and
			// EnterKeyCommand can share one destroyer.
			this.m_CommandDestroyer = (Action<ICommand>)Delegate.Combine(this.m_CommandDestroyer, setter);
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					// If releasing throws, the finally blocks still dispose the observer and then
					// the ref before the exception leaves.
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
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}

	public abstract class ContourModificationTypeViewModelBase : ContourModificationTypeModelBase, IDisposable
	{
		protected unsafe ContourModificationTypeViewModelBase(IToolpathLatheLead.IEditableContourModificationType* model) : base(model) { }

		private ICommand m_EnterKeyCommand;
		private ToolpathLatheLeadViewModel.ContourModificationType m_Value;

		[DisplayName("EnterKey")]
		public ICommand EnterKeyCommand
		{
			get
			{
				return this.m_EnterKeyCommand;
			}
			private set
			{
				if (value != null)
				{
					// Null assignments, including those made during release, skip registration, so
					// clearing a command never adds a destroyer.
					this.RegisterCommandDestroyer(new Action<ICommand>(command => this.EnterKeyCommand = command));
				}
				ICommand enterKeyCommand = this.m_EnterKeyCommand;
				if (object.ReferenceEquals(enterKeyCommand, value) == false)
				{
					this.m_EnterKeyCommand = value;
					this.RaisePropertyChanged("EnterKeyCommand");
					IDisposable disposable = enterKeyCommand as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Plain field storage with no change notification; ContourModificationTypeViewModel
		/// overrides it to use the native model.
		/// </summary>
		public virtual ToolpathLatheLeadViewModel.ContourModificationType Value
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				this.m_Value = value;
			}
		}

		public unsafe bool IsEnabled
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get => RawNativeModel->IsEnabled;
			[param: MarshalAs(UnmanagedType.U1)]
			set => RawNativeModel->IsEnabled = value;
		}

		public unsafe bool IsHardLocked
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get => RawNativeModel->IsHardLocked;
			[param: MarshalAs(UnmanagedType.U1)]
			set => RawNativeModel->IsHardLocked = value;
		}

		public unsafe bool IsSoftLocked
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get => RawNativeModel->IsSoftLocked;
			[param: MarshalAs(UnmanagedType.U1)]
			set => RawNativeModel->IsSoftLocked = value;
		}

		public bool HasSyntaxError
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			[param: MarshalAs(UnmanagedType.U1)]
			set;
		}

		/// <summary>
		/// Each access goes to the native model through RawNativeModel, so no managed copy of the
		/// flag is kept.
		/// </summary>
		public unsafe bool HasValue
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get => RawNativeModel->HasValue;
			[param: MarshalAs(UnmanagedType.U1)]
			set => RawNativeModel->HasValue = value;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				base.Dispose(true);
			}
			else
			{
				base.Dispose(false);
			}
		}
	}

	public class ContourModificationTypeViewModel : ContourModificationTypeViewModelBase
	{
		public unsafe ContourModificationTypeViewModel(IToolpathLatheLead.IEditableContourModificationType* model) : base(model)
		{
			// The lambda casts its parameter to string before parsing, so non-string command
			// parameters throw when the command runs.
			AssignValueCommand = new ManagedUI.Shared.DelegateCommand(value => OnAssignValueCommand((string)value));
		}

		private ICommand m_AssignValueCommand;

		[DisplayName("AssignValue")]
		public ICommand AssignValueCommand
		{
			get
			{
				return this.m_AssignValueCommand;
			}
			private set
			{
				if (value != null)
				{
					this.RegisterCommandDestroyer(new Action<ICommand>(command => this.AssignValueCommand = command));
				}
				ICommand assignValueCommand = this.m_AssignValueCommand;
				if (object.ReferenceEquals(assignValueCommand, value) == false)
				{
					this.m_AssignValueCommand = value;
					this.RaisePropertyChanged("AssignValueCommand");
					IDisposable disposable = assignValueCommand as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Reading casts the native int to the enum, and writing stores the enum's underlying
		/// integer in the native model.
		/// </summary>
		public override unsafe ToolpathLatheLeadViewModel.ContourModificationType Value { get => (ToolpathLatheLeadViewModel.ContourModificationType)RawNativeModel->Value; set => RawNativeModel->Value = (int)value; }

		private void OnAssignValueCommand(string value)
		{
			// Lengthen only supplies the enum type; for example, "Lengthen" parses to
			// ContourModificationType.Lengthen, and any name not in the enum makes Enum.Parse
			// throw.
			this.Value = (ToolpathLatheLeadViewModel.ContourModificationType)Enum.Parse(ToolpathLatheLeadViewModel.ContourModificationType.Lengthen.GetType(), value);
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Only the true path reaches the model base's release; the false path passes through
			// to a base that then does nothing.
			if (disposing)
			{
				base.Dispose(true);
				return;
			}
			base.Dispose(false);
		}
	}

}
