/*
 * A read-only observable collection of feed-rate unit value view models, tied to native code
 * through a wrapping handle and a collection observer handle. Dispose(true) runs Cleanup, which
 * clears the wrapping record, drops the wrapping delegate, detaches the observer from the native
 * collection, clears the observer record and disposes each item. Disposal then frees the observer
 * handle and the wrapping handle in nested finally blocks.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using BriraTro.Interop;

namespace ManagedUI.Interop
{
  [DefaultMember("Item")]
  public unsafe partial class ObservableProxyCollection : ReadOnlyObservableCollection<ToolpathLatheFeedsAndSpeedsViewModel.FeedRateUnitValueViewModel>, IDisposable
  {
    private bool m_IsDisposed = false;
    public delegate ToolpathLatheFeedsAndSpeedsViewModel.FeedRateUnitValueViewModel ProxyWrapping(global::IObservableModelProxy* proxy);
    private ProxyWrapping m_ProxyWrapping;
    private readonly NativeWrappingHandle m_spWrapping;
    private readonly CollectionObserverHandle m_spCollectionObserver;

    private void Cleanup()
    {
      m_spWrapping.op_Assign(null);
      m_ProxyWrapping = null;
      // The detach has to happen before the observer record is cleared on the next line, because
      // it reads the observed pointer through that record.
      global::NativeFunctions.DetachCollectionObserver(m_spCollectionObserver.op_MemberSelection());
      m_spCollectionObserver.op_Assign(null);
      // Items are disposed but stay in the collection; null entries are skipped.
      foreach (ToolpathLatheFeedsAndSpeedsViewModel.FeedRateUnitValueViewModel item in this)
        if (item != null)
          item.Dispose();
      if (!m_IsDisposed)
      {
        Unused();
        m_IsDisposed = true;
      }
    }

    private void Unused()
    {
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
          try
          {
            // The nested finally makes sure the wrapping handle is disposed even if disposing the
            // observer handle throws.
            m_spCollectionObserver.Dispose();
          }
          finally
          {
            m_spWrapping.Dispose();
          }
        }
      }
      else
      {
        Unused();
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
