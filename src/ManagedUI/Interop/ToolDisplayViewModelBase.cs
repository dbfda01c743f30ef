/*
 * Root view model over a native tool-display model. It owns a handle to the native record and a
 * handle to a native observer whose callback is RaisePropertyChanged, so native changes surface as
 * PropertyChanged. Derived property and command setters register destroyers here. On disposal each
 * destroyer is called with null, which clears its property and disposes what it held; after that
 * the native handles are reset and released. GetErrors returns null for any property name.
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
    /// <summary>Base view model that wraps a native model and tracks command and property destroyers.</summary>  
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class ToolDisplayViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        /// <summary>Clears all registered commands and properties and resets the native model.</summary>  
        private void ReleaseDestroyers()
        {
            // Command destroyers are combined into one multicast delegate, so this single call
            // passes null to every registered command setter in registration order. The field is
            // then cleared so that a second release does not repeat the call.
            Action<ICommand> commandDestroyer = m_CommandDestroyer;
            if (null != commandDestroyer)
            {
                commandDestroyer(null);
                m_CommandDestroyer = null;
            }
            // Entries are stored as Delegate, so each one is called through DynamicInvoke with a
            // one-element argument array holding null.
            foreach (Delegate propertyDestroyer in m_PropertyDestroyers)
            {
                propertyDestroyer.DynamicInvoke(new object[] { null });
            }
            // The native record is reset only after every setter has run, so old values are
            // disposed while the native model is still in place.
            m_spNativeModel.reset();
            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
            }
        }

        /// <summary>Standard dispose pattern, if you inherited from this class, protecte to allow you to unregister.</summary>  
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool isDisposing)
        {
            // Nested finally blocks run the three steps in order even if an earlier one throws:
            // destroyers first, then the observer handle, then the native model handle. With
            // isDisposing false, nothing is released here.
            if (isDisposing)
            {
                try
                {
                    ReleaseDestroyers();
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

        /// <summary>Destruction entry point.</summary>  
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        #region ObserverModel.INotifyPropertyChanged Implementation

        /// <summary>INotifyPropertyChanged method.</summary>  
        public virtual event PropertyChangedEventHandler PropertyChanged;
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        protected virtual void raise_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e) {
            global::System.ComponentModel.PropertyChangedEventHandler handler;
            // Copying the event to a local before the null check means that a handler removed on
            // another thread between the check and the call cannot cause a null invocation.
            handler = PropertyChanged;

            if (null != handler) {
                handler.Invoke(sender, e);
            }
        }
        /// <summary>INotifyPropertyChanged.PropertyChanged Accessor.</summary>  
        public virtual void RaisePropertyChanged(String propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region ObserverModel.INotifyErrorInfo Implementation

        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        protected virtual void raise_ErrorsChanged(object sender, global::System.ComponentModel.DataErrorsChangedEventArgs e) {
            global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs> handler;
            handler = ErrorsChanged;

            if (null != handler) {
                handler.Invoke(sender, e);
            }
        }
        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public void RaiseErrorsChanged(string propertyName)
        {
            raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));

        }

        #endregion

        #region Native Model

        /// <summary>Access to the native model.</summary>
        public unsafe global::IToolpathLatheToolDisplay* RawNativeModel
        {
            get
            {
                // The pointer is read from the first field of the native record held by
                // m_spNativeModel.
                var retval = m_spNativeModel.GetDisplay();
                GC.KeepAlive(this);
                return (retval);
            }
        }

        #endregion

        #region Destroyers

        /// <summary>Registers a property setter that is called with null on disposal.</summary>
        protected void RegisterPropertyDestroyer(Action<EditableDoubleViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        /// <summary>Registers a command setter that is called with null on disposal.</summary>
        protected void RegisterCommandDestroyer(Action<ICommand> setter)
        {
            // Delegate.Combine with a null first operand returns the setter itself, so the first
            // registration needs no special case.
            m_CommandDestroyer = (Action<ICommand>)Delegate.Combine(m_CommandDestroyer, setter);
            GC.KeepAlive(this);
        }

        #endregion

        #region Members
        protected readonly global::NativeToolDisplayHandle m_spNativeModel;
        private readonly global::NativeToolDisplayObserverHandle m_spModelObserverImpl;
        private bool m_IsDisposed;
        private Action<ICommand> m_CommandDestroyer;
        /// <summary>
        /// One entry is appended per registration call, so a setter registered twice is invoked
        /// twice on disposal.
        /// </summary>
        private readonly List<Delegate> m_PropertyDestroyers;

        public unsafe ToolDisplayViewModelBase(global::IToolpathLatheToolDisplay* model)
        {
            m_spNativeModel = new global::NativeToolDisplayHandle(model);
            m_PropertyDestroyers = new List<Delegate>();
            m_spModelObserverImpl = new global::NativeToolDisplayObserverHandle(model);
            // The observer is created with RaisePropertyChanged as its callback and installed into
            // the observer handle, so this line must follow the handle's creation on the line
            // above.
            m_spModelObserverImpl.reset(NativeRecords.CreateObserver<NativeModelObserver>(RaisePropertyChanged, string.Empty));
        }

        public virtual bool HasErrors { get; }

        public System.Collections.IEnumerable GetErrors(string propertyName) => null;


        #endregion
    }
}
