// Our native layer: the observers that the handles attach to a model. Each one is the host's
// IModelObserver followed by a GCHandle of the view model's callback (NativeRecords.CreateObserver).
using System;

namespace ManagedUI.Interop
{
    /// <summary>
    /// NativeBackedViewModelBase creates its observer record as this type, passing
    /// RaisePropertyChanged and the property name it was given as the callback's arguments, so
    /// every view model on that base attaches one of these.
    /// </summary>
    public struct NativeModelObserver { public IModelObserver Observer; public IntPtr Handle; }
    /// <summary>
    /// The structs here all declare the same two fields, Observer then Handle, and nothing more.
    /// They differ only by name, so each can be its own type argument to
    /// NativeRecords.CreateObserver while keeping one record shape.
    /// </summary>
    public struct GeometryChainObserver { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeCollectionProxy { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeShapeStyleArgument { public IModelObserver Observer; public IntPtr Handle; }
    public struct ButtressModelObserverImpl { public IModelObserver Observer; public IntPtr Handle; }
    public struct TrapezoidalModelObserverImpl { public IModelObserver Observer; public IntPtr Handle; }
    public struct SquareModelObserverImpl { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeSourceDescriptor { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeTargetDescriptor { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeStartActionData { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeStartPointData { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeBAxisObserver { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeObserverCallbacks { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeStockClearanceListener { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeThreadAccelerationListener { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeFeedRateTypeObserver { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeContourModificationTypeObserver { public IModelObserver Observer; public IntPtr Handle; }
    public struct StockUpdateObserverImpl { public IModelObserver Observer; public IntPtr Handle; }
    public struct ToolCheckPositionObserverImpl { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeFinishMotionObserverTarget { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeRetractObserverTarget { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeEditableRetractObserverTarget { public IModelObserver Observer; public IntPtr Handle; }
    /// <summary>
    /// A new record type added here should declare its fields in the same order as the others,
    /// since the note at the top of the file describes each record as the observer followed by the
    /// handle, and reordering would no longer match it.
    /// </summary>
    public struct ModelObserverTarget { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeModelListener { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeCutDepthValue { public IModelObserver Observer; public IntPtr Handle; }
    public struct LeadObserver { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeModelObserverCallback { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeModelProxy { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeMultiStartObserverCallbacks { public IModelObserver Observer; public IntPtr Handle; }
    public struct CompensationDirectionObserver { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeObserverProxy { public IModelObserver Observer; public IntPtr Handle; }
    public struct StockToLeaveObserver { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeOvercutValue { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeOvercutUnitValue { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeViewModelProxy { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeArgument { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeObserverTarget { public IModelObserver Observer; public IntPtr Handle; }
    public struct NativeStepMethodListener { public IModelObserver Observer; public IntPtr Handle; }
    public struct ToolAxisObserverTarget { public IModelObserver Observer; public IntPtr Handle; }
    public struct RetractFeedRateUnitObserver { public IModelObserver Observer; public IntPtr Handle; }
    /// <summary>
    /// None of these structs declares a constructor or method; their fields are public and hold
    /// whatever the creating code writes into them.
    /// </summary>
    public struct RopeModelObserverImpl { public IModelObserver Observer; public IntPtr Handle; }
}
