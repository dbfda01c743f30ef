/*
 * Wraps a native lathe thread overcut model for data binding. The constructor builds child view
 * models for the overcut amount and its unit, lists the unit choices and copies the metric flag.
 * This object owns the child view models. Each setter disposes the value it replaces and gives the
 * base class a lambda that assigns the property, so teardown can clear it. Disposal marks this
 * level and then always continues into the base class.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Text;
using global::System.Windows.Input;
using ManagedUI.Interop;

namespace BriraTro.Interop
{
	public class ToolpathLatheThreadOvercutViewModel : OvercutViewModelBase
	{
		public unsafe ToolpathLatheThreadOvercutViewModel(IToolpathLatheThreadOvercut* model) : base(model)
		{
			// Each child wraps the matching native sub-model. Assigning through the private
			// setters below also registers the child for teardown.
			this.Overcut = new EditableDoubleViewModel(model->Overcut);
			this.DefineOvercutBy = new EditableOvercutUnitViewModel(model->DefineOvercutBy);
			// Enum.GetValues returns the members in value order, so the list reads Units, then
			// Revolutions.
			this.OvercutUnits = (OvercutUnit[])Enum.GetValues(typeof(OvercutUnit));
			// Read once here. No code shown refreshes it when the native model changes.
			this.IsMetric = model->IsMetric;
		}

		/// <summary>
		/// The members take the implicit values 0 and 1. These are the integers the unit editor
		/// exchanges with the native model, so reordering them changes the stored meaning.
		/// </summary>
		public enum OvercutUnit
		{
			Units,
			Revolutions
		}

		/// <summary>
		/// Concrete unit editor for DefineOvercutBy; it adds only its own disposal step on top of
		/// the assignable editor.
		/// </summary>
		public class EditableOvercutUnitViewModel : AssignableOvercutUnitViewModel
		{
			public unsafe EditableOvercutUnitViewModel(IToolpathLatheThreadOvercut.IEditableOvercutUnit* model) : base(model) { }

			[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
			protected override void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
			{
				if (disposing)
				{
					try
					{
						// The flag is set once. base.Dispose runs from the finally block, so the
						// base teardown happens even if this step throws.
						if (!this.m_IsDisposed)
						{
							this.m_IsDisposed = true;
						}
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

			private bool m_IsDisposed;
		}

		public EditableDoubleViewModel Overcut
		{
			get
			{
				return this.m_Overcut;
			}
			private set
			{
				// Only a non-null value registers a destroyer. Calling this setter with null skips
				// registration and just disposes the current child.
				if (value != null)
				{
					this.RegisterPropertyDestroyer(new Action<EditableDoubleViewModel>(overcut => this.Overcut = overcut));
				}
				EditableDoubleViewModel overcutOld = this.m_Overcut;
				if (overcutOld != value)
				{
					this.m_Overcut = value;
					// Listeners see the new value before the old child is disposed.
					base.RaisePropertyChanged("Overcut");
					if (overcutOld != null)
					{
						overcutOld.Dispose();
					}
				}
				// Keeps this object reachable until the setter has finished.
				GC.KeepAlive(this);
			}
		}

		public ToolpathLatheThreadOvercutViewModel.EditableOvercutUnitViewModel DefineOvercutBy
		{
			get
			{
				return this.m_DefineOvercutBy;
			}
			private set
			{
				if (value != null)
				{
					this.RegisterOvercutUnitDestroyer(new Action<ToolpathLatheThreadOvercutViewModel.EditableOvercutUnitViewModel>(unit => this.DefineOvercutBy = unit));
				}
				ToolpathLatheThreadOvercutViewModel.EditableOvercutUnitViewModel defineOvercutBy = this.m_DefineOvercutBy;
				if (defineOvercutBy != value)
				{
					this.m_DefineOvercutBy = value;
					base.RaisePropertyChanged("DefineOvercutBy");
					if (defineOvercutBy != null)
					{
						defineOvercutBy.Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		public IEnumerable<ToolpathLatheThreadOvercutViewModel.OvercutUnit> OvercutUnits
		{
			get
			{
				return this.m_OvercutUnits;
			}
			private set
			{
				// The comparison is by reference, so assigning a new array with the same members
				// still raises the notification.
				if (this.m_OvercutUnits != value)
				{
					this.m_OvercutUnits = value;
					base.RaisePropertyChanged("OvercutUnits");
				}
			}
		}

		public bool IsMetric
		{
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				return this.m_IsMetric;
			}
			[param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			private set
			{
				if (this.m_IsMetric != value)
				{
					this.m_IsMetric = value;
					base.RaisePropertyChanged("IsMetric");
				}
			}
		}

		[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					// Same pattern as the nested editor: set the flag first, then run the base
					// teardown in finally. The non-disposing branch only calls the base.
					if (!this.m_IsDisposed)
					{
						this.m_IsDisposed = true;
					}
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

		private bool m_IsDisposed;

		private EditableDoubleViewModel m_Overcut;

		private ToolpathLatheThreadOvercutViewModel.EditableOvercutUnitViewModel m_DefineOvercutBy;

		private IEnumerable<ToolpathLatheThreadOvercutViewModel.OvercutUnit> m_OvercutUnits;

		private bool m_IsMetric;
	}
}
