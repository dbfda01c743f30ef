/*
 * Exposes a native stock-update model as four bindable child view models: two editable flags
 * (regenerating and overriding tool clearance) and two editable doubles (rapid moves and
 * entry/exit). The constructor wraps each sub-model through its private setter. Each setter, when
 * given a non-null child, hands StockUpdateViewModelBase a lambda that reassigns that same
 * property. Calling such a lambda with null clears the property, raises PropertyChanged and
 * disposes the child it held. Dispose(true) marks the object and then always defers to the base.
 */
using ManagedUI.Interop;
using System;
using System.Runtime.ExceptionServices;
using System.Security;

namespace BriraTro.Interop
{
    public class ToolpathLatheStockUpdateViewModel : StockUpdateViewModelBase
    {
        /// <summary>
        /// Public, unlike the cutting-pass view model. Each line goes through the private setter so
        /// the child is registered with the base; assigning the field directly would skip that
        /// registration.
        /// </summary>
        public unsafe ToolpathLatheStockUpdateViewModel(IToolpathLatheStockUpdate* model) : base(model)
        {
            IsRegenerating = new ManagedUI.Interop.EditableBoolViewModel(model->IsRegenerating);
            IsOverridingToolClearance = new ManagedUI.Interop.EditableBoolViewModel(model->IsOverridingToolClearance);
            RapidMoves = new ManagedUI.Interop.EditableDoubleViewModel(model->RapidMoves);
            EntryExit = new ManagedUI.Interop.EditableDoubleViewModel(model->EntryExit);
        }

        #region Fields

        bool m_IsDisposed = false;
        ManagedUI.Interop.EditableBoolViewModel m_IsRegenerating = null;
        ManagedUI.Interop.EditableBoolViewModel m_IsOverridingToolClearance = null;
        ManagedUI.Interop.EditableDoubleViewModel m_RapidMoves = null;
        ManagedUI.Interop.EditableDoubleViewModel m_EntryExit = null;

        #endregion

        #region Properties (Data/Logic)


        public ManagedUI.Interop.EditableBoolViewModel IsRegenerating
        {
            get { return m_IsRegenerating; }
            private set
            {
                // Flag children register through RegisterBoolPropertyDestroyer and double children
                // through RegisterDoublePropertyDestroyer, matching the lambda's parameter type. A
                // non-null assignment registers again every time.
                if (null != value)
                    RegisterBoolPropertyDestroyer(v => IsRegenerating = v);

                var old = m_IsRegenerating;
                // Reference comparison: reassigning the same instance neither raises
                // PropertyChanged nor disposes it. A different instance is published first, and
                // the old one is disposed afterwards.
                if (old != value)
                {
                    m_IsRegenerating = value;
                    RaisePropertyChanged("IsRegenerating");
                    if (null != old)
                        old.Dispose();
                }
                // Keeps this view model reachable until the setter has finished.
                GC.KeepAlive(this);
            }
        }


        public ManagedUI.Interop.EditableBoolViewModel IsOverridingToolClearance
        {
            get { return m_IsOverridingToolClearance; }
            private set
            {
                // Same pattern as IsRegenerating, with a separate lambda so clearing one flag
                // child leaves the other in place.
                if (null != value)
                    RegisterBoolPropertyDestroyer(v => IsOverridingToolClearance = v);

                var old = m_IsOverridingToolClearance;
                if (old != value)
                {
                    m_IsOverridingToolClearance = value;
                    RaisePropertyChanged("IsOverridingToolClearance");
                    if (null != old)
                        old.Dispose();
                }
                GC.KeepAlive(this);
            }
        }



        public ManagedUI.Interop.EditableDoubleViewModel RapidMoves
        {
            get { return m_RapidMoves; }
            private set
            {
                // Replaying this lambda with null disposes the rapid-moves child; if the property
                // is already null, nothing happens.
                if (null != value)
                    RegisterDoublePropertyDestroyer(v => RapidMoves = v);

                var old = m_RapidMoves;
                if (old != value)
                {
                    m_RapidMoves = value;
                    RaisePropertyChanged("RapidMoves");
                    if (null != old)
                        old.Dispose();
                }
                GC.KeepAlive(this);
            }
        }


        public ManagedUI.Interop.EditableDoubleViewModel EntryExit
        {
            get { return m_EntryExit; }
            private set
            {
                // Same double registration as RapidMoves, targeting EntryExit.
                if (null != value)
                    RegisterDoublePropertyDestroyer(v => EntryExit = v);

                var old = m_EntryExit;
                if (old != value)
                {
                    m_EntryExit = value;
                    RaisePropertyChanged("EntryExit");
                    if (null != old)
                        old.Dispose();
                }
                GC.KeepAlive(this);
            }
        }

        #endregion

        #region Dispose management
        /// <summary>
        /// Dispose(true) only sets the flag, then base.Dispose(true) runs in finally whether or not
        /// that throws. Dispose(false) goes straight to the base.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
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
                try
                {
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        #endregion

    }

}
