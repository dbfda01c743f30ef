/*
 * Exposes a lathe spindle origin held in native memory to a WPF-style binding layer. The
 * constructor wraps each native editable field in its own editable view model and builds one plane
 * reference entry per native plane. It also creates four commands: two call the native model
 * directly, and two parse a string argument into one of the nested enums. Every property setter
 * follows one pattern: a non-null value registers the setter itself with the base as a destroyer,
 * and swapping in a different value raises PropertyChanged before the old value is disposed.
 * PlaneID has no setter, and this class announces its changes only from the plane collection's
 * CollectionChanged handler.
 */
using System;
using System.Runtime.ExceptionServices;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Input;
using ManagedUI.Interop;
using MCCoreBase.Interop;
using MCCoreBase.Interop.Planes;
namespace BriraTro.Interop
{
	public partial class ToolpathLatheSpindleOriginViewModel : SpindleOriginViewModelBase
	{
		public unsafe ToolpathLatheSpindleOriginViewModel (IToolpathLatheSpindleOrigin* model) : base (model)
		{
			// Each editable wrapper receives the matching native field, and assigning through the
			// private setters here also registers each property for teardown.
			PlaneName = new EditableStringViewModel (model->PlaneName);
			UseD = new EditableBoolViewModel (model->UseD);
			D = new EditableDoubleViewModel (model->D);
			Z = new EditableDoubleViewModel (model->Z);
			AssignWorkOffsetBy = new EditableWorkOffsetMethodViewModel (model->AssignWorkOffsetBy);
			WorkOffset = new EditableIntViewModel (model->WorkOffset);
			// The collection starts with exactly PlaneCount entries, each a fresh
			// PlaneReferenceViewModel; for example, a count of 3 gives three entries and a count
			// of 0 gives an empty collection.
			PlaneReferenceViewModelBase[] planes = new PlaneReferenceViewModelBase[model->PlaneCount];
			for (int index = 0; index < planes.Length; index++)
				planes[index] = new PlaneReferenceViewModel ();
			// The CollectionChanged handler is hooked only after the collection is built, so it
			// relays later adds and removals as PlaneID notices but nothing raised during
			// construction.
			PlaneReferences = new PlaneReferenceViewModelCollection (planes);
			((INotifyCollectionChanged)PlaneReferences).CollectionChanged += OnPlaneReferencesCollectionChanged;
			// The native AddPlane runs before the managed Add, so when the Add raises
			// CollectionChanged and PlaneID is re-announced, the native call has already happened;
			// the command argument is ignored.
			AddPlaneCommand = new ManagedUI.Shared.DelegateCommand (value => {
				RawNativeModel->AddPlane ();
				PlaneReferences.Add (new PlaneReferenceViewModel ());
			});
			SelectOriginCommand = new ManagedUI.Shared.DelegateCommand (value => RawNativeModel->SelectOrigin ());
			// Both lambdas cast the command argument to string, so a non-string argument throws
			// InvalidCastException before any parsing.
			SetAssignWorkOffsetByCommand = new ManagedUI.Shared.DelegateCommand (value => OnSetAssignWorkOffsetByCommand ((string)value));
			SetEnterDisplayDataByCommand = new ManagedUI.Shared.DelegateCommand (value => OnSetEnterDisplayDataByCommand ((string)value));
		}

		public enum WorkOffsetMethod
		{
			Automatic = 0,
			Manual = 1
		}
		
		public enum DisplayMode
		{
			Diametric = 0,
			Radial = 1
		}

		/// <summary>
		/// The value is stored natively as an int, and the getter casts it straight to DisplayMode,
		/// so a native value other than 0 or 1 comes back as an unnamed enum value instead of
		/// failing.
		/// </summary>
		public unsafe DisplayMode EnterDisplayDataBy {
			get { return (DisplayMode)RawNativeModel->EnterDisplayDataBy; }
			set {
				// The native write comes first, so handlers of the notice read the new value
				// through the getter.
				RawNativeModel->EnterDisplayDataBy = (int)value;
				RaisePropertyChanged ("EnterDisplayDataBy");
			}
		}

		/// <summary>
		/// This is a read-only passthrough to the native model; this class re-announces it only
		/// from OnPlaneReferencesCollectionChanged.
		/// </summary>
		public unsafe int PlaneID {
			get { return RawNativeModel->PlaneID; }
		}
		
		[DisplayName ("AddPlane")]
		public System.Windows.Input.ICommand AddPlaneCommand {
			get { return m_AddPlaneCommand; }
			// A non-null value registers this setter as a command destroyer. A value that differs
			// from the current one is stored and announced, and only then is the old command
			// disposed, if it implements IDisposable. Assigning the same instance again skips the
			// swap but still registers the setter once more.
			private set {
				if (value != null) {
					RegisterCommandDestroyer (command => this.AddPlaneCommand = command); 
				}
				IDisposable disposable;
				System.Windows.Input.ICommand commandValue = m_AddPlaneCommand;
				if (commandValue != value) {
					System.Windows.Input.ICommand oldobj = commandValue;
					m_AddPlaneCommand = value;
					RaisePropertyChanged ("AddPlaneCommand");
					disposable = oldobj as IDisposable;
					if (disposable != null)
						disposable.Dispose ();
				}
				// Keeps this instance reachable until the setter finishes, so a finalizer cannot
				// run partway through the swap.
				GC.KeepAlive (this);
			}
		}
		
		[DisplayName ("SelectOrigin")]
		public System.Windows.Input.ICommand SelectOriginCommand {
			get { return m_SelectOriginCommand; }
			private set {
				if (value != null) {
					RegisterCommandDestroyer (command => this.SelectOriginCommand = command); 
				}
				IDisposable disposable;
				System.Windows.Input.ICommand commandValue = m_SelectOriginCommand;
				if (commandValue != value) {
					System.Windows.Input.ICommand oldobj = commandValue;
					m_SelectOriginCommand = value;
					RaisePropertyChanged ("SelectOriginCommand");
					disposable = oldobj as IDisposable;
					if (disposable != null)
						disposable.Dispose ();
				}
				GC.KeepAlive (this);
			}
		}
		
		[DisplayName ("SetAssignWorkOffsetBy")]
		public System.Windows.Input.ICommand SetAssignWorkOffsetByCommand {
			get { return m_SetAssignWorkOffsetByCommand; }
			private set {
				if (value != null) {
					RegisterCommandDestroyer (command => this.SetAssignWorkOffsetByCommand = command); 
				}
				IDisposable disposable;
				System.Windows.Input.ICommand commandValue = m_SetAssignWorkOffsetByCommand;
				if (commandValue != value) {
					System.Windows.Input.ICommand oldobj = commandValue;
					m_SetAssignWorkOffsetByCommand = value;
					RaisePropertyChanged ("SetAssignWorkOffsetByCommand");
					disposable = oldobj as IDisposable;
					if (disposable != null)
						disposable.Dispose ();
				}
				GC.KeepAlive (this);
			}
		}
		
		[DisplayName ("SetEnterDisplayDataBy")]
		public System.Windows.Input.ICommand SetEnterDisplayDataByCommand {
			get { return m_SetEnterDisplayDataByCommand; }
			private set {
				if (value != null) {
					RegisterCommandDestroyer (command => this.SetEnterDisplayDataByCommand = command); 
				}
				IDisposable disposable;
				System.Windows.Input.ICommand commandValue = m_SetEnterDisplayDataByCommand;
				if (commandValue != value) {
					System.Windows.Input.ICommand oldobj = commandValue;
					m_SetEnterDisplayDataByCommand = value;
					RaisePropertyChanged ("SetEnterDisplayDataByCommand");
					disposable = oldobj as IDisposable;
					if (disposable != null)
						disposable.Dispose ();
				}
				GC.KeepAlive (this);
			}
		}
		
		public EditableStringViewModel PlaneName {
			get { return m_PlaneName; }
			// This follows the same swap, announce and dispose pattern as the command setters, but
			// the old view model is disposed directly. Calling this setter with null disposes the
			// current wrapper and leaves the field null.
			private set {
				if (value != null) {
					RegisterStringDestroyer (viewModel => this.PlaneName = viewModel); 
				}
				EditableStringViewModel disposable;
				EditableStringViewModel commandValue = m_PlaneName;
				if (commandValue != value) {
					disposable = commandValue;
					m_PlaneName = value;
					RaisePropertyChanged ("PlaneName");
					if (disposable != null)
						disposable.Dispose ();
				}
				GC.KeepAlive (this);
			}
		}
		
		/// <summary>
		/// RegisterBoolDestroyer, RegisterDoubleDestroyer, RegisterWorkOffsetMethodDestroyer,
		/// RegisterIntDestroyer and RegisterPlaneReferencesDestroyer play the same role for their
		/// property types that RegisterStringDestroyer plays here.
		/// </summary>
		public EditableBoolViewModel UseD {
			get { return m_UseD; }
			private set {
				if (value != null) {
					RegisterBoolDestroyer (viewModel => this.UseD = viewModel); 
				}
				EditableBoolViewModel disposable;
				EditableBoolViewModel commandValue = m_UseD;
				if (commandValue != value) {
					disposable = commandValue;
					m_UseD = value;
					RaisePropertyChanged ("UseD");
					if (disposable != null)
						disposable.Dispose ();
				}
				GC.KeepAlive (this);
			}
		}
		
		public EditableDoubleViewModel D {
			get { return m_D; }
			private set {
				if (value != null) {
					RegisterDoubleDestroyer (viewModel => this.D = viewModel); 
				}
				EditableDoubleViewModel disposable;
				EditableDoubleViewModel commandValue = m_D;
				if (commandValue != value) {
					disposable = commandValue;
					m_D = value;
					RaisePropertyChanged ("D");
					if (disposable != null)
						disposable.Dispose ();
				}
				GC.KeepAlive (this);
			}
		}
		
		public EditableDoubleViewModel Z {
			get { return m_Z; }
			private set {
				if (value != null) {
					RegisterDoubleDestroyer (viewModel => this.Z = viewModel); 
				}
				EditableDoubleViewModel disposable;
				EditableDoubleViewModel commandValue = m_Z;
				if (commandValue != value) {
					disposable = commandValue;
					m_Z = value;
					RaisePropertyChanged ("Z");
					if (disposable != null)
						disposable.Dispose ();
				}
				GC.KeepAlive (this);
			}
		}
		
		public EditableWorkOffsetMethodViewModel AssignWorkOffsetBy {
			get { return m_AssignWorkOffsetBy; }
			private set {
				if (value != null) {
					RegisterWorkOffsetMethodDestroyer (viewModel => this.AssignWorkOffsetBy = viewModel); 
				}
				EditableWorkOffsetMethodViewModel disposable;
				EditableWorkOffsetMethodViewModel commandValue = m_AssignWorkOffsetBy;
				if (commandValue != value) {
					disposable = commandValue;
					m_AssignWorkOffsetBy = value;
					RaisePropertyChanged ("AssignWorkOffsetBy");
					if (disposable != null)
						disposable.Dispose ();
				}
				GC.KeepAlive (this);
			}
		}
		
		public EditableIntViewModel WorkOffset {
			get { return m_WorkOffset; }
			private set {
				if (value != null) {
					RegisterIntDestroyer (viewModel => this.WorkOffset = viewModel); 
				}
				EditableIntViewModel disposable;
				EditableIntViewModel commandValue = m_WorkOffset;
				if (commandValue != value) {
					disposable = commandValue;
					m_WorkOffset = value;
					RaisePropertyChanged ("WorkOffset");
					if (disposable != null)
						disposable.Dispose ();
				}
				GC.KeepAlive (this);
			}
		}
		
		public PlaneReferenceViewModelCollection PlaneReferences {
			get { return m_PlaneReferences; }
			private set {
				if (value != null) {
					RegisterPlaneReferencesDestroyer (collection => this.PlaneReferences = collection); 
				}
				PlaneReferenceViewModelCollection disposable;
				PlaneReferenceViewModelCollection commandValue = m_PlaneReferences;
				if (commandValue != value) {
					disposable = commandValue;
					m_PlaneReferences = value;
					RaisePropertyChanged ("PlaneReferences");
					if (disposable != null)
						disposable.Dispose ();
				}
				GC.KeepAlive (this);
			}
		}
		
		private bool m_IsDisposed;
		private ICommand m_AddPlaneCommand;
		private ICommand m_SelectOriginCommand;
		private ICommand m_SetAssignWorkOffsetByCommand;
		private ICommand m_SetEnterDisplayDataByCommand;
		
		private EditableStringViewModel m_PlaneName;
		private EditableBoolViewModel m_UseD;
		private EditableDoubleViewModel m_D;
		private EditableDoubleViewModel m_Z;
		private EditableWorkOffsetMethodViewModel m_AssignWorkOffsetBy;
		private EditableIntViewModel m_WorkOffset;
		private PlaneReferenceViewModelCollection m_PlaneReferences;
		
		private void OnSetAssignWorkOffsetByCommand (System.String value)
		{
			// Enum.Parse is case-sensitive here and accepts either a name or a number: "Manual"
			// and "1" both give Manual. An unknown name throws ArgumentException and null throws
			// ArgumentNullException. The result goes through the nested view model's Value
			// override, which stores it natively as an int.
			m_AssignWorkOffsetBy.Value = (ToolpathLatheSpindleOriginViewModel.WorkOffsetMethod)System.Enum.Parse (typeof(ToolpathLatheSpindleOriginViewModel.WorkOffsetMethod), value);
			GC.KeepAlive (this);
		}
		
		private void OnSetEnterDisplayDataByCommand (System.String value)
		{
			// The same parsing rules apply against DisplayMode; assigning the property writes the
			// native int and raises the EnterDisplayDataBy notice, so for example "Radial" stores
			// 1.
			EnterDisplayDataBy = (ToolpathLatheSpindleOriginViewModel.DisplayMode)System.Enum.Parse (typeof(ToolpathLatheSpindleOriginViewModel.DisplayMode), value);
			GC.KeepAlive (this);
		}
		
		private void OnPlaneReferencesCollectionChanged (System.Object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Any kind of collection change, including a reset, announces only PlaneID.
			RaisePropertyChanged ("PlaneID");
		}
		
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose (bool disposing)
		{
			// The disposing branch sets the flag, then hands off to the base in a finally so the
			// base teardown still runs if the flag update throws; the finalizer branch forwards
			// false.
			if (disposing) {
				try {					
					if (!m_IsDisposed) {
						m_IsDisposed = true;
					}
				}
				finally {
					base.Dispose (true);
				}
			} else {
				try {
				}
				finally {
					base.Dispose (false);
				}
			}
		}
	}
}
