/*
 * Base for the square view model. It holds a SquareNativeHandle and a SquareObserverHandle for one
 * native square shape and implements INotifyPropertyChanged and INotifyDataErrorInfo. Construction
 * wraps the model pointer in both handles and attaches an observer created with
 * RaisePropertyChanged as its callback. Derived setters register themselves through
 * RegisterPropertyDestroyer. Dispose(true) runs them with null, resets the native model, and then
 * releases the observer handle followed by the native handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

namespace ManagedUI
{
    namespace Interop
    {
        /// <summary>
        /// Provides the ability to communicate with the custom shape parametric square model
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public unsafe partial class SquareViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
        {
            protected readonly SquareNativeHandle m_spNativeModel;
            private readonly SquareObserverHandle m_spModelObserverImpl;

            private bool m_IsDisposed = false;

            private Action<ICommand> m_CommandDestroyer = null;
            private readonly List<Delegate> m_PropertyDestroyers = new List<Delegate>();

            public unsafe SquareViewModelBase(IToolpathLatheThreadCustomShapeParametricSquare* model)
            {
                m_spNativeModel = new SquareNativeHandle(model);
                m_spModelObserverImpl = new SquareObserverHandle(model);
                // Attached last, after both handles exist. The callback is bound to this
                // instance's virtual RaisePropertyChanged, so a derived override is the method the
                // observer reaches.
                m_spModelObserverImpl.reset(NativeRecords.CreateObserver<Interop.SquareModelObserverImpl>(RaisePropertyChanged, string.Empty));
            }

            public virtual bool HasErrors { get; }

            /// <summary>
            /// Reports no errors for any property name.
            /// </summary>
            public System.Collections.IEnumerable GetErrors(string propertyName) => null;

            public virtual event PropertyChangedEventHandler PropertyChanged;

            public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

            protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // Reading the event into a local keeps the null check and the call on the same
                // delegate even if handlers change in between.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(sender, e);
                }
            }

            public virtual void RaisePropertyChanged(string propertyName)
            {
                OnPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            protected virtual void OnErrorsChanged(object sender, DataErrorsChangedEventArgs e)
            {
                EventHandler<DataErrorsChangedEventArgs> handler = ErrorsChanged;
                if (handler != null)
                {
                    handler(sender, e);
                }
            }

            public IToolpathLatheThreadCustomShapeParametricSquare* RawNativeModel
            {
                // Goes through the native handle's record read. GC.KeepAlive keeps this view
                // model, and so its handle field, reachable until that read returns.
                get { var nativeModel = m_spNativeModel.GetNativeModel(); GC.KeepAlive(this); return nativeModel; }
            }

            protected void RegisterPropertyDestroyer(Action<EditableDoubleViewModel> setter)
            {
                // Appends without checking for an existing entry; Dispose walks the list in the
                // order the setters were added.
                m_PropertyDestroyers.Add(setter);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Passing false does nothing here. With true, both handles are still disposed even if
            /// clearing the properties or resetting fails, because those calls sit in finally
            /// blocks.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    try
                    {
                        // Dispose managed resources.
                        if (m_CommandDestroyer != null)
                        {
                            m_CommandDestroyer(null);
                            m_CommandDestroyer = null;
                        }
                        foreach (var who in m_PropertyDestroyers)
                        {
                            // Each entry gets null as its only argument, which makes a derived
                            // setter drop and dispose its wrapper. Since the setters never
                            // register null, the list is not modified during this loop.
                            who.DynamicInvoke(new object[] { null });
                        }
                        m_spNativeModel.reset();

                        if (!m_IsDisposed)
                        {
                            m_IsDisposed = true;
                        }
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
            }

            public void RaiseErrorsChanged(string propertyName)
            {
                OnErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }
    }
}
