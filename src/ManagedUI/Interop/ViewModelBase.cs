using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Windows.Input;

namespace ManagedUI.Interop
{
    /// <summary>
    /// Base of the B-axis manager and its advanced motion control page: change notification, and
    /// the destroyers that Dispose runs, commands first, as the other bases do.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        private Action<ICommand> m_CommandDestroyer;
        private readonly List<Delegate> m_PropertyDestroyers = new List<Delegate>();

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Stores a changed value, announces it under the given name, then disposes the value it
        /// replaces, as the other setters do.
        /// </summary>
        protected void SetProperty<T>(ref T field, ref T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            T old = field;
            field = value;
            RaisePropertyChanged(propertyName);
            (old as IDisposable)?.Dispose();
        }

        protected void RegisterCommandDestroyer(Action<ICommand> setter)
        {
            m_CommandDestroyer = (Action<ICommand>)Delegate.Combine(m_CommandDestroyer, setter);
        }

        protected void RegisterPropertyDestroyer(Delegate setter)
        {
            m_PropertyDestroyers.Add(setter);
        }

        protected void RegisterEditableDoubleDestroyer(Action<EditableDoubleViewModel> setter) => RegisterPropertyDestroyer(setter);

        protected void RegisterMaxInsertDepthTypeDestroyer(Action<BriraTro.Interop.Toolpath.BAxis.ToolpathLatheBAxisAdvancedMotionControlViewModel.EditableMaxInsertDepthTypeViewModel> setter) => RegisterPropertyDestroyer(setter);

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Action<ICommand> commandDestroyer = m_CommandDestroyer;
                m_CommandDestroyer = null;
                commandDestroyer?.Invoke(null);
                foreach (Delegate destroyer in m_PropertyDestroyers)
                    destroyer.DynamicInvoke(new object[] { null });
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
