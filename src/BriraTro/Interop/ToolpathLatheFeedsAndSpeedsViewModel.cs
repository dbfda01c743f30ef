/*
 * Presents a lathe operation's feed rate, feed-rate unit and spindle speed as editable view models
 * built over fields of a native feeds-and-speeds interface. The constructor also takes a snapshot
 * of the metric flag and the list of unit choices, and the pointer itself is not kept. On explicit
 * disposal Cleanup releases the three child view models once. A nested editor type wraps the
 * native unit integer.
 */
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ManagedUI.Interop;

namespace BriraTro.Interop
{
    public class ToolpathLatheFeedsAndSpeedsViewModel : ToolpathThreadFeedsAndSpeedsViewModelBase
    {
        public unsafe ToolpathLatheFeedsAndSpeedsViewModel(IToolpathLatheFeedsAndSpeeds* model)
        {
            this.feedRate = new EditableDoubleViewModel(model->FeedRate);
            this.defineFeedRateBy = new EditableFeedRateUnitViewModel(model->DefineFeedRateBy);
            this.spindleSpeed = new EditableIntViewModel(model->SpindleSpeed);
            // The array holds two entries in declaration order: UnitsPerRevolution, then
            // UnitsPerMinute.
            this.m_FeedRateUnits = (FeedRateUnit[])System.Enum.GetValues(typeof(FeedRateUnit));
            // The flag is copied once, so IsMetric keeps returning this value even if the native
            // setting changes later.
            this.m_IsMetric = model->IsMetric;
        }

        /// <summary>
        /// Declaration order gives UnitsPerRevolution 0 and UnitsPerMinute 1.
        /// </summary>
        public enum FeedRateUnit
        {
            UnitsPerRevolution,
            UnitsPerMinute
        }

        private EditableDoubleViewModel feedRate;
        private EditableFeedRateUnitViewModel defineFeedRateBy;
        private EditableIntViewModel spindleSpeed;
        private bool m_IsDisposed;
        private IEnumerable<FeedRateUnit> m_FeedRateUnits;
        private bool m_IsMetric;

        void Cleanup()
        {
            if (m_IsDisposed) return;

            // The flag is marked before the children are disposed, so a later call returns early
            // even if a child's Dispose threw.
            m_IsDisposed = true;

            // Children are disposed in the order feed rate, unit, then spindle speed, and null
            // fields, which the public setters allow, are skipped.
            if (this.feedRate != null)
            {
                this.feedRate.Dispose();
            }
            if (this.defineFeedRateBy != null)
            {
                this.defineFeedRateBy.Dispose();
            }
            if (this.spindleSpeed != null)
            {
                this.spindleSpeed.Dispose();
            }
        }

        void ReleaseUnsafeResources()
        {

        }

        public EditableDoubleViewModel FeedRate
        {
            get { return this.feedRate; }

            // Replacing a child does not dispose the old one; only the instance present when
            // Cleanup runs is released.
            set { this.feedRate = value; }
        }

        public EditableFeedRateUnitViewModel DefineFeedRateBy
        {
            get { return this.defineFeedRateBy; }

            set { this.defineFeedRateBy = value; }
        }

        public EditableIntViewModel SpindleSpeed
        {
            get { return this.spindleSpeed; }

            set { this.spindleSpeed = value; }
        }

        public IEnumerable<FeedRateUnit> FeedRateUnits
        {
            get { return m_FeedRateUnits; }
        }

        public bool IsMetric
        {
            // The bool return is marshalled as a single byte, matching the U1 convention used on
            // the Dispose parameter.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_IsMetric; }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Cleanup();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                try
                {
                    ReleaseUnsafeResources();
                }
                finally
                {
                    base.Dispose(false);
                }
        }

        /// <summary>
        /// This editor for the feed-rate unit is built over the native integer at
        /// model-&gt;DefineFeedRateBy, and the outer Cleanup disposes it through the
        /// defineFeedRateBy field.
        /// </summary>
        public class EditableFeedRateUnitViewModel : EditableFeedRateUnitViewModelBase
        {
            public unsafe EditableFeedRateUnitViewModel(IEditableInt* model) : base(model) { }

            private bool m_IsDisposed;

            void Cleanup()
            {
                if (m_IsDisposed) return;

                m_IsDisposed = true;
            }

            void ReleaseUnsafeResources()
            {

            }

            [HandleProcessCorruptedStateExceptions]
            protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                // This has the same two-path shape as the outer override: the base is reached from
                // a finally on either path.
                if (disposing)
                {
                    try
                    {
                        Cleanup();
                    }
                    finally
                    {
                        base.Dispose(true);
                    }
                }
                else
                    try
                    {
                        ReleaseUnsafeResources();
                    }
                    finally
                    {
                        base.Dispose(false);
                    }
            }
        }
    }
}
