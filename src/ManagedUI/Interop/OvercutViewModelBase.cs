/*
 * Wraps a native lathe thread overcut model pointer so the UI can bind to it and subscribe to
 * change and validation events. The constructor wraps the pointer in a model handle, then in an
 * observer handle whose reset installs an observer built from RaisePropertyChanged and an empty
 * property name. Derived code registers setter delegates through the Register methods.
 * Dispose(true) calls each of them with null, resets the native model record, then disposes the
 * observer handle and finally the model handle. Validation reports nothing: HasErrors stays false
 * and GetErrors returns null.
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
    public partial class OvercutViewModelBase
    : INotifyPropertyChanged
    , INotifyDataErrorInfo
    , IDisposable
  {
    /// <summary>
    /// Owns the native record for the model. RawNativeModel reads through it, OnDestroyHelperFields
    /// resets it, and Dispose frees it last.
    /// </summary>
    protected readonly global::NativeOvercutModelHandle m_spNativeModel;

    private readonly global::NativeOvercutObserverHandle m_spModelObserverImpl;

    private bool m_IsDisposed;

    private Action<ICommand> m_CommandDestroyer;

    /// <summary>
    /// Holds setters of differing parameter types as plain Delegate, so teardown can invoke them
    /// all the same way through DynamicInvoke.
    /// </summary>
    private readonly List<Delegate> m_PropertyDestroyers;

    public unsafe OvercutViewModelBase(global::IToolpathLatheThreadOvercut* model)
    {
        m_spNativeModel = new global::NativeOvercutModelHandle(model);
        m_PropertyDestroyers = new List<Delegate>();
        m_spModelObserverImpl = new global::NativeOvercutObserverHandle(model);
        // An empty name in PropertyChangedEventArgs is the usual binding signal that every
        // property may have changed.
        m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeOvercutValue>(RaisePropertyChanged, string.Empty));
    }

    /// <summary>
    /// Getter-only auto-property with no initializer, so it reads false unless a derived class
    /// overrides it.
    /// </summary>
    public virtual bool HasErrors { get; }

    public System.Collections.IEnumerable GetErrors(string propertyName) => null;

    private void OnDestroyHelperFields()
    {
      // Calling the chained command setters with null clears each command property. The field is
      // then nulled so a second teardown does not run them again.
      if (m_CommandDestroyer != null)
      {
        m_CommandDestroyer(null);
        m_CommandDestroyer = null;
      }

      // Each stored setter is called with one null argument, which clears the property it was
      // built for. An empty list skips the loop.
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

      // Resets the record while the handle still holds it. Dispose frees it afterwards.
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
      // Synchronized locks on the instance, so concurrent subscribes and unsubscribes cannot lose
      // a handler between reading and writing the field.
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
      // The local copy means an unsubscribe on another thread, between the null check and the
      // call, cannot cause a null invocation.
      PropertyChangedEventHandler propertyChangedEventHandler = PropertyChangedDelegate;
      propertyChangedEventHandler?.Invoke(sender, e);
    }

    public virtual void RaisePropertyChanged(string propertyName)
    {
      raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    private EventHandler<DataErrorsChangedEventArgs> ErrorsChangedDelegate;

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

    public unsafe global::IToolpathLatheThreadOvercut* RawNativeModel
    {
      get
      {
        // KeepAlive keeps this view model reachable until the pointer has been read from the
        // handle.
        global::IToolpathLatheThreadOvercut* result = m_spNativeModel.GetNativeModel();
        GC.KeepAlive(this);
        return result;
      }
    }

    protected void RegisterPropertyDestroyer(Action<EditableDoubleViewModel> setter)
    {
      // Stored as a plain Delegate; OnDestroyHelperFields later calls it with null.
      m_PropertyDestroyers.Add(setter);
      GC.KeepAlive(this);
    }

    protected void RegisterOvercutUnitDestroyer(Action<BriraTro.Interop.ToolpathLatheThreadOvercutViewModel.EditableOvercutUnitViewModel> setter)
    {
      m_PropertyDestroyers.Add(setter);
      GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // Only explicit disposal releases anything. Dispose(false) leaves both handles alone.
      if (disposing)
      {
        try
        {
          // The return still runs the finally blocks. Each is nested, so the observer handle and
          // then the model handle are disposed even if an earlier step throws.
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
      // No finalization is needed once the handles have been released.
      GC.SuppressFinalize(this);
      GC.KeepAlive(this);
    }

    public void RaiseErrorsChanged(string propertyName)
    {
      raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
    }
  }
}
