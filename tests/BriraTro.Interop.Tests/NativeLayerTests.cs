using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using BriraTro.Interop;
using ManagedUI.Interop;
using Xunit;

namespace BriraTro.Interop.Tests
{
    public unsafe class NativeLayerTests
    {
        private static T* NewModel<T>() where T : unmanaged => (T*)NativeMemory.AllocZeroed((nuint)sizeof(T));

        [Fact]
        public void ModelHandleGivesItsModelUntilResetAndFreesItsRecordOnce()
        {
            var model = NewModel<IToolpathLatheThreadCustomManager>();
            var handle = new NativeCustomManagerHandle(model);
            Assert.True(handle.GetNativeModel() == model);
            handle.reset();
            Assert.True(handle.GetNativeModel() == null);
            handle.Dispose();
            handle.Dispose();
            NativeMemory.Free(model);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DropUndisposedHandle(IToolpathLatheBAxisBasicMotionControl.IEditableToolAxisControlMethod* model)
        {
            new ToolAxisControlMethodHandle(model);
        }

        [Fact]
        public void FinalizerReleasesAHandleThatWasNeverDisposed()
        {
            var model = NewModel<IToolpathLatheBAxisBasicMotionControl.IEditableToolAxisControlMethod>();
            DropUndisposedHandle(model);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            NativeMemory.Free(model);
        }

        [Fact]
        public void ObserverHandleForwardsTheModelsNoticeUntilResetOrDisposed()
        {
            var model = NewModel<IToolpathLatheThreadCustomManager>();
            var seen = new List<string>();
            var handle = new NativeModelObserverHandle5(model);
            handle.reset(NativeRecords.CreateObserver<NativeModelObserverCallback>(seen.Add, "Value"));
            model->Subject.Notify();
            Assert.Equal(new[] { "Value" }, seen);

            handle.reset(null);
            Assert.True(model->Subject.Observer == null);
            model->Subject.Notify();
            Assert.Single(seen);

            handle.reset(NativeRecords.CreateObserver<NativeModelObserverCallback>(seen.Add, "Value"));
            handle.Dispose();
            Assert.True(model->Subject.Observer == null);
            model->Subject.Notify();
            Assert.Single(seen);
            NativeMemory.Free(model);
        }

        [Fact]
        public void DeletePresetConfirmationRaisesIsHiddenForSessionOnlyOnChange()
        {
            var confirmation = new DeletePresetShapeConfirmationViewModel();
            var raised = new List<string>();
            confirmation.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
            confirmation.IsHiddenForSession = true;
            confirmation.IsHiddenForSession = true;
            Assert.Equal(new[] { "IsHiddenForSession" }, raised);
        }
    }
}
