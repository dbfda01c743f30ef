using ManagedUI.Interop;

namespace BriraTro.Interop
{
    /// <summary>
    /// Buttress shape view model with eight editable values; ButtressViewModelBase owns the native
    /// model and observer.
    /// </summary>
    public class ToolpathLatheThreadCustomShapeParametricButtressViewModel : ButtressViewModelBase
    {
        public unsafe ToolpathLatheThreadCustomShapeParametricButtressViewModel(IToolpathLatheThreadCustomShapeParametricButtress* model) : base(model)
        {
            LeftAngle = new EditableDoubleViewModel(model->LeftAngle);
            RightAngle = new EditableDoubleViewModel(model->RightAngle);
            LeftTopRadius = new EditableDoubleViewModel(model->LeftTopRadius);
            RightTopRadius = new EditableDoubleViewModel(model->RightTopRadius);
            LeftBottomRadius = new EditableDoubleViewModel(model->LeftBottomRadius);
            RightBottomRadius = new EditableDoubleViewModel(model->RightBottomRadius);
            DepthOfThread = new EditableDoubleViewModel(model->DepthOfThread);
            BottomWidth = new EditableDoubleViewModel(model->BottomWidth);
        }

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
        /// Only flags this instance; the base class nulls each property through its destroyers,
        /// which disposes each value.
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
                // Runs even on failure above so native handles are always handed to the base for
                // release.
                base.Dispose(disposing);
            }
        }

        #region PUBLIC PROPERTIES

        public EditableDoubleViewModel LeftAngle
        {
            get { return m_LeftAngle; }
            private set
            {
                if (value != null)
                {
                    // Registered on each non-null assignment; on disposal the base sets this
                    // property to null, which disposes the current value.
                    this.RegisterPropertyDestroyer(nix => LeftAngle = nix);
                }
                EditableDoubleViewModel s = m_LeftAngle;
                EditableDoubleViewModel w = value;
                // Same reference means no change: no event and no dispose, so a value is never
                // disposed while still held.
                if (s != w)
                {
                    EditableDoubleViewModel disposable = s;
                    m_LeftAngle = value;
                    // Notify first, then dispose the replaced value, so listeners never see a
                    // disposed current value.
                    RaisePropertyChanged("LeftAngle");
                    if (disposable != null)
                    {
                        disposable.Dispose();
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
                    this.RegisterPropertyDestroyer(nix => RightAngle = nix);
                }
                EditableDoubleViewModel s = m_RightAngle;
                EditableDoubleViewModel w = value;
                if (s != w)
                {
                    EditableDoubleViewModel disposable = s;
                    m_RightAngle = value;
                    RaisePropertyChanged("RightAngle");
                    if (disposable != null)
                    {
                        disposable.Dispose();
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
                    this.RegisterPropertyDestroyer(nix => LeftTopRadius = nix);
                }
                EditableDoubleViewModel s = m_LeftTopRadius;
                EditableDoubleViewModel w = value;
                if (s != w)
                {
                    EditableDoubleViewModel disposable = s;
                    m_LeftTopRadius = value;
                    RaisePropertyChanged("LeftTopRadius");
                    if (disposable != null)
                    {
                        disposable.Dispose();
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
                    this.RegisterPropertyDestroyer(nix => RightTopRadius = nix);
                }
                EditableDoubleViewModel s = m_RightTopRadius;
                EditableDoubleViewModel w = value;
                if (s != w)
                {
                    EditableDoubleViewModel disposable = s;
                    m_RightTopRadius = value;
                    RaisePropertyChanged("RightTopRadius");
                    if (disposable != null)
                    {
                        disposable.Dispose();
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
                    this.RegisterPropertyDestroyer(nix => LeftBottomRadius = nix);
                }
                EditableDoubleViewModel s = m_LeftBottomRadius;
                EditableDoubleViewModel w = value;
                if (s != w)
                {
                    EditableDoubleViewModel disposable = s;
                    m_LeftBottomRadius = value;
                    RaisePropertyChanged("LeftBottomRadius");
                    if (disposable != null)
                    {
                        disposable.Dispose();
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
                    this.RegisterPropertyDestroyer(nix => RightBottomRadius = nix);
                }
                EditableDoubleViewModel s = m_RightBottomRadius;
                EditableDoubleViewModel w = value;
                if (s != w)
                {
                    EditableDoubleViewModel disposable = s;
                    m_RightBottomRadius = value;
                    RaisePropertyChanged("RightBottomRadius");
                    if (disposable != null)
                    {
                        disposable.Dispose();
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
                    this.RegisterPropertyDestroyer(nix => DepthOfThread = nix);
                }
                EditableDoubleViewModel s = m_DepthOfThread;
                EditableDoubleViewModel w = value;
                if (s != w)
                {
                    EditableDoubleViewModel disposable = s;
                    m_DepthOfThread = value;
                    RaisePropertyChanged("DepthOfThread");
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        public EditableDoubleViewModel BottomWidth
        {
            get { return m_BottomWidth; }
            private set
            {
                if (value != null)
                {
                    this.RegisterPropertyDestroyer(nix => BottomWidth = nix);
                }
                EditableDoubleViewModel s = m_BottomWidth;
                EditableDoubleViewModel w = value;
                if (s != w)
                {
                    EditableDoubleViewModel disposable = s;
                    m_BottomWidth = value;
                    RaisePropertyChanged("BottomWidth");
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        #endregion
    }
}
