/*
 * Wraps a native multi-start thread model for binding. The number of starts, pitch and lead are
 * editable numeric view models, and two enum-backed editors hold the action before the next start
 * and where the first start is set. The constructor builds each editor from the matching native
 * sub-model and adds two commands that turn a string parameter into an enum value and write it to
 * the matching editor. Every property uses the same private setter pattern: register a callback
 * with the base, compare by reference, store, notify, then dispose the replaced value. Explicit
 * disposal marks the object once and always reaches the base.
 */
using System;
using MCCoreBase.Interop.Toolpath;
using System.Windows.Input;
using ManagedUI.Interop;
using System.ComponentModel;

namespace BriraTro.Interop
{
    public class ToolpathLatheThreadMultiStartViewModel : global::ManagedUI.Interop.ToolpathLatheThreadMultiStartViewModelBase
    {
        /// <summary>
        /// Editors are created before the commands, but the commands look up BeforeNextStart and
        /// SetFirstStartAt only when they execute, so they act on whichever editor is current then.
        /// </summary>
        public unsafe ToolpathLatheThreadMultiStartViewModel(IToolpathLatheThreadMultiStart* model) : base(model)
        {
            NumberOfStarts = new EditableIntViewModel(model->NumberOfStarts);
            Pitch = new EditableDoubleViewModel(model->Pitch);
            Lead = new EditableDoubleViewModel(model->Lead);
            BeforeNextStart = new EditableStartActionViewModel(model->BeforeNextStart);
            SetFirstStartAt = new EditableStartPointViewModel(model->SetFirstStartAt);
            // The parameter must be a string naming a member, and Enum.Parse is case-sensitive
            // here: "Alternate" sets Value to StartAction.Alternate (2), while "alternate" throws
            // ArgumentException. A numeric string such as "1" also parses, giving RoughAndFinish,
            // and a non-string parameter fails the cast with InvalidCastException.
            EnumBeforeNextStartCommand = new ManagedUI.Shared.DelegateCommand(value => BeforeNextStart.Value = (StartAction)Enum.Parse(typeof(StartAction), (string)value));
            // Same conversion for StartPoint: "Furthest" gives 0 and "Closest" gives 1.
            EnumSetFirstStartAtCommand = new ManagedUI.Shared.DelegateCommand(value => SetFirstStartAt.Value = (StartPoint)Enum.Parse(typeof(StartPoint), (string)value));
        }


    #region Constants
    /// <summary>
    /// Numbers are explicit, so each name keeps its value if members are reordered, and the enum
    /// commands accept either the names or these numbers as strings.
    /// </summary>
    public enum StartAction
    {
        Rough = 0, 
        RoughAndFinish = 1, 
        Alternate = 2 
    }
    public enum StartPoint
    {
        Furthest = 0, 
        Closest = 1 
    }
    #endregion Constants

    /// <summary>
    /// Adds only a once-set disposed flag to the base StartAction editor; the native editable
    /// sub-model pointer goes straight to the base.
    /// </summary>
    public class EditableStartActionViewModel : ManagedUI.Interop.StartActionEditor
    {
        public unsafe EditableStartActionViewModel(IToolpathLatheThreadMultiStart.IEditableStartAction* model) : base(model) { }

        #region Construction and destruction
        #pragma warning disable 219
        private bool m_IsDisposed = false;
        #pragma warning restore 219
     
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // On explicit disposal the flag is set the first time only, and the finally block
            // ensures the base is disposed even if that step throws; finalization skips the flag
            // and goes straight to the base.
            if (disposing)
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
        #endregion Construction and destruction
    }
    
    /// <summary>
    /// Mirror of EditableStartActionViewModel for the StartPoint editor, with the same disposal
    /// behavior.
    /// </summary>
    public class EditableStartPointViewModel : ManagedUI.Interop.StartPointEditor
    {
        public unsafe EditableStartPointViewModel(IToolpathLatheThreadMultiStart.IEditableStartPoint* model) : base(model) { }

        #region Construction and destruction
        #pragma warning disable 219
        private bool m_IsDisposed = false;
        #pragma warning restore 219
     
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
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
        #endregion Construction and destruction
    }

    #region Construction and destruction
    #pragma warning disable 219
    /// <summary>
    /// Set on the first explicit Dispose of the outer view model and never cleared.
    /// </summary>
    private bool m_IsDisposed = false;
    #pragma warning restore 219
    #endregion Construction and destruction

    #region Payload

    /// <summary>
    /// Backing fields are written only by the matching private setters, which dispose the value
    /// they replace.
    /// </summary>
    private global::System.Windows.Input.ICommand m_EnumBeforeNextStartCommand;
    private global::System.Windows.Input.ICommand m_EnumSetFirstStartAtCommand;
    private ManagedUI.Interop.EditableIntViewModel m_NumberOfStarts;
    private ManagedUI.Interop.EditableDoubleViewModel m_Pitch;
    private ManagedUI.Interop.EditableDoubleViewModel m_Lead;
    private global::BriraTro.Interop.ToolpathLatheThreadMultiStartViewModel.EditableStartActionViewModel m_BeforeNextStart;
    private global::BriraTro.Interop.ToolpathLatheThreadMultiStartViewModel.EditableStartPointViewModel m_SetFirstStartAt;

    [global::System.ComponentModel.DisplayName("EnumBeforeNextStart")]
    public global::System.Windows.Input.ICommand EnumBeforeNextStartCommand
    {
        get
        {
            return m_EnumBeforeNextStartCommand;
        }

        private set
        {
            // A non-null command is registered with a callback that assigns through this setter,
            // so later replacements are notified and the old command disposed the same way.
            if (value != null)
            {
                RegisterCommandDestroyer(command => EnumBeforeNextStartCommand = command);
            }
            
            global::System.Windows.Input.ICommand oldValue = m_EnumBeforeNextStartCommand;
            
            // Reference comparison: reassigning the same command does nothing past registration,
            // and the old value is disposed only if it implements IDisposable.
            if (!(object.ReferenceEquals(oldValue, value)))
            {
                            
               m_EnumBeforeNextStartCommand = value;
        
               RaisePropertyChanged("EnumBeforeNextStartCommand");
               global::System.IDisposable disposableOldValue = oldValue as global::System.IDisposable;
               if (disposableOldValue != null)
               {
                   
                   disposableOldValue.Dispose();
               }
            }
            
            // Keeps this native-backed object alive until the setter has finished.
            global::System.GC.KeepAlive(this);
        }
    }

    [global::System.ComponentModel.DisplayName("EnumSetFirstStartAt")]
    public global::System.Windows.Input.ICommand EnumSetFirstStartAtCommand
    {
        get
        {
            return m_EnumSetFirstStartAtCommand;
        }

        private set
        {
            // Same sequence as EnumBeforeNextStartCommand.
            if (value != null)
            {
                RegisterCommandDestroyer(command => EnumSetFirstStartAtCommand = command);
            }
            
            global::System.Windows.Input.ICommand oldValue = m_EnumSetFirstStartAtCommand;
            
            if (!(object.ReferenceEquals(oldValue, value)))
            {
                            
               m_EnumSetFirstStartAtCommand = value;
        
               RaisePropertyChanged("EnumSetFirstStartAtCommand");
               global::System.IDisposable disposableOldValue = oldValue as global::System.IDisposable;
               if (disposableOldValue != null)
               {
                   
                   disposableOldValue.Dispose();
               }
            }
            
            global::System.GC.KeepAlive(this);
        }
    }

    public ManagedUI.Interop.EditableIntViewModel NumberOfStarts
    {
        get
        {
            return m_NumberOfStarts;
        }

        private set
        {
            // Editable values register through RegisterEditableIntDestroyer rather than the
            // command variant, with a callback that routes replacements back through this setter.
            if (value != null)
            {
                RegisterEditableIntDestroyer(newValue => NumberOfStarts = newValue);
            }
            
            ManagedUI.Interop.EditableIntViewModel oldValue = m_NumberOfStarts;
            
            if (!(object.ReferenceEquals(oldValue, value)))
            {
               m_NumberOfStarts = value;
        
               RaisePropertyChanged("NumberOfStarts");
               // Unlike the command setters, the old editor is typed as disposable, so it is
               // always disposed when replaced, after the notification has gone out.
               if (oldValue != null)
               {
                   
                   oldValue.Dispose();
               }
            }
            
            global::System.GC.KeepAlive(this);
        }
    }

    public ManagedUI.Interop.EditableDoubleViewModel Pitch
    {
        get
        {
            return m_Pitch;
        }

        private set
        {
            if (value != null)
            {
                // Pitch and Lead share the double-valued registration and otherwise follow the
                // NumberOfStarts pattern.
                RegisterEditableDoubleDestroyer(newValue => Pitch = newValue);
            }
            
            ManagedUI.Interop.EditableDoubleViewModel oldValue = m_Pitch;
            
            if (!(object.ReferenceEquals(oldValue, value)))
            {
               m_Pitch = value;
        
               RaisePropertyChanged("Pitch");
               if (oldValue != null)
               {
                   
                   oldValue.Dispose();
               }
            }
            
            global::System.GC.KeepAlive(this);
        }
    }

    public ManagedUI.Interop.EditableDoubleViewModel Lead
    {
        get
        {
            return m_Lead;
        }

        private set
        {
            if (value != null)
            {
                RegisterEditableDoubleDestroyer(newValue => Lead = newValue);
            }
            
            ManagedUI.Interop.EditableDoubleViewModel oldValue = m_Lead;
            
            if (!(object.ReferenceEquals(oldValue, value)))
            {
               m_Lead = value;
        
               RaisePropertyChanged("Lead");
               if (oldValue != null)
               {
                   
                   oldValue.Dispose();
               }
            }
            
            global::System.GC.KeepAlive(this);
        }
    }

    public global::BriraTro.Interop.ToolpathLatheThreadMultiStartViewModel.EditableStartActionViewModel BeforeNextStart
    {
        get
        {
            return m_BeforeNextStart;
        }

        private set
        {
            if (value != null)
            {
                // Uses the StartAction-specific registration; otherwise the same replace, notify,
                // dispose order.
                RegisterStartActionDestroyer(newValue => BeforeNextStart = newValue);
            }
            
            global::BriraTro.Interop.ToolpathLatheThreadMultiStartViewModel.EditableStartActionViewModel oldValue = m_BeforeNextStart;
            
            if (!(object.ReferenceEquals(oldValue, value)))
            {
               m_BeforeNextStart = value;
        
               RaisePropertyChanged("BeforeNextStart");
               if (oldValue != null)
               {
                   
                   oldValue.Dispose();
               }
            }
            
            global::System.GC.KeepAlive(this);
        }
    }

    public global::BriraTro.Interop.ToolpathLatheThreadMultiStartViewModel.EditableStartPointViewModel SetFirstStartAt
    {
        get
        {
            return m_SetFirstStartAt;
        }

        private set
        {
            if (value != null)
            {
                // StartPoint counterpart of the BeforeNextStart setter.
                RegisterStartPointDestroyer(newValue => SetFirstStartAt = newValue);
            }
            
            global::BriraTro.Interop.ToolpathLatheThreadMultiStartViewModel.EditableStartPointViewModel oldValue = m_SetFirstStartAt;
            
            if (!(object.ReferenceEquals(oldValue, value)))
            {
               m_SetFirstStartAt = value;
        
               RaisePropertyChanged("SetFirstStartAt");
               if (oldValue != null)
               {
                   
                   oldValue.Dispose();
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
        // Explicit disposal marks the object once and, through finally, always reaches
        // base.Dispose(true) even if marking throws; finalization passes false straight to the
        // base.
        if (disposing)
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
    #endregion Construction and destruction
}

}
