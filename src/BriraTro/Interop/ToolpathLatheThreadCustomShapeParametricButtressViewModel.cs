/*
 * Exposes eight numeric parameters of a native buttress thread shape as EditableDoubleViewModel
 * properties. The constructor wraps each value read from the native model after the base
 * constructor has set up the native and observer handles. Each private setter registers itself
 * with the base as a destroyer when given a non-null value. The base Dispose later calls those
 * setters with null, which disposes the held wrapper and raises PropertyChanged for that property.
 * Dispose here only sets its own flag, and the base Dispose runs afterwards from a finally block.
 */
using ManagedUI.Interop;

namespace BriraTro.Interop
{
    public class ToolpathLatheThreadCustomShapeParametricButtressViewModel : ButtressViewModelBase
    {
        /// <summary>
        /// Runs after ButtressViewModelBase's constructor has created both handles and the
        /// destroyer list, so each setter below can register with the base; the eight wrappers are
        /// created in this order.
        /// </summary>
        public unsafe ToolpathLatheThreadCustomShapeParametricButtressViewModel(IToolpathLatheThreadCustomShapeParametricButtress* model) : base(model)
        {
            // Each wrapper is built from the member read through the model pointer at
            // construction.
            LeftAngle = new EditableDoubleViewModel(model->LeftAngle);
            RightAngle = new EditableDoubleViewModel(model->RightAngle);
            LeftTopRadius = new EditableDoubleViewModel(model->LeftTopRadius);
            RightTopRadius = new EditableDoubleViewModel(model->RightTopRadius);
            LeftBottomRadius = new EditableDoubleViewModel(model->LeftBottomRadius);
            RightBottomRadius = new EditableDoubleViewModel(model->RightBottomRadius);
            DepthOfThread = new EditableDoubleViewModel(model->DepthOfThread);
            BottomWidth = new EditableDoubleViewModel(model->BottomWidth);
        }

        /// <summary>
        /// Local one-time flag, separate from the flag the base class keeps.
        /// </summary>
        private bool m_IsDisposed = false;

        private EditableDoubleViewModel m_LeftAngle = null;
        private EditableDoubleViewModel m_RightAngle = null;
        private EditableDoubleViewModel m_LeftTopRadius = null;
        private EditableDoubleViewModel m_RightTopRadius = null;
        private EditableDoubleViewModel m_LeftBottomRadius = null;
        private EditableDoubleViewModel m_RightBottomRadius = null;
        private EditableDoubleViewModel m_DepthOfThread = null;
        private EditableDoubleViewModel m_BottomWidth = null;

        /// <summary>
        /// Sets the local flag only when disposing is true and the flag is still clear. The base
        /// Dispose then runs on every call from the finally block, and that is where the registered
        /// properties are cleared and the native handles released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && !m_IsDisposed)
                {
                    m_IsDisposed = true;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Setter pattern shared by all eight properties. A non-null value registers a lambda that
        /// reassigns this property. On an actual change the field is stored before PropertyChanged
        /// is raised, so handlers read the new wrapper, and only then is the old wrapper disposed.
        /// </summary>
        public EditableDoubleViewModel LeftAngle
        {
            get { return m_LeftAngle; }
            private set
            {
                // Null is the clearing value the base Dispose passes in, so it is never
                // registered; this keeps the destroyer list from growing while the base is looping
                // over it.
                if (value != null)
                {
                    this.RegisterPropertyDestroyer(viewModel => LeftAngle = viewModel);
                }
                // Example: when the base Dispose invokes the destroyer with null, previous is the
                // constructor's wrapper, so the field becomes null, PropertyChanged fires with
                // "LeftAngle", and that wrapper is disposed.
                EditableDoubleViewModel previous = m_LeftAngle;
                if (previous != value)
                {
                    m_LeftAngle = value;
                    RaisePropertyChanged("LeftAngle");
                    // Null on the constructor's first assignment, so nothing is disposed then.
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
            }
        }

        public EditableDoubleViewModel RightAngle
        {
            get { return m_RightAngle; }
            private set
            {
                if (value != null)
                {
                    this.RegisterPropertyDestroyer(viewModel => RightAngle = viewModel);
                }
                EditableDoubleViewModel previous = m_RightAngle;
                if (previous != value)
                {
                    m_RightAngle = value;
                    RaisePropertyChanged("RightAngle");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
            }
        }

        public EditableDoubleViewModel LeftTopRadius
        {
            get { return m_LeftTopRadius; }
            private set
            {
                if (value != null)
                {
                    this.RegisterPropertyDestroyer(viewModel => LeftTopRadius = viewModel);
                }
                EditableDoubleViewModel previous = m_LeftTopRadius;
                if (previous != value)
                {
                    m_LeftTopRadius = value;
                    RaisePropertyChanged("LeftTopRadius");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
            }
        }

        public EditableDoubleViewModel RightTopRadius
        {
            get { return m_RightTopRadius; }
            private set
            {
                if (value != null)
                {
                    this.RegisterPropertyDestroyer(viewModel => RightTopRadius = viewModel);
                }
                EditableDoubleViewModel previous = m_RightTopRadius;
                if (previous != value)
                {
                    m_RightTopRadius = value;
                    RaisePropertyChanged("RightTopRadius");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
            }
        }

        public EditableDoubleViewModel LeftBottomRadius
        {
            get { return m_LeftBottomRadius; }
            private set
            {
                if (value != null)
                {
                    this.RegisterPropertyDestroyer(viewModel => LeftBottomRadius = viewModel);
                }
                EditableDoubleViewModel previous = m_LeftBottomRadius;
                if (previous != value)
                {
                    m_LeftBottomRadius = value;
                    RaisePropertyChanged("LeftBottomRadius");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
            }
        }

        public EditableDoubleViewModel RightBottomRadius
        {
            get { return m_RightBottomRadius; }
            private set
            {
                if (value != null)
                {
                    this.RegisterPropertyDestroyer(viewModel => RightBottomRadius = viewModel);
                }
                EditableDoubleViewModel previous = m_RightBottomRadius;
                if (previous != value)
                {
                    m_RightBottomRadius = value;
                    RaisePropertyChanged("RightBottomRadius");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
            }
        }

        public EditableDoubleViewModel DepthOfThread
        {
            get { return m_DepthOfThread; }
            private set
            {
                if (value != null)
                {
                    this.RegisterPropertyDestroyer(viewModel => DepthOfThread = viewModel);
                }
                EditableDoubleViewModel previous = m_DepthOfThread;
                if (previous != value)
                {
                    m_DepthOfThread = value;
                    RaisePropertyChanged("DepthOfThread");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Last of the eight; like the others, its wrapper is released through the base destroyer
        /// list, not by this class's Dispose.
        /// </summary>
        public EditableDoubleViewModel BottomWidth
        {
            get { return m_BottomWidth; }
            private set
            {
                if (value != null)
                {
                    this.RegisterPropertyDestroyer(viewModel => BottomWidth = viewModel);
                }
                EditableDoubleViewModel previous = m_BottomWidth;
                if (previous != value)
                {
                    m_BottomWidth = value;
                    RaisePropertyChanged("BottomWidth");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
            }
        }

        #endregion
    }
}
