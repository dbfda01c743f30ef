/*
 * Builds the view models that bind a lathe threading toolpath's custom rough motion settings to a
 * native model. CutDepthViewModelBase owns a native model handle and an observer handle, offers
 * change and validation events, and clears registered command setters on Dispose.
 * CutDepthMethodEditorBase adds flags that pass straight through to the native model.
 * AssignableCutDepthMethodViewModel maps Value and a string-driven assign command onto the native
 * integer value. ToolpathLatheThreadCustomRoughMotionControlViewModel creates one child editor per
 * native sub-setting, exposes commands that parse enum names into those editors, and disposes each
 * child it replaces. Disposal runs from the most derived class down, with each override calling
 * its base in a finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace ManagedUI.Interop
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class CutDepthViewModelBase : INotifyPropertyChanged
    , INotifyDataErrorInfo
    , IDisposable
  {
    /// <summary>
    /// Owns the native record for the cut depth method. RawNativeModel reads it,
    /// OnDestroyHelperFields resets it, and Dispose frees it last.
    /// </summary>
    protected readonly global::NativeCutDepthModelHandle m_spNativeModel;

    private readonly global::NativeCutDepthObserverHandle m_spModelObserverImpl;

    private bool m_IsDisposed;

    /// <summary>
    /// Multicast chain built by RegisterCommandDestroyer. Each entry reassigns one command
    /// property.
    /// </summary>
    private Action<ICommand> m_CommandDestroyer;

    private readonly List<Delegate> m_PropertyDestroyers;

    public unsafe CutDepthViewModelBase(global::IToolpathLatheThreadCustomRoughMotionControl.IEditableCutDepthMethod* model)
    {
      m_spNativeModel = new global::NativeCutDepthModelHandle(model);
      m_PropertyDestroyers = new List<Delegate>();
      m_spModelObserverImpl = new global::NativeCutDepthObserverHandle(model);
      // Attached after both handles exist. "Value" is the property name handed to the observer
      // factory along with RaisePropertyChanged, and it matches the Value property of the derived
      // editors.
      m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeCutDepthValue>(RaisePropertyChanged, "Value"));
    }

    /// <summary>
    /// No per-property errors are reported; bindings get null for every name.
    /// </summary>
    public System.Collections.IEnumerable GetErrors(string propertyName) => null;

    private void OnDestroyHelperFields()
    {
      // Calls every chained command setter with null. Each one clears its property, raises
      // PropertyChanged and disposes the old command if it is IDisposable. Nulling the field stops
      // a second teardown from repeating this.
      if (m_CommandDestroyer != null)
      {
        m_CommandDestroyer(null);
        m_CommandDestroyer = null;
      }

      // Every stored property setter is called with one null argument. DynamicInvoke is used
      // because the delegates need not share a parameter type.
      List<Delegate>.Enumerator enumerator = m_PropertyDestroyers.GetEnumerator();
      if (enumerator.MoveNext())
      {
        do
        {
          Delegate current = enumerator.Current;
          current.DynamicInvoke(new object[] { null });
        }
        while (enumerator.MoveNext());
      }

      // Resets the record while it is still allocated. Dispose frees it afterwards.
      m_spNativeModel.reset();
      if (!m_IsDisposed)
      {
        m_IsDisposed = true;
      }
    }

    private void InitializeComponent()
    {
    }

    private PropertyChangedEventHandler PropertyChangedDelegate;

    public virtual event PropertyChangedEventHandler PropertyChanged
    {
      // Synchronized locks on the instance, so concurrent add and remove calls cannot overwrite
      // each other's result.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        PropertyChangedDelegate = (PropertyChangedEventHandler)Delegate.Combine(PropertyChangedDelegate, value);
        GC.KeepAlive(this);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        PropertyChangedDelegate = (PropertyChangedEventHandler)Delegate.Remove(PropertyChangedDelegate, value);
        GC.KeepAlive(this);
      }
    }

    [SpecialName]
    protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // The local copy means an unsubscribe racing with this call cannot make the invocation hit
      // null.
      PropertyChangedEventHandler propertyChangedEventHandler = PropertyChangedDelegate;
      propertyChangedEventHandler?.Invoke(sender, e);
    }

    public virtual void RaisePropertyChanged(string propertyName)
    {
      raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    private EventHandler<DataErrorsChangedEventArgs> ErrorsChangedDelegate;

    /// <summary>
    /// Getter-only and never assigned here, so it reads false unless overridden.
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
        ErrorsChangedDelegate = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine(ErrorsChangedDelegate, value);
        GC.KeepAlive(this);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        ErrorsChangedDelegate = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove(ErrorsChangedDelegate, value);
        GC.KeepAlive(this);
      }
    }

    [SpecialName]
    protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
    {
      EventHandler<DataErrorsChangedEventArgs> errorsChangedEventHandler = ErrorsChangedDelegate;
      errorsChangedEventHandler?.Invoke(sender, e);
    }

    public void RaiseErrorsChanged(string propertyName)
    {
      raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
    }

    public unsafe global::IToolpathLatheThreadCustomRoughMotionControl.IEditableCutDepthMethod* RawNativeModel
    {
      get
      {
        // KeepAlive holds this object reachable until the pointer has been read from the handle.
        global::IToolpathLatheThreadCustomRoughMotionControl.IEditableCutDepthMethod* result = m_spNativeModel.GetNativeModel();
        GC.KeepAlive(this);
        return result;
      }
    }

    protected void RegisterCommandDestroyer(Action<ICommand> setter)
    {
      // Combine appends rather than replaces, so every non-null assignment of a command property
      // adds another entry. Running the chain with two entries for one property does no harm: the
      // second null assignment finds the field already null and does nothing.
      m_CommandDestroyer = (Action<ICommand>)Delegate.Combine(m_CommandDestroyer, setter);
      GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // Dispose(false) does nothing at this level.
      if (disposing)
      {
        try
        {
          // The return does not skip the finally blocks. The observer handle and then the model
          // handle are always disposed, each in its own finally, so a throw from one still lets
          // the next run.
          OnDestroyHelperFields();
          return;
        }
        finally
        {
          try
          {
            m_spModelObserverImpl.Dispose();
          }
          finally
          {
            try
            {
              m_spNativeModel.Dispose();
            }
            finally
            {
            }
          }
        }
      }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
      GC.KeepAlive(this);
    }
  }

  /// <summary>
  /// Abstract editor base. It adds the enter-key command, a managed Value, and flags that read and
  /// write the native model on every access without raising PropertyChanged.
  /// </summary>
  public abstract class CutDepthMethodEditorBase : CutDepthViewModelBase, IDisposable
  {
    protected unsafe CutDepthMethodEditorBase(IToolpathLatheThreadCustomRoughMotionControl.IEditableCutDepthMethod* model) : base(model) { }

    private ICommand m_EnterKeyCommand;

    private BriraTro.Interop.ToolpathLatheThreadCustomRoughMotionControlViewModel.CutDepthMethod m_Value;

    private void InitializeIEditableCutDepthMethodComponent()
    {
    }

    private void DestroyIEditableCutDepthMethodComponent()
    {
    }

    [DisplayName("EnterKey")]
    public ICommand EnterKeyCommand
    {
      get
      {
        return m_EnterKeyCommand;
      }
      private set
      {
        if (value != null)
        {
          // Registers a setter that can later clear this property. When OnDestroyHelperFields
          // calls it with null, the value is null, so nothing new is registered.
          RegisterCommandDestroyer(new Action<ICommand>(command => EnterKeyCommand = command));
        }

        // The field and the notification change before the old command is disposed, so listeners
        // reacting to the change never find a disposed command in the property. Assigning the same
        // instance again raises nothing and disposes nothing.
        ICommand enterKeyCommand = m_EnterKeyCommand;
        if (enterKeyCommand != value)
        {
          m_EnterKeyCommand = value;
          RaisePropertyChanged("EnterKeyCommand");
          if (enterKeyCommand is IDisposable disposable)
          {
            disposable.Dispose();
          }
        }
        GC.KeepAlive(this);
      }
    }

    /// <summary>
    /// A plain managed field here. AssignableCutDepthMethodViewModel overrides it to read and write
    /// the native value instead.
    /// </summary>
    public virtual BriraTro.Interop.ToolpathLatheThreadCustomRoughMotionControlViewModel.CutDepthMethod Value
    {
      get
      {
        return m_Value;
      }
      set
      {
        m_Value = value;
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

    /// <summary>
    /// Unlike the neighbouring flags, this one is stored only in managed memory and never reaches
    /// the native model.
    /// </summary>
    public bool HasSyntaxError
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get;
      [param: MarshalAs(UnmanagedType.U1)]
      set;
    }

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
      // Both branches only forward to the base; the empty try blocks add nothing of their own.
      if (disposing)
      {
        try
        {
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

  /// <summary>
  /// Concrete cut depth editor. Its Value is the native integer, and its AssignValue command sets
  /// that value from an enum name.
  /// </summary>
  public class AssignableCutDepthMethodViewModel : CutDepthMethodEditorBase
  {
    public unsafe AssignableCutDepthMethodViewModel(IToolpathLatheThreadCustomRoughMotionControl.IEditableCutDepthMethod* model) : base(model)
    {
      // Assigned in the constructor, so the setter registers its destroyer and raises
      // PropertyChanged before any subscriber can exist.
      AssignValueCommand = new ManagedUI.Shared.DelegateCommand(value => OnAssignValueCommand((string)value));
    }

    private ICommand m_AssignValueCommand;

    private void InitializeIEditableCutDepthMethodComponent()
    {
    }

    [DisplayName("AssignValue")]
    public ICommand AssignValueCommand
    {
      get
      {
        return m_AssignValueCommand;
      }
      private set
      {
        if (value != null)
        {
          RegisterCommandDestroyer(new Action<ICommand>(command => AssignValueCommand = command));
        }

        ICommand assignValueCommand = m_AssignValueCommand;
        if (assignValueCommand != value)
        {
          m_AssignValueCommand = value;
          RaisePropertyChanged("AssignValueCommand");
          if (assignValueCommand is IDisposable disposable)
          {
            disposable.Dispose();
          }
        }
        GC.KeepAlive(this);
      }
    }

    public override unsafe BriraTro.Interop.ToolpathLatheThreadCustomRoughMotionControlViewModel.CutDepthMethod Value
    {
      // Plain casts both ways: a native 1 reads as Depth, and setting Number writes 0.
      get => (BriraTro.Interop.ToolpathLatheThreadCustomRoughMotionControlViewModel.CutDepthMethod)RawNativeModel->Value;
      set => RawNativeModel->Value = (int)value;
    }

    private void OnAssignValueCommand(string value)
    {
      // The command object must be a string naming a member or holding its number. "Depth" and "1"
      // both write 1 to the native Value. Matching is case-sensitive: an unknown name throws
      // ArgumentException, null throws ArgumentNullException, and a non-string object fails the
      // cast with InvalidCastException.
      Value = (BriraTro.Interop.ToolpathLatheThreadCustomRoughMotionControlViewModel.CutDepthMethod)Enum.Parse(typeof(BriraTro.Interop.ToolpathLatheThreadCustomRoughMotionControlViewModel.CutDepthMethod), value);
      GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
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

namespace BriraTro.Interop
{
  /// <summary>
  /// Top-level view model for custom rough motion. Each child editor wraps one native sub-object
  /// reached through the model pointer.
  /// </summary>
  public class ToolpathLatheThreadCustomRoughMotionControlViewModel : 
    ToolpathLatheCuttingPassViewModel
  {
    public unsafe ToolpathLatheThreadCustomRoughMotionControlViewModel(IToolpathLatheThreadCustomRoughMotionControl* model) : base(model)
    {
      // Each child gets its own native sub-object pointer. Assigning through the private setters
      // registers a reassigning lambda for each child and raises PropertyChanged for it.
      CalculateStepBy = new EditableStepMethodViewModel(model->CalculateStepBy);
      NumberOfSteps = new ManagedUI.Interop.EditableIntViewModel(model->NumberOfSteps);
      PercentOfToolWidth = new ManagedUI.Interop.EditableDoubleViewModel(model->PercentOfToolWidth);
      CalculateCutDepthBy = new EditableCutDepthMethodViewModel(model->CalculateCutDepthBy);
      MaxFirstPassStepdown = new ManagedUI.Interop.EditableDoubleViewModel(model->MaxFirstPassStepdown);
      // Every defined CutDirection value, in ascending numeric order.
      m_CutDirections = (CutDirection[])Enum.GetValues(typeof(CutDirection));
      // The lambdas read CalculateStepBy and CalculateCutDepthBy when the command runs, so they
      // act on whichever child is current. For example, "PercentOfTool" sets the step editor's
      // Value to StepMethod 2, and "Depth" on the second command writes 1 to the native cut depth
      // value through AssignableCutDepthMethodViewModel.Value.
      EnumCalculateStepByCommand = new ManagedUI.Shared.DelegateCommand(value => CalculateStepBy.Value = (StepMethod)Enum.Parse(typeof(StepMethod), (string)value));
      EnumCalculateCutDepthByCommand = new ManagedUI.Shared.DelegateCommand(value => CalculateCutDepthBy.Value = (CutDepthMethod)Enum.Parse(typeof(CutDepthMethod), (string)value));
    }

    /// <summary>
    /// Set when Dispose(true) reaches this level.
    /// </summary>
    private bool m_IsDisposed;

    private ICommand m_EnumCalculateStepByCommand;

    private ICommand m_EnumCalculateCutDepthByCommand;

    private EditableStepMethodViewModel m_CalculateStepBy;

    private ManagedUI.Interop.EditableIntViewModel m_NumberOfSteps;

    private ManagedUI.Interop.EditableDoubleViewModel m_PercentOfToolWidth;

    private EditableCutDepthMethodViewModel m_CalculateCutDepthBy;

    private ManagedUI.Interop.EditableDoubleViewModel m_MaxFirstPassStepdown;

    private void DestroyHelperFields()
    {
      if (!m_IsDisposed)
      {
        m_IsDisposed = true;
      }
    }

    private void InitializeComponent()
    {
    }

    [DisplayName("EnumCalculateStepBy")]
    public ICommand EnumCalculateStepByCommand
    {
      get
      {
        return m_EnumCalculateStepByCommand;
      }
      private set
      {
        if (value != null)
        {
          // Passes RegisterCommandDestroyer a lambda that reassigns this command. Calling it with
          // null clears the property and disposes the old command if it is IDisposable.
          RegisterCommandDestroyer(new Action<ICommand>(command => EnumCalculateStepByCommand = command));
        }

        // The same instance assigned again raises nothing. Otherwise the notification goes out
        // before the replaced command is disposed.
        ICommand enumCalculateStepByCommand = m_EnumCalculateStepByCommand;
        if (enumCalculateStepByCommand != value)
        {
          m_EnumCalculateStepByCommand = value;
          RaisePropertyChanged("EnumCalculateStepByCommand");
          if (enumCalculateStepByCommand is IDisposable disposable)
          {
            disposable.Dispose();
          }
        }
        GC.KeepAlive(this);
      }
    }

    [DisplayName("EnumCalculateCutDepthBy")]
    public ICommand EnumCalculateCutDepthByCommand
    {
      get
      {
        return m_EnumCalculateCutDepthByCommand;
      }
      private set
      {
        if (value != null)
        {
          RegisterCommandDestroyer(new Action<ICommand>(command => EnumCalculateCutDepthByCommand = command));
        }

        ICommand enumCalculateCutDepthByCommand = m_EnumCalculateCutDepthByCommand;
        if (enumCalculateCutDepthByCommand != value)
        {
          m_EnumCalculateCutDepthByCommand = value;
          RaisePropertyChanged("EnumCalculateCutDepthByCommand");
          if (enumCalculateCutDepthByCommand is IDisposable disposable)
          {
            disposable.Dispose();
          }
        }
        GC.KeepAlive(this);
      }
    }

    public EditableStepMethodViewModel CalculateStepBy
    {
      get
      {
        return m_CalculateStepBy;
      }
      private set
      {
        if (value != null)
        {
          // Registered through RegisterStepMethodSetter with a lambda that reassigns this
          // property. Invoking it with null clears the editor and disposes the old one.
          RegisterStepMethodSetter(new Action<EditableStepMethodViewModel>(method => CalculateStepBy = method));
        }

        EditableStepMethodViewModel calculateStepBy = m_CalculateStepBy;
        if (calculateStepBy != value)
        {
          m_CalculateStepBy = value;
          RaisePropertyChanged("CalculateStepBy");
          // The same order as the other child setters: field, then notification, then disposal of
          // the replaced child.
          calculateStepBy?.Dispose();
        }
        GC.KeepAlive(this);
      }
    }

    public ManagedUI.Interop.EditableIntViewModel NumberOfSteps
    {
      get
      {
        return m_NumberOfSteps;
      }
      private set
      {
        if (value != null)
        {
          // The lambda is bound to NumberOfSteps only, so reassigning through it leaves the other
          // children untouched.
          RegisterIntSetter(new Action<ManagedUI.Interop.EditableIntViewModel>(steps => NumberOfSteps = steps));
        }

        ManagedUI.Interop.EditableIntViewModel numberOfSteps = m_NumberOfSteps;
        if (numberOfSteps != value)
        {
          m_NumberOfSteps = value;
          RaisePropertyChanged("NumberOfSteps");
          numberOfSteps?.Dispose();
        }
        GC.KeepAlive(this);
      }
    }

    public ManagedUI.Interop.EditableDoubleViewModel PercentOfToolWidth
    {
      get
      {
        return m_PercentOfToolWidth;
      }
      private set
      {
        if (value != null)
        {
          // PercentOfToolWidth and MaxFirstPassStepdown both register through
          // RegisterDoubleSetter, each with a lambda bound to its own property.
          RegisterDoubleSetter(new Action<ManagedUI.Interop.EditableDoubleViewModel>(percent => PercentOfToolWidth = percent));
        }

        ManagedUI.Interop.EditableDoubleViewModel percentOfToolWidth = m_PercentOfToolWidth;
        if (percentOfToolWidth != value)
        {
          m_PercentOfToolWidth = value;
          RaisePropertyChanged("PercentOfToolWidth");
          percentOfToolWidth?.Dispose();
        }
        GC.KeepAlive(this);
      }
    }

    public EditableCutDepthMethodViewModel CalculateCutDepthBy
    {
      get
      {
        return m_CalculateCutDepthBy;
      }
      private set
      {
        if (value != null)
        {
          RegisterCutDepthSetter(new Action<EditableCutDepthMethodViewModel>(method => CalculateCutDepthBy = method));
        }

        EditableCutDepthMethodViewModel calculateCutDepthBy = m_CalculateCutDepthBy;
        if (calculateCutDepthBy != value)
        {
          m_CalculateCutDepthBy = value;
          RaisePropertyChanged("CalculateCutDepthBy");
          // Disposing the replaced cut depth editor runs its chain down to CutDepthViewModelBase,
          // which clears its commands and frees its native handles.
          calculateCutDepthBy?.Dispose();
        }
        GC.KeepAlive(this);
      }
    }

    public ManagedUI.Interop.EditableDoubleViewModel MaxFirstPassStepdown
    {
      get
      {
        return m_MaxFirstPassStepdown;
      }
      private set
      {
        if (value != null)
        {
          RegisterDoubleSetter(new Action<ManagedUI.Interop.EditableDoubleViewModel>(stepdown => MaxFirstPassStepdown = stepdown));
        }

        ManagedUI.Interop.EditableDoubleViewModel maxFirstPassStepdown = m_MaxFirstPassStepdown;
        if (maxFirstPassStepdown != value)
        {
          m_MaxFirstPassStepdown = value;
          RaisePropertyChanged("MaxFirstPassStepdown");
          maxFirstPassStepdown?.Dispose();
        }
        GC.KeepAlive(this);
      }
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
          // Sets the flag; despite the return, the finally then passes Dispose(true) to the base.
          // Dispose(false) skips the flag and forwards directly.
          if (!m_IsDisposed)
          {
            m_IsDisposed = true;
          }
          return;
        }
        finally
        {
          base.Dispose(true);
        }
      }
      try
      {
      }
      finally
      {
        base.Dispose(false);
      }
    }

    /// <summary>
    /// Step method editor that adds nothing to its base except its own disposed flag.
    /// </summary>
    public class EditableStepMethodViewModel
      : ManagedUI.Interop.StepMethodEditorViewModel
    {
      public unsafe EditableStepMethodViewModel(IToolpathLatheThreadCustomRoughMotionControl.IEditableStepMethod* model) : base(model) { }

      private bool m_IsDisposed;

      private void DestroyHelperFields()
      {
        if (!m_IsDisposed)
        {
          m_IsDisposed = true;
        }
      }

      private void InitializeComponent()
      {
      }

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
            return;
          }
          finally
          {
            base.Dispose(true);
          }
        }
        try
        {
        }
        finally
        {
          base.Dispose(false);
        }
      }
    }

    /// <summary>
    /// Cut depth editor used for CalculateCutDepthBy. Its Value reads and writes the native model
    /// through AssignableCutDepthMethodViewModel.
    /// </summary>
    public class EditableCutDepthMethodViewModel
      : ManagedUI.Interop.AssignableCutDepthMethodViewModel
    {
      public unsafe EditableCutDepthMethodViewModel(IToolpathLatheThreadCustomRoughMotionControl.IEditableCutDepthMethod* model) : base(model) { }

      private bool m_IsDisposed;

      private void DestroyHelperFields()
      {
        if (!m_IsDisposed)
        {
          m_IsDisposed = true;
        }
      }

      private void InitializeComponent()
      {
      }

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
            return;
          }
          finally
          {
            base.Dispose(true);
          }
        }
        try
        {
        }
        finally
        {
          base.Dispose(false);
        }
      }
    }

    /// <summary>
    /// These numbers are what the native model stores, because Value casts straight to and from
    /// int.
    /// </summary>
    public enum CutDepthMethod
    {
      Number = 0,
      Depth = 1,
    }

    /// <summary>
    /// The names are what EnumCalculateStepByCommand expects as its string: "Amount" selects 1.
    /// </summary>
    public enum StepMethod
    {
      Number = 0,
      Amount = 1,
      PercentOfTool = 2,
    }
  }
}
