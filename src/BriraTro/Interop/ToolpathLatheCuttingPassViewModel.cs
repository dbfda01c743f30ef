/*
 * Wraps one native cutting-pass model in a bindable view model. The constructor passes the native
 * pointer to NativeModelViewModelBase, then wraps each sub-model in its own child view model:
 * feeds and speeds, step, number of depth cuts, cut depth and stock to leave. Each private setter
 * that receives a non-null child registers a lambda that reassigns that same property. During
 * disposal the base class calls these lambdas with null, which raises PropertyChanged and disposes
 * the child being replaced. When a child is replaced, PropertyChanged is raised before the old
 * child is disposed.
 */
using ManagedUI.Interop;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Security;

namespace BriraTro.Interop
{
    public class ToolpathLatheCuttingPassViewModel : NativeModelViewModelBase
    {
        /// <summary>
        /// Protected, so only derived types create it. The base constructor has already built the
        /// destroyer list by the time these assignments run, so each setter below can append to it.
        /// </summary>
        protected unsafe ToolpathLatheCuttingPassViewModel(IToolpathLatheThreadCustomRoughMotionControl* model) : base(model)
        {
            // Each assignment goes through the private setter rather than the field, because that
            // is what registers the child for teardown. Writing m_FeedsAndSpeeds directly would
            // leave this child out of the base class's null replay, so it would not be disposed.
            FeedsAndSpeeds = new ToolpathLatheFeedsAndSpeedsViewModel(model->FeedsAndSpeeds);
            Step = new EditableDoubleViewModel(model->Step);
            NumberOfDepthCuts = new EditableIntViewModel(model->NumberOfDepthCuts);
            CutDepth = new EditableDoubleViewModel(model->CutDepth);
            StockToLeave = new ToolpathLatheStockToLeaveViewModel(model->StockToLeave);
        }

        #region Fields

        bool m_IsDisposed = false;
        ToolpathLatheFeedsAndSpeedsViewModel m_FeedsAndSpeeds = null;
        ManagedUI.Interop.EditableDoubleViewModel m_Step = null;
        ManagedUI.Interop.EditableIntViewModel m_NumberOfDepthCuts = null;
        ManagedUI.Interop.EditableDoubleViewModel m_CutDepth = null;
        BriraTro.Interop.ToolpathLatheStockToLeaveViewModel m_StockToLeave = null;
        /// <summary>
        /// Protected and never assigned in this class, so CutDirections returns null unless a
        /// derived type fills it.
        /// </summary>
        protected IEnumerable<CutDirection> m_CutDirections;

        #endregion

        #region Properties (Data/Logic)
        public BriraTro.Interop.ToolpathLatheFeedsAndSpeedsViewModel FeedsAndSpeeds
        {
            get { return m_FeedsAndSpeeds; }
            private set
            {
                // Registration happens on every non-null assignment, including repeats, so the
                // base list can hold several entries for one property. Replaying them with null is
                // harmless: after the first call old and value are both null, and nothing is
                // disposed again.
                if (null != value)
                    RegisterFeedsAndSpeedsSetter(v => FeedsAndSpeeds = v);

                var old = m_FeedsAndSpeeds;
                // This is a reference comparison. Assigning the instance already held neither
                // raises PropertyChanged nor disposes it.
                if (old != value)
                {
                    m_FeedsAndSpeeds = value;
                    RaisePropertyChanged("FeedsAndSpeeds");
                    if (null != old)
                        old.Dispose();
                }
                // Keeps this view model reachable until the setter finishes, the pattern used
                // throughout these interop wrappers.
                GC.KeepAlive(this);
            }
        }


        /// <summary>
        /// Same replace-then-dispose pattern as FeedsAndSpeeds, registered through
        /// RegisterDoubleSetter because the child is an EditableDoubleViewModel.
        /// </summary>
        public ManagedUI.Interop.EditableDoubleViewModel Step
        {
            get { return m_Step; }
            private set
            {
                if (null != value)
                    RegisterDoubleSetter(v => Step = v);

                var old = m_Step;
                if (old != value)
                {
                    m_Step = value;
                    RaisePropertyChanged("Step");
                    if (null != old)
                        old.Dispose();
                }
                GC.KeepAlive(this);
            }
        }


        /// <summary>
        /// Registered through RegisterIntSetter. All the Register*Setter overloads append to one
        /// base list, so the typed overload only serves to accept this lambda's parameter type.
        /// </summary>
        public ManagedUI.Interop.EditableIntViewModel NumberOfDepthCuts
        {
            get { return m_NumberOfDepthCuts; }
            private set
            {
                if (null != value)
                    RegisterIntSetter(v => NumberOfDepthCuts = v);

                var old = m_NumberOfDepthCuts;
                if (old != value)
                {
                    m_NumberOfDepthCuts = value;
                    RaisePropertyChanged("NumberOfDepthCuts");
                    if (null != old)
                        old.Dispose();
                }
                GC.KeepAlive(this);
            }
        }


        /// <summary>
        /// Shares RegisterDoubleSetter with Step. The two entries stay distinct because each lambda
        /// targets its own property.
        /// </summary>
        public ManagedUI.Interop.EditableDoubleViewModel CutDepth
        {
            get { return m_CutDepth; }
            private set
            {
                if (null != value)
                    RegisterDoubleSetter(v => CutDepth = v);

                var old = m_CutDepth;
                if (old != value)
                {
                    m_CutDepth = value;
                    RaisePropertyChanged("CutDepth");
                    if (null != old)
                        old.Dispose();
                }
                GC.KeepAlive(this);
            }
        }




        /// <summary>
        /// Disposal replays this lambda with null, which disposes the stock-to-leave child before
        /// the base resets the native model.
        /// </summary>
        public BriraTro.Interop.ToolpathLatheStockToLeaveViewModel StockToLeave
        {
            get { return m_StockToLeave; }
            private set
            {
                if (null != value)
                    RegisterStockToLeaveSetter(v => StockToLeave = v);

                var old = m_StockToLeave;
                if (old != value)
                {
                    m_StockToLeave = value;
                    RaisePropertyChanged("StockToLeave");
                    if (null != old)
                        old.Dispose();
                }
                GC.KeepAlive(this);
            }
        }

        public IEnumerable<CutDirection> CutDirections
        {
            get { return m_CutDirections; }
        }
        #endregion

        #region Dispose management
        /// <summary>
        /// Dispose(true) only sets the flag, then always reaches base.Dispose(true) through
        /// finally. The base is where registered setters are replayed with null and the native
        /// handles are released. Dispose(false) forwards to the base, whose Dispose does nothing
        /// when disposing is false.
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


        #region Swigged Enumeration Types
        /// <summary>
        /// Every member has an explicit number, so reordering or inserting members does not shift
        /// existing values.
        /// </summary>
        public enum CutDirection
        {
            Positive = 0,
            Negative = 1,
            Alternating = 2,
            PositiveFirst = 3,
            NegativeFirst = 4,
        }


        #endregion

    }

}
