/*
 * Wraps a native lathe output model for binding and exposes its ForceToolChange and
 * IsBatchProcessing values as two editable boolean view models. Each non-null assignment to either
 * property registers a setter with the base class, so base cleanup can later pass null to it,
 * which disposes the current instance and clears the field. Dispose runs local cleanup first and
 * then base disposal.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ManagedUI.Interop;

namespace BriraTro.Interop
{
  public class ToolpathLatheOutputViewModel : OutputViewModelBase
  {
    public unsafe ToolpathLatheOutputViewModel(IToolpathLatheOutput* model) : base(model)
    {
      // The base constructor has already run by this point, so the destroyer list that the setter
      // registers into exists.
      ForceToolChange = new EditableBoolViewModel(model->ForceToolChange);
      IsBatchProcessing = new EditableBoolViewModel(model->IsBatchProcessing);
    }

    private bool m_IsDisposed;
    private EditableBoolViewModel m_ForceToolChange;
    private EditableBoolViewModel m_IsBatchProcessing;

    private void Cleanup()
    {
      if (!m_IsDisposed)
        m_IsDisposed = true;
    }

    public EditableBoolViewModel ForceToolChange
    {
      get
      {
        return m_ForceToolChange;
      }
      private set
      {
        // A null assignment registers nothing, which lets base cleanup call these setters while it
        // walks the destroyer list.
        if (value != null)
          RegisterPropertyDestroyer(newValue => ForceToolChange = newValue);
        EditableBoolViewModel previous = m_ForceToolChange;
        if (!ReferenceEquals(previous, value))
        {
          m_ForceToolChange = value;
          RaisePropertyChanged("ForceToolChange");
          // The old instance is disposed after the change notification, so handlers that read the
          // property see the new value.
          if (previous != null)
            previous.Dispose();
        }
        GC.KeepAlive(this);
      }
    }

    public EditableBoolViewModel IsBatchProcessing
    {
      get
      {
        return m_IsBatchProcessing;
      }
      private set
      {
        if (value != null)
          RegisterPropertyDestroyer(newValue => IsBatchProcessing = newValue);
        EditableBoolViewModel previous = m_IsBatchProcessing;
        if (!ReferenceEquals(previous, value))
        {
          m_IsBatchProcessing = value;
          RaisePropertyChanged("IsBatchProcessing");
          if (previous != null)
            previous.Dispose();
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
          Cleanup();
        }
        finally
        {
          // This sits in a finally block so base disposal runs even if local cleanup throws; the
          // base cleanup calls the registered setters, and they dispose both view models.
          base.Dispose(true);
        }
      }
      else
      {
        base.Dispose(false);
      }
    }
  }
}
