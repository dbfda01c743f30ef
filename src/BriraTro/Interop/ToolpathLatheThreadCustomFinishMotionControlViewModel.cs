/*
 * Adds the custom thread finish motion control layer on top of the finish-cut view model. The
 * native pointer goes to the base constructor, which wraps its sub-objects, and this constructor
 * then fills the inherited cut-direction list. Dispose marks this level done and always passes the
 * same flag on to the base.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BriraTro.Interop
{
    public class ToolpathLatheThreadCustomFinishMotionControlViewModel : ToolpathLatheFinishCutViewModel
    {
        public unsafe ToolpathLatheThreadCustomFinishMotionControlViewModel(IToolpathLatheThreadCustomFinishMotionControl* model) : base(model)
        {
            // Enum.GetValues returns all five values in numeric order, from Positive (0) to
            // NegativeFirst (4), so CutDirections is no longer null at this level.
            m_CutDirections = (CutDirection[])System.Enum.GetValues(typeof(CutDirection));
        }

        private bool m_IsDisposed;

        private void Teardown()
        {
            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
            }
        }

        private void Init()
        {
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Teardown();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
