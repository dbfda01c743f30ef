/*
 * Nested editable variant of WorkOffsetMethodViewModel for the spindle origin's work-offset
 * setting. Its only addition is a disposal override: on the disposing path it sets its own flag,
 * and through finally it always forwards to the base Dispose with the same disposing value.
 */
using System.Runtime.ExceptionServices;
using ManagedUI.Interop;
using MCCoreBase.Interop;
using MCCoreBase.Interop.Planes;
namespace BriraTro.Interop
{
	public partial class ToolpathLatheSpindleOriginViewModel : SpindleOriginViewModelBase
	{
		public class EditableWorkOffsetMethodViewModel : WorkOffsetMethodViewModel
		{
			public unsafe EditableWorkOffsetMethodViewModel(IToolpathLatheSpindleOrigin.IEditableWorkOffsetMethod* model) : base(model) { }

			private bool m_IsDisposed;
			
			[HandleProcessCorruptedStateExceptions]
			protected override void Dispose (bool disposing)
			{
				if (disposing) {
					try {					
						if (!m_IsDisposed) {
							m_IsDisposed = true;
						}
					}
					finally {
						base.Dispose (true);
					}
				} else {
					try {
					}
					finally {
						base.Dispose (false);
					}
				}
			}
		}
	}
}
