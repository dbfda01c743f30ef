/*
 * Base classes behind the interop view models. Each one holds a handle to a native model record
 * and a handle to a native observer, implements INotifyPropertyChanged and INotifyDataErrorInfo,
 * and keeps callbacks that reset derived properties to null. The constructor wires the observer to
 * RaisePropertyChanged. Dispose(true) runs the command callbacks and then every property callback
 * with null, which makes each derived setter release its child; it then resets the native model
 * and frees the observer record before the model record. EditableViewModelBase and
 * AssignableEnumViewModel add the per-value state: flags read straight from the native pass-method
 * model and a string command that sets the enum value.
 */
namespace ManagedUI.Interop
{
  using System;
  using System.Collections.Generic;
  using System.Windows;
  using System.Windows.Input;
  using System.ComponentModel;
  using System.Runtime.CompilerServices;
  using System.Runtime.ExceptionServices;
  using System.Runtime.InteropServices;
  using BriraTro.Interop;

  [TypeConverter(typeof(ExpandableObjectConverter))]
  public partial class PassMethodModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
  {
    /// <summary>
    /// The order matters: commands and child view models are cleared while the native model is
    /// still set, and the model is reset only after every callback has run.
    /// </summary>
    private void ReleaseResources()
    {
      // m_CommandDestroyer is a multicast delegate, so one call with null runs every registered
      // command setter in registration order. Clearing it afterwards keeps a second release from
      // running them again.
      Action<ICommand> action = m_CommandDestroyer;
      if (action != null)
      {
        action(null);
        m_CommandDestroyer = null;
      }
      // Each property callback takes one argument. DynamicInvoke with a one-element array passes
      // null for it, which reaches the typed setter as a null child. A setter that throws comes
      // out wrapped in TargetInvocationException and stops the loop, but Dispose's finally blocks
      // still free both handles.
      List<Delegate>.Enumerator enumerator = m_PropertyDestroyers.GetEnumerator();
      if (enumerator.MoveNext())
      {
        do
        {
          Delegate current = enumerator.Current;
          object[] parameters = new object[1];
          current.DynamicInvoke(parameters);
        }
        while (enumerator.MoveNext());
      }
      m_spNativeModel.reset();
      if (!m_IsDisposed)
      {
        m_IsDisposed = true;
      }
    }

    private PropertyChangedEventHandler m_PropertyChanged;

    /// <summary>
    /// Synchronized accessors lock on this instance, so two threads subscribing at once cannot lose
    /// a handler while Delegate.Combine rebuilds the invocation list.
    /// </summary>
    public virtual event PropertyChangedEventHandler PropertyChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {
        m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Combine(m_PropertyChanged, value);
        GC.KeepAlive(this);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {
        m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Remove(m_PropertyChanged, value);
        GC.KeepAlive(this);
      }
    }

    protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Copies the delegate first, so a handler removed on another thread between the null check
      // and the call cannot cause a NullReferenceException.
      PropertyChangedEventHandler handler = m_PropertyChanged;
      if (handler != null)
      {
        handler(sender, e);
      }
    }

    /// <summary>
    /// The native observer is built around this method, and derived setters call it with their own
    /// property names.
    /// </summary>
    public virtual void RaisePropertyChanged(string propertyName)
    {
      raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    public virtual bool HasErrors
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get;
    }

    private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;

    public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {
        m_ErrorsChanged = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine(m_ErrorsChanged, value);
        GC.KeepAlive(this);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {
        m_ErrorsChanged = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove(m_ErrorsChanged, value);
        GC.KeepAlive(this);
      }
    }

    protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
    {
      EventHandler<DataErrorsChangedEventArgs> handler = m_ErrorsChanged;
      if (handler != null)
      {
        handler(sender, e);
      }
    }

    public void RaiseErrorsChanged(string propertyName)
    {
      raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
    }

    public unsafe IToolpathLatheThreadCustomConditions.IEditablePassMethod* RawNativeModel
    {
      get
      {
        // The pointer is read from the handle on each access; KeepAlive stops a finalizer from
        // freeing the handle before the read completes.
        IToolpathLatheThreadCustomConditions.IEditablePassMethod* nativeModel = m_spNativeModel.@get();
        GC.KeepAlive(this);
        return nativeModel;
      }
    }

    /// <summary>
    /// Appends to the multicast delegate, so registering the same setter twice makes it run twice
    /// at release.
    /// </summary>
    protected void RegisterCommandDestroyer(Action<ICommand> setter)
    {
      m_CommandDestroyer = (Action<ICommand>)Delegate.Combine(m_CommandDestroyer, setter);
      GC.KeepAlive(this);
    }

    protected readonly NativePassMethodHandle m_spNativeModel;

    private readonly NativePassObserverHandle m_spModelObserverImpl;

    private bool m_IsDisposed;

    /// <summary>
    /// Command setters, combined into one delegate and invoked with null at release.
    /// </summary>
    private Action<ICommand> m_CommandDestroyer;

    /// <summary>
    /// One-argument property setters, walked in insertion order at release.
    /// </summary>
    private readonly List<Delegate> m_PropertyDestroyers;

    /// <summary>
    /// The observer handle is built from the same model pointer and then given an observer made
    /// from RaisePropertyChanged and the name "Value". That is the property AssignableEnumViewModel
    /// maps onto the native value.
    /// </summary>
    public unsafe PassMethodModelBase(IToolpathLatheThreadCustomConditions.IEditablePassMethod* model)
    {
      m_spNativeModel = new NativePassMethodHandle(model);
      m_PropertyDestroyers = new List<Delegate>();
      m_spModelObserverImpl = new NativePassObserverHandle(model);
      m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeModelObserver>(RaisePropertyChanged, "Value"));
    }

    /// <summary>
    /// Reports no errors for any property by returning null.
    /// </summary>
    public System.Collections.IEnumerable GetErrors(string propertyName) => null;

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
          ReleaseResources();
        }
        finally
        {
          try
          {
            m_spModelObserverImpl.Dispose();
          }
          finally
          {
            m_spNativeModel.Dispose();
          }
        }
      }
    }

    /// <summary>
    /// Runs the full teardown and tells the GC that no finalizer pass is needed for this object.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
      GC.KeepAlive(this);
    }
  }

  /// <summary>
  /// Adds the editable-value surface shared by the enum editors: flags forwarded to the native
  /// model, and a Value that at this level is only a managed field.
  /// </summary>
  public abstract class EditableViewModelBase : PassMethodModelBase, IDisposable
  {
    protected unsafe EditableViewModelBase(IToolpathLatheThreadCustomConditions.IEditablePassMethod* model) : base(model) { }

    private ICommand m_EnterKeyCommand;

    private ToolpathLatheThreadCustomConditionsViewModel.PassMethod m_Value;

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
        base.Dispose(false);
      }
    }

    [DisplayName("EnterKey")]
    public ICommand EnterKeyCommand
    {
      get { return m_EnterKeyCommand; }
      private set {
        // A null value clears the command without registering, which is how the command callbacks
        // in ReleaseResources empty it.
        if (value != null)
        {
          RegisterCommandDestroyer(command => EnterKeyCommand = command);
        }
        if (m_EnterKeyCommand != value)
        {
          ICommand enterKeyCommand = m_EnterKeyCommand;
          m_EnterKeyCommand = value;
          RaisePropertyChanged("EnterKeyCommand");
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
    /// Managed-only storage with no change notification; AssignableEnumViewModel overrides it to
    /// read and write the native model instead.
    /// </summary>
    public virtual ToolpathLatheThreadCustomConditionsViewModel.PassMethod Value
    {
      get { return m_Value; }
      set { m_Value = value; }
    }

    /// <summary>
    /// These flags are not stored here. Each get and set goes through RawNativeModel to the native
    /// pass-method object, so they show native state at the moment of the call.
    /// </summary>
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
    /// Unlike the flags around it, this one is kept only in managed memory and is not reported
    /// through PropertyChanged.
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
  }

  /// <summary>
  /// Enum editor whose Value lives in the native model as an int and can be set from a string
  /// command parameter.
  /// </summary>
  public class AssignableEnumViewModel : EditableViewModelBase
  {
    public unsafe AssignableEnumViewModel(IToolpathLatheThreadCustomConditions.IEditablePassMethod* model) : base(model)
    {
      // Assigning through the private setter registers the command with RegisterCommandDestroyer,
      // so ReleaseResources later clears and disposes it.
      AssignValueCommand = new ManagedUI.Shared.DelegateCommand(value => OnAssignValueCommand((string)value));
    }

    private ICommand m_AssignValueCommand;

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
        base.Dispose(false);
      }
    }

    [DisplayName("AssignValue")]
    public ICommand AssignValueCommand
    {
      get { return m_AssignValueCommand; }
      private set {
        if (value != null)
        {
          RegisterCommandDestroyer(command => AssignValueCommand = command);
        }
        if (m_AssignValueCommand != value)
        {
          ICommand assignValueCommand = m_AssignValueCommand;
          m_AssignValueCommand = value;
          RaisePropertyChanged("AssignValueCommand");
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
    /// Stored natively as an int: setting Both writes 2. Change notification comes from the native
    /// observer, not from this setter.
    /// </summary>
    public override unsafe ToolpathLatheThreadCustomConditionsViewModel.PassMethod Value
    {
      get => (ToolpathLatheThreadCustomConditionsViewModel.PassMethod)RawNativeModel->Value;

      set => RawNativeModel->Value = (int)value;
    }

    /// <summary>
    /// Parses by name or by numeric text and assigns through the override, so "Rough" writes 0 to
    /// the native model; an unknown name throws ArgumentException.
    /// </summary>
    private void OnAssignValueCommand(string value)
    {
      this.Value = (ToolpathLatheThreadCustomConditionsViewModel.PassMethod)Enum.Parse(typeof(ToolpathLatheThreadCustomConditionsViewModel.PassMethod), value);
      GC.KeepAlive(this);
    }
  }

  [TypeConverter(typeof(ExpandableObjectConverter))]
  public partial class NativeStockViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
  {
    private PropertyChangedEventHandler m_PropertyChanged;

    private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;

    protected readonly NativeStockToLeaveHandle m_spNativeModel;

    private readonly NativeStockToLeaveObserverHandle m_spModelObserverImpl;

    private bool m_IsDisposed;

    private Action<ICommand> m_CommandDestroyer;

    private readonly List<Delegate> m_PropertyDestroyers;

    /// <summary>
    /// Wiring is the same as in PassMethodModelBase, but the observer gets an empty property name.
    /// In PropertyChangedEventArgs an empty name tells WPF bindings that all properties may have
    /// changed.
    /// </summary>
    public unsafe NativeStockViewModelBase(IToolpathLatheStockToLeave* model)
    {
      m_spNativeModel = new NativeStockToLeaveHandle(model);
      m_PropertyDestroyers = new List<Delegate>();
      m_spModelObserverImpl = new NativeStockToLeaveObserverHandle(model);
      m_spModelObserverImpl.reset(NativeRecords.CreateObserver<StockToLeaveObserver>(RaisePropertyChanged, string.Empty));
    }

    public virtual bool HasErrors { get; }

    public System.Collections.IEnumerable GetErrors(string propertyName) => null;

    /// <summary>
    /// Runs in the same order as the pass-method base. For the stock view model the list holds the
    /// X, Z and IsLocked setters, so each child is disposed through its own setter before the
    /// native model is reset.
    /// </summary>
    private void ReleaseResources()
    {
      Action<ICommand> action = m_CommandDestroyer;
      if (action != null)
      {
        action(null);
        m_CommandDestroyer = null;
      }
      List<Delegate>.Enumerator enumerator = m_PropertyDestroyers.GetEnumerator();
      if (enumerator.MoveNext())
      {
        do
        {
          Delegate current = enumerator.Current;
          object[] parameters = new object[1];
          current.DynamicInvoke(parameters);
        }
        while (enumerator.MoveNext());
      }
      m_spNativeModel.reset();
      if (!m_IsDisposed)
      {
        m_IsDisposed = true;
      }
    }

    /// <summary>
    /// Locked accessors, as in PassMethodModelBase, so concurrent subscriptions are not lost.
    /// </summary>
    public virtual event PropertyChangedEventHandler PropertyChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {
        m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Combine(m_PropertyChanged, value);
        GC.KeepAlive(this);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {
        m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Remove(m_PropertyChanged, value);
        GC.KeepAlive(this);
      }
    }

    /// <summary>
    /// The handler is copied to a local before the null check so a concurrent removal cannot null
    /// it mid-call.
    /// </summary>
    protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      PropertyChangedEventHandler handler = m_PropertyChanged;
      if (handler != null)
      {
        handler(sender, e);
      }
    }

    public virtual void RaisePropertyChanged(string propertyName)
    {
      raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {
        m_ErrorsChanged = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine(m_ErrorsChanged, value);
        GC.KeepAlive(this);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {
        m_ErrorsChanged = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove(m_ErrorsChanged, value);
        GC.KeepAlive(this);
      }
    }

    protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
    {
      EventHandler<DataErrorsChangedEventArgs> handler = m_ErrorsChanged;
      if (handler != null)
      {
        handler(sender, e);
      }
    }

    /// <summary>
    /// Reads the model pointer stored in the native record through GetNativeStock, holding this
    /// object alive until the read is done.
    /// </summary>
    public unsafe IToolpathLatheStockToLeave* RawNativeModel
    {
      get
      {
        IToolpathLatheStockToLeave* nativeModel = m_spNativeModel.GetNativeStock();
        GC.KeepAlive(this);
        return nativeModel;
      }
    }

    /// <summary>
    /// Adds to a plain list, so duplicates are kept. The typed overloads only restrict what derived
    /// setters can register; at release all of them are called alike through DynamicInvoke.
    /// </summary>
    protected void RegisterDoubleDestroyer(Action<EditableDoubleViewModel> setter)
    {
      m_PropertyDestroyers.Add(setter);
      GC.KeepAlive(this);
    }

    protected void RegisterBoolDestroyer(Action<EditableBoolViewModel> setter)
    {
      m_PropertyDestroyers.Add(setter);
      GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
          ReleaseResources();
        }
        finally
        {
          try
          {
            m_spModelObserverImpl.Dispose();
          }
          finally
          {
            m_spNativeModel.Dispose();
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

    /// <summary>
    /// Builds DataErrorsChangedEventArgs for the name and raises ErrorsChanged through the copied
    /// handler.
    /// </summary>
    public void RaiseErrorsChanged(string propertyName)
    {
      raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
    }
  }
}
