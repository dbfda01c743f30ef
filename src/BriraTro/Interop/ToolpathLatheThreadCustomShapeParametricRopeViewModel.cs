/*
 * Exposes five numeric parameters of a native rope thread shape as EditableDoubleViewModel
 * properties. The constructor builds the wrappers from values read through the model pointer. Each
 * non-null assignment registers the property's setter through RegisterPropertyDestroyer. Replacing
 * a value raises PropertyChanged before the old wrapper is disposed. Dispose sets a local flag and
 * always passes control to the base Dispose in a finally block.
 */
using ManagedUI.Interop;

namespace BriraTro.Interop
{
    public class ToolpathLatheThreadCustomShapeParametricRopeViewModel : ParametricRopeViewModelBase
    {
        /// <summary>
        /// The base constructor runs first with the same pointer. The five wrappers are then
        /// created in order, and each assignment goes through its private setter below.
        /// </summary>
        public unsafe ToolpathLatheThreadCustomShapeParametricRopeViewModel(IToolpathLatheThreadCustomShapeParametricRope* model) : base(model)
        {
            TopRadius = new EditableDoubleViewModel(model->TopRadius);
            BottomRadius = new EditableDoubleViewModel(model->BottomRadius);
            DepthOfThread = new EditableDoubleViewModel(model->DepthOfThread);
            FlatTopWidth = new EditableDoubleViewModel(model->FlatTopWidth);
            FlatBottomWidth = new EditableDoubleViewModel(model->FlatBottomWidth);
        }

        /// <summary>
        /// Only this class's Dispose reads or sets this flag.
        /// </summary>
        private bool m_IsDisposed = false;

        private EditableDoubleViewModel m_TopRadius = null;
        private EditableDoubleViewModel m_BottomRadius = null;
        private EditableDoubleViewModel m_DepthOfThread = null;
        private EditableDoubleViewModel m_FlatTopWidth = null;
        private EditableDoubleViewModel m_FlatBottomWidth = null;

        /// <summary>
        /// The flag is set at most once, and only when disposing is true. The base Dispose runs on
        /// every call, with either argument, because it sits in the finally.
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
        /// A non-null value registers a lambda that reassigns TopRadius, so calling it later with
        /// null clears the property. On a change, the new wrapper is stored first, then
        /// PropertyChanged is raised so handlers read it, then the previous wrapper is disposed.
        /// Reassigning the same instance skips all three steps.
        /// </summary>
        public EditableDoubleViewModel TopRadius
        {
            get { return m_TopRadius; }
            private set
            {
                // Null is never registered, so clearing a property through its own lambda adds no
                // new registration.
                if (value != null)
                {
                    this.RegisterPropertyDestroyer(viewModel => TopRadius = viewModel);
                }
                EditableDoubleViewModel previous = m_TopRadius;
                if (previous != value)
                {
                    m_TopRadius = value;
                    RaisePropertyChanged("TopRadius");
                    // Null only before the constructor's first assignment, when there is nothing
                    // to dispose.
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
            }
        }

        public EditableDoubleViewModel BottomRadius
        {
            get { return m_BottomRadius; }
            private set
            {
                if (value != null)
                {
                    this.RegisterPropertyDestroyer(viewModel => BottomRadius = viewModel);
                }
                EditableDoubleViewModel previous = m_BottomRadius;
                if (previous != value)
                {
                    m_BottomRadius = value;
                    RaisePropertyChanged("BottomRadius");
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

        public EditableDoubleViewModel FlatTopWidth
        {
            get { return m_FlatTopWidth; }
            private set
            {
                if (value != null)
                {
                    this.RegisterPropertyDestroyer(viewModel => FlatTopWidth = viewModel);
                }
                EditableDoubleViewModel previous = m_FlatTopWidth;
                if (previous != value)
                {
                    m_FlatTopWidth = value;
                    RaisePropertyChanged("FlatTopWidth");
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Last property; it follows the same order as TopRadius.
        /// </summary>
        public EditableDoubleViewModel FlatBottomWidth
        {
            get { return m_FlatBottomWidth; }
            private set
            {
                if (value != null)
                {
                    this.RegisterPropertyDestroyer(viewModel => FlatBottomWidth = viewModel);
                }
                EditableDoubleViewModel previous = m_FlatBottomWidth;
                if (previous != value)
                {
                    m_FlatBottomWidth = value;
                    RaisePropertyChanged("FlatBottomWidth");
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
