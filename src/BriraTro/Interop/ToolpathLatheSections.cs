/*
 * Declares the remaining section view models. Most are empty ManagedViewModelBase types that give
 * change notification and a Dispose that does nothing. The tool-angle and acceleration-clearance
 * sections pass their host pointers on to native-backed bases. The clearance-method editor is the
 * one type here that holds a native handle itself, and it lets go of that handle when disposed.
 */
using System;
using ManagedUI.Interop;

namespace BriraTro.Interop
{
    // The dialog sections that the managers hold and nothing else names: each is created by its
    // manager and disposed with it.

    public class ToolpathLatheHomePositionViewModel : ManagedViewModelBase { }

    public class ToolpathLatheToolOrientationOnMachineViewModel : ManagedViewModelBase { }

    public class ToolpathLatheCuttingDirectionViewModel : ManagedViewModelBase { }

    public class ToolpathLatheTurretIndexPositionViewModel : ManagedViewModelBase { }

    public class ToolpathLatheToolDataViewModel : ManagedViewModelBase { }

    public class ToolpathLatheThreadShapeTypeViewModel : ManagedViewModelBase { }

    public class ToolpathLatheThreadAllowanceViewModel : ManagedViewModelBase { }

    public class ToolpathLatheThreadCustomShapeChainViewModel : ManagedViewModelBase { }

    public class ToolpathLatheToolAngleViewModel : ToolAngleViewModelBase
    {
        public unsafe ToolpathLatheToolAngleViewModel(IToolpathLatheToolAngle* model) : base(model) { }
    }

    public class ToolpathLatheThreadAccelerationClearanceViewModel : NativeBackedThreadAccelerationViewModel
    {
        public unsafe ToolpathLatheThreadAccelerationClearanceViewModel(IToolpathLatheThreadAccelerationClearance* model) : base(model) { }

        /// <summary>The clearance-method editor, over the model's editable through its handle.</summary>
        public class EditableClearanceMethodViewModel : IDisposable
        {
            private readonly EditableClearanceMethodHandle m_spNativeModel;

            public unsafe EditableClearanceMethodViewModel(IToolpathLatheThreadAccelerationClearance.IEditableClearanceMethod* model)
            {
                m_spNativeModel = new EditableClearanceMethodHandle(model);
            }

            public void Dispose()
            {
                // The handle is reset before it is disposed, in the same order
                // NativeBackedViewModelBase uses for its model handle; Dispose has no guard, so
                // each call repeats both steps.
                m_spNativeModel.reset();
                m_spNativeModel.Dispose();
            }
        }

        public class EditableClearanceUnitViewModel : ManagedViewModelBase { }
    }
}

namespace BriraTro.Interop.Toolpath.BAxis
{
    public class ToolpathLatheBAxisStockRecognitionExpanderViewModel : ManagedViewModelBase { }
}
