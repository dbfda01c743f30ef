/*
 * Exposes the width and height of a native square thread shape as EditableDoubleViewModel
 * properties on top of SquareViewModelBase. The base creates the native and observer handles
 * before this constructor body runs. Each setter registers itself with the base when given a
 * non-null value, so the base Dispose can clear both properties by passing null. That call
 * disposes the old wrapper after raising PropertyChanged.
 */
using ManagedUI.Interop;

namespace BriraTro
{
    namespace Interop
    {
        /// <summary>
        /// Provides the ability to communicate with the custom shape parametric square model
        /// </summary>
        public class ToolpathLatheThreadCustomShapeParametricSquareViewModel : SquareViewModelBase
        {
            /// <summary>
            /// Reads both values through the model pointer. The assignments go through the private
            /// setters, so both are registered with the base before construction ends.
            /// </summary>
            public unsafe ToolpathLatheThreadCustomShapeParametricSquareViewModel(IToolpathLatheThreadCustomShapeParametricSquare* model) : base(model)
            {
                Width = new EditableDoubleViewModel(model->Width);
                Height = new EditableDoubleViewModel(model->Height);
            }

            private bool m_IsDisposed = false;

            private EditableDoubleViewModel m_Width = null;
            private EditableDoubleViewModel m_Height = null;

            /// <summary>
            /// Only flips the local flag. The wrappers themselves are disposed when the base
            /// Dispose, called in the finally, runs the registered setters with null.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                try
                {
                    // Dispose managed resources.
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

            public EditableDoubleViewModel Width
            {
                get { return m_Width; }
                private set
                {
                    if (value != null)
                    {
                        this.RegisterPropertyDestroyer(viewModel => Width = viewModel);
                    }
                    EditableDoubleViewModel previous = m_Width;
                    // Skipped when the same instance is assigned again, so an unchanged value
                    // raises no event and is not disposed.
                    if (previous != value)
                    {
                        m_Width = value;
                        RaisePropertyChanged("Width");
                        if (previous != null)
                        {
                            previous.Dispose();
                        }
                    }
                }
            }

            public EditableDoubleViewModel Height
            {
                get { return m_Height; }
                private set
                {
                    if (value != null)
                    {
                        this.RegisterPropertyDestroyer(viewModel => Height = viewModel);
                    }
                    EditableDoubleViewModel previous = m_Height;
                    if (previous != value)
                    {
                        m_Height = value;
                        RaisePropertyChanged("Height");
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
}
