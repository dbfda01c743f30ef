/*
 * Exposes a native dialog manager to WPF-style binding as three commands, OK, Cancel and Help,
 * each calling the matching method on the native model held by the base class. The constructor
 * builds the commands and assigns them through private setters. Each setter gives the base a
 * callback that assigns through that same setter, stores the new command, raises a change
 * notification and then disposes the replaced command if it is disposable. Disposal forwards to
 * the base class.
 */
using System;
using System.Windows.Input;
using ManagedUI.Interop;
using System.ComponentModel;

namespace BriraTro.Interop
{
    public class ToolpathLatheDialogViewModel : global::ManagedUI.Interop.ThreadCustomManagerViewModelBase, global::System.IDisposable
    {
        public unsafe ToolpathLatheDialogViewModel(IToolpathLatheThreadCustomManager* model) : base(model)
        {
            // Each command ignores its parameter and dereferences RawNativeModel when it executes,
            // not when it is created, so it calls whatever native model the base holds at that
            // moment.
            OKCommand = new ManagedUI.Shared.DelegateCommand(value => RawNativeModel->OK());
            CancelCommand = new ManagedUI.Shared.DelegateCommand(value => RawNativeModel->Cancel());
            HelpCommand = new ManagedUI.Shared.DelegateCommand(value => RawNativeModel->Help());
        }

        #region Payload

        private global::System.Windows.Input.ICommand m_OKCommand;
        private global::System.Windows.Input.ICommand m_CancelCommand;
        private global::System.Windows.Input.ICommand m_HelpCommand;

        [global::System.ComponentModel.DisplayName("OK")]
        public global::System.Windows.Input.ICommand OKCommand
        {
            get
            {
                return m_OKCommand;
            }

            private set
            {
                // Only a non-null command is registered, and the callback routes later assignments
                // through this setter so they get the same notification and disposal of the
                // previous command; registration repeats on every non-null assignment, including
                // the current instance again.
                if (value != null)
                {
                    RegisterCommandDestroyer(command => OKCommand = command);
                }

                global::System.Windows.Input.ICommand oldValue = m_OKCommand;

                // Compared by reference: assigning the current instance again stores nothing and
                // raises no notification, while assigning null clears the command and disposes the
                // old one.
                if (!(object.ReferenceEquals(oldValue, value)))
                {
                    m_OKCommand = value;

                    // The field is updated before the notification so listeners reading OKCommand
                    // see the new command, and the old one is disposed only after listeners have
                    // been told of the replacement.
                    RaisePropertyChanged("OKCommand");
                    global::System.IDisposable disposableOldValue = oldValue as global::System.IDisposable;
                    if (disposableOldValue != null)
                    {
                        disposableOldValue.Dispose();
                    }
                }

                // Keeps this native-backed view model reachable until the setter has finished.
                global::System.GC.KeepAlive(this);
            }
        }

        [global::System.ComponentModel.DisplayName("Cancel")]
        public global::System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                return m_CancelCommand;
            }

            private set
            {
                // Same order as OKCommand: register, compare by reference, store, notify, then
                // dispose the replaced command.
                if (value != null)
                {
                    RegisterCommandDestroyer(command => CancelCommand = command);
                }

                global::System.Windows.Input.ICommand oldValue = m_CancelCommand;

                if (!(object.ReferenceEquals(oldValue, value)))
                {
                    m_CancelCommand = value;

                    RaisePropertyChanged("CancelCommand");
                    global::System.IDisposable disposableOldValue = oldValue as global::System.IDisposable;
                    if (disposableOldValue != null)
                    {
                        disposableOldValue.Dispose();
                    }
                }

                global::System.GC.KeepAlive(this);
            }
        }

        [global::System.ComponentModel.DisplayName("Help")]
        public global::System.Windows.Input.ICommand HelpCommand
        {
            get
            {
                return m_HelpCommand;
            }

            private set
            {
                // Follows the OKCommand pattern exactly; only the field and the notified name
                // differ.
                if (value != null)
                {
                    RegisterCommandDestroyer(command => HelpCommand = command);
                }

                global::System.Windows.Input.ICommand oldValue = m_HelpCommand;

                if (!(object.ReferenceEquals(oldValue, value)))
                {
                    m_HelpCommand = value;

                    RaisePropertyChanged("HelpCommand");
                    global::System.IDisposable disposableOldValue = oldValue as global::System.IDisposable;
                    if (disposableOldValue != null)
                    {
                        disposableOldValue.Dispose();
                    }
                }

                global::System.GC.KeepAlive(this);
            }
        }

        #endregion Payload

        #region Construction and destruction
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // Both branches hand the received flag to the base unchanged; this class releases
            // nothing itself.
            if (disposing)
            {
                base.Dispose(true);
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion Construction and destruction
    }
}
