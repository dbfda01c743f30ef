using System;
using System.Windows.Input;

namespace ManagedUI.Shared
{
    /// <summary>
    /// The command that every command property holds: an action and an optional can-execute
    /// predicate. Disposing drops both, as the property setters dispose the command they replace.
    /// </summary>
    public class DelegateCommand : ICommand, IDisposable
    {
        private Action<object> m_Execute;
        private Func<object, bool> m_CanExecute;

        public DelegateCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            m_Execute = execute;
            m_CanExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return m_Execute != null && (m_CanExecute == null || m_CanExecute(parameter));
        }

        public void Execute(object parameter)
        {
            m_Execute(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            EventHandler handler = CanExecuteChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            m_Execute = null;
            m_CanExecute = null;
        }
    }
}
