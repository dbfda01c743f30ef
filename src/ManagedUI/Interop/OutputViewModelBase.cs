/*
 * A base view model over a native lathe output model. It holds an owning handle to the model and
 * an observer handle whose native proxy routes notifications to RaisePropertyChanged. It
 * implements change notification and data-error notification through locked event accessors.
 * Derived classes register property setters, and Cleanup calls each of them with null before it
 * resets the model. Disposal runs Cleanup, then frees the observer handle, then the model handle.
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
  public partial class OutputViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
  {
    private PropertyChangedEventHandler m_PropertyChanged;
    private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;
    protected readonly NativeOutputHandle m_spNativeModel;
    private readonly NativeOutputObserverHandle m_spModelObserverImpl;
    private bool m_IsDisposed;
    private Action<ICommand> m_CommandDestroyer;
    private readonly List<Delegate> m_PropertyDestroyers;

    public unsafe OutputViewModelBase(global::IToolpathLatheOutput* model)
    {
      m_spNativeModel = new NativeOutputHandle(model);
      m_PropertyDestroyers = new List<Delegate>();
      m_spModelObserverImpl = new NativeOutputObserverHandle(model);
      // The observer proxy is built with RaisePropertyChanged as its callback and installed
      // through the handle's reset, so native notifications arrive as property-change events on
      // this object.
      m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeObserverProxy>(RaisePropertyChanged, string.Empty));
    }

    /// <summary>
    /// This has no setter and no assignment here, so it stays false; GetErrors below returns null
    /// for any property name.
    /// </summary>
    public virtual bool HasErrors { get; }

    public System.Collections.IEnumerable GetErrors(string propertyName) => null;

    private void Cleanup()
    {
      // The delegate is copied, called with null and then cleared, so a second Cleanup does not
      // call it again.
      Action<ICommand> commandDestroyer = m_CommandDestroyer;
      if (commandDestroyer != null)
      {
        commandDestroyer(null);
        m_CommandDestroyer = null;
      }
      foreach (Delegate destroyer in m_PropertyDestroyers)
        destroyer.DynamicInvoke(new object[] { null });
      // The model is reset only after the destroyers have run, so view models are disposed while
      // the model is still held.
      m_spNativeModel.reset();
      if (!m_IsDisposed)
        m_IsDisposed = true;
    }

    public virtual event PropertyChangedEventHandler PropertyChanged
    {
      // The Synchronized attribute locks on this instance, so concurrent add and remove calls
      // cannot lose a handler.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Combine(m_PropertyChanged, value);
        GC.KeepAlive(this);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Remove(m_PropertyChanged, value);
        GC.KeepAlive(this);
      }
    }

    [SpecialName]
    protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Reading the field into a local means a concurrent remove cannot null it between the check
      // and the call.
      PropertyChangedEventHandler handler = m_PropertyChanged;
      if (handler != null)
        handler(sender, e);
    }

    public virtual void RaisePropertyChanged(string propertyName)
    {
      raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        m_ErrorsChanged = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine(m_ErrorsChanged, value);
        GC.KeepAlive(this);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        m_ErrorsChanged = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove(m_ErrorsChanged, value);
        GC.KeepAlive(this);
      }
    }

    [SpecialName]
    protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
    {
      EventHandler<DataErrorsChangedEventArgs> handler = m_ErrorsChanged;
      if (handler != null)
        handler(sender, e);
    }

    public void RaiseErrorsChanged(string propertyName)
    {
      raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
    }

    public unsafe global::IToolpathLatheOutput* RawNativeModel
    {
      get
      {
        global::IToolpathLatheOutput* model = m_spNativeModel.GetPointer();
        GC.KeepAlive(this);
        return model;
      }
    }

    protected void RegisterPropertyDestroyer(Action<EditableBoolViewModel> setter)
    {
      // Setters are stored as Delegate, so Cleanup calls them through DynamicInvoke.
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
          Cleanup();
        }
        finally
        {
          // The nested finally makes sure the model handle is disposed even if disposing the
          // observer handle throws.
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
  }
}
