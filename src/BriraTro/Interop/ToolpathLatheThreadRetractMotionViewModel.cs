/*
 * Wraps a native lathe thread retract motion so a UI can bind to it. The constructor builds three
 * child editors over sub-models of the same native object: one for the retract method, one for the
 * feed rate value and one for the feed rate unit. It also builds the list of selectable feed rate
 * units. Each child property follows one pattern: a non-null assignment registers a write-back
 * setter with the base class, and a changed reference raises PropertyChanged and then disposes the
 * replaced child. The nested enums supply the integers that the editors read from and write to the
 * native Value.
 */
using System;
using System.Collections.Generic;

namespace BriraTro.Interop
{
    public class ToolpathLatheThreadRetractMotionViewModel : ManagedUI.Interop.ToolpathLatheRetractMotionViewModelBase
    {
        public unsafe ToolpathLatheThreadRetractMotionViewModel(IToolpathLatheThreadRetractMotion* model) : base(model)
        {
            // Each assignment goes through the private setter, so every child is registered with
            // the base and announced before the constructor returns.
            RetractUsing = new EditableRetractMethodViewModel(model->RetractUsing);
            FeedRate = new ManagedUI.Interop.EditableDoubleViewModel(model->FeedRate);
            DefineFeedRateBy = new EditableFeedRateUnitViewModel(model->DefineFeedRateBy);
            // Enum.GetValues returns the members sorted by value, so the list is
            // UnitsPerRevolution, UnitsPerMinute, MicroUnits (0, 1, 2); the private setter is only
            // called here.
            FeedRateUnits = (FeedRateUnit[])Enum.GetValues(typeof(FeedRateUnit));
        }

        #region Disposable Pattern Implementation
        private bool m_IsDisposed;

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Finalizer path: this class releases nothing of its own and only forwards false to
            // the base.
            if (!disposing)
            {
                try
                {
                }
                finally
                {
                    base.Dispose(false);
                }
                return;
            }
            // Disposing path: the flag is set at most once, and base.Dispose(true) sits in finally
            // so the base still runs even if anything before it throws.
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
        #endregion

        private EditableRetractMethodViewModel m_RetractUsing;
        private ManagedUI.Interop.EditableDoubleViewModel m_FeedRate;
        private EditableFeedRateUnitViewModel m_DefineFeedRateBy;
        private IEnumerable<FeedRateUnit> m_FeedRateUnits;

        #region Properties
        public EditableRetractMethodViewModel RetractUsing
        {
            get { return m_RetractUsing; }
            private set
            {
                if (value != null)
                {
                    // The registered lambda writes back through this same setter, so calling it
                    // with null clears the property and disposes the current child; a registration
                    // is added on every non-null assignment.
                    RegisterRetractMethodSetter(retractUsing => RetractUsing = retractUsing);
                }
                EditableRetractMethodViewModel oldValue = m_RetractUsing;
                // Reference comparison means assigning the same instance again neither raises the
                // event nor disposes it; the old child is disposed only after listeners have been
                // told about the new one.
                if (!ReferenceEquals(oldValue, value))
                {
                    m_RetractUsing = value;
                    RaisePropertyChanged("RetractUsing");
                    if (oldValue != null)
                    {
                        oldValue.Dispose();
                    }
                }
            }
        }

        public ManagedUI.Interop.EditableDoubleViewModel FeedRate
        {
            get { return m_FeedRate; }
            private set
            {
                if (value != null)
                {
                    RegisterDoubleSetter(feedRate => FeedRate = feedRate);
                }
                ManagedUI.Interop.EditableDoubleViewModel oldValue = m_FeedRate;
                if (!ReferenceEquals(oldValue, value))
                {
                    m_FeedRate = value;
                    RaisePropertyChanged("FeedRate");
                    if (oldValue != null)
                    {
                        oldValue.Dispose();
                    }
                }
            }
        }

        public EditableFeedRateUnitViewModel DefineFeedRateBy
        {
            get { return m_DefineFeedRateBy; }
            private set
            {
                if (value != null)
                {
                    // Same write-back registration as RetractUsing, here through
                    // RegisterFeedRateUnitSetter.
                    RegisterFeedRateUnitSetter(defineFeedRateBy => DefineFeedRateBy = defineFeedRateBy);
                }
                EditableFeedRateUnitViewModel oldValue = m_DefineFeedRateBy;
                if (!ReferenceEquals(oldValue, value))
                {
                    m_DefineFeedRateBy = value;
                    RaisePropertyChanged("DefineFeedRateBy");
                    if (oldValue != null)
                    {
                        oldValue.Dispose();
                    }
                }
            }
        }

        public System.Collections.Generic.IEnumerable<ToolpathLatheThreadRetractMotionViewModel.FeedRateUnit> FeedRateUnits
        {
            get { return m_FeedRateUnits; }
            private set
            {
                // Unlike the child properties, no setter is registered and the replaced sequence
                // is not disposed; an enum array holds nothing to release.
                if (!ReferenceEquals(m_FeedRateUnits, value))
                {
                    m_FeedRateUnits = value;
                    RaisePropertyChanged("FeedRateUnits");
                }
            }
        }
        #endregion

        public class EditableRetractMethodViewModel : ManagedUI.Interop.RetractMethodEditor
        {
            /// <summary>
            /// Adds only this disposal override to RetractMethodEditor; the native retract-method
            /// pointer goes straight to it.
            /// </summary>
            public unsafe EditableRetractMethodViewModel(IToolpathLatheThreadRetractMotion.IEditableRetractMethod* model) : base(model) { }

            #region Disposable Pattern Implementation
            private bool m_IsDisposed;

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected override void Dispose(bool disposing)
            {
                if (!disposing)
                {
                    try
                    {
                    }
                    finally
                    {
                        base.Dispose(false);
                    }
                    return;
                }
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
            #endregion
        }

        public class EditableFeedRateUnitViewModel : ManagedUI.Interop.FeedRateUnitEditor
        {
            public unsafe EditableFeedRateUnitViewModel(IToolpathLatheThreadRetractMotion.IEditableFeedRateUnit* model) : base(model) { }

            #region Disposable Pattern Implementation
            private bool m_IsDisposed;

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected override void Dispose(bool disposing)
            {
                if (!disposing)
                {
                    try
                    {
                    }
                    finally
                    {
                        base.Dispose(false);
                    }
                    return;
                }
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
            #endregion
        }

        /// <summary>
        /// FeedRateUnitEditor casts these numbers to and from the native int Value, so a stored 1
        /// reads as UnitsPerMinute; renumbering a member changes what is stored.
        /// </summary>
        public enum FeedRateUnit
        {
            UnitsPerRevolution = 0,
            UnitsPerMinute = 1,
            MicroUnits = 2,
        }

        /// <summary>
        /// Read and written as ints by RetractMethodEditor: RapidMoves is stored as 0 and FeedRate
        /// as 1.
        /// </summary>
        public enum RetractMethod
        {
            RapidMoves = 0,
            FeedRate = 1,
        }
    }
}
