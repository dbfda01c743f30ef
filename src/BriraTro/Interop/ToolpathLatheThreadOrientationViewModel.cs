/*
 * Wraps a native lathe thread-orientation model for UI binding. The constructor builds an editable
 * thread-location view model over the model's OrientThreadAt int, and a command that sets that
 * value from a string. Both are held through setters that register destroyers, so that base
 * disposal can null them out and dispose what they held. Disposal of this class and of its nested
 * editable class only marks a flag and then always defers to the base.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace BriraTro.Interop
{
    /// <summary> View model for the thread orientation of a lathe toolpath. </summary>  
    public class ToolpathLatheThreadOrientationViewModel : ManagedUI.Interop.ToolpathViewModelBase
    {
        public unsafe ToolpathLatheThreadOrientationViewModel(IToolpathLatheThreadOrientation* model) : base(model)
        {
            // OrientThreadAt must exist before the command runs, because the command's lambda
            // reads the property when it is invoked, not when it is built.
            OrientThreadAt = new EditableThreadLocationViewModel(model->OrientThreadAt);
            // The parameter must be a string naming an enum member, and Enum.Parse is
            // case-sensitive here: "Inner" yields Inner (1), while "inner" or an unknown name
            // throws ArgumentException.
            EnumOrientThreadAtCommand = new ManagedUI.Shared.DelegateCommand(value => OrientThreadAt.Value = (ThreadLocation)Enum.Parse(typeof(ThreadLocation), (string)value));
        }

        private bool m_IsDisposed;
        private ICommand m_EnumOrientThreadAtCommand;
        private EditableThreadLocationViewModel m_OrientThreadAt;

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool isDisposing)
        {
            if (isDisposing)
            {
                // The base call sits in finally, so it runs even if the flag step throws. The path
                // with isDisposing false skips the flag and forwards directly.
                try
                {
                    if (!m_IsDisposed)
                    {
                        m_IsDisposed = true;
                    }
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

        /// <summary>
        /// Setting a non-null command registers a destroyer that later assigns null. A new
        /// reference replaces the old one, raises PropertyChanged and disposes the old one if it is
        /// IDisposable; assigning the same reference changes nothing.
        /// </summary>
        [DisplayName("EnumOrientThreadAt")]
        public ICommand EnumOrientThreadAtCommand { get { return m_EnumOrientThreadAtCommand; } [MethodImpl(MethodImplOptions.NoInlining)] private set { if (null != value) RegisterCommandDestroyer(command => EnumOrientThreadAtCommand = command); IDisposable swap; ICommand previous = m_EnumOrientThreadAtCommand; if (!Object.ReferenceEquals(previous, value)) { m_EnumOrientThreadAtCommand = value; RaisePropertyChanged("EnumOrientThreadAtCommand"); swap = previous as IDisposable; if (null != swap) swap.Dispose(); } GC.KeepAlive(this); } }

        /// <summary> Provides read only access to an individually instantiated editable value class for the thread orientation property.  </summary>  
        public EditableThreadLocationViewModel OrientThreadAt { get { return m_OrientThreadAt; } private set { if (null != value) RegisterPropertyDestroyer(new Action<EditableThreadLocationViewModel>(viewModel => OrientThreadAt = viewModel)); var previous = m_OrientThreadAt; if (!Object.ReferenceEquals(previous, value)) { m_OrientThreadAt = value; RaisePropertyChanged("OrientThreadAt"); if (null != previous) previous.Dispose(); } GC.KeepAlive(this); } }

        /// <summary> Editable value of the thread location. </summary>  
        public class EditableThreadLocationViewModel : ManagedUI.Interop.AssignableThreadLocationViewModel
        {
            /// <summary>
            /// The native int pointer is handed unchanged to the base view models, whose Value
            /// casts it to ThreadLocation.
            /// </summary>
            public unsafe EditableThreadLocationViewModel(IEditableInt* model) : base(model) { }

            private bool m_IsDisposed;

            [HandleProcessCorruptedStateExceptions]
            protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool isDisposing)
            {
                if (isDisposing)
                {
                    try
                    {
                        if (!m_IsDisposed)
                        {
                            m_IsDisposed = true;
                        }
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
        }

        /// <summary> Defines where the thread lies in relation to the insert. </summary>  
        public enum ThreadLocation
        {
            /// <summary>
            /// These numbers are the raw ints stored in the native model, and 0 is also the enum's
            /// default value.
            /// </summary>
            Outer = 0,
            Inner = 1
        }
    }
}
