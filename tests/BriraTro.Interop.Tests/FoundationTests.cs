using System;
using System.Collections.Generic;
using BriraTro.Interop.Toolpath.BAxis;
using ManagedUI.Interop;
using Xunit;

namespace BriraTro.Interop.Tests
{
    public unsafe class FoundationTests : BAxisDialogTest
    {
        [Fact]
        public void ValueEditorShowsWritesAndFollowsItsModel()
        {
            IEditableDouble* tolerance = Model->AdvancedMotionControl->CutTolerance;
            EditableDoubleViewModel editor = Dialog.AdvancedMotionControl.CutTolerance;
            List<string> raised = Notices.Raised(editor);
            Assert.Equal(0.01, editor.Value);

            editor.Value = 0.02;
            Assert.Equal(0.02, tolerance->Value);

            raised.Clear();
            tolerance->Value = 0.03;
            Assert.Equal(new[] { "Value" }, raised);
            Assert.Equal(0.03, editor.Value);

            editor.Dispose();
            Assert.True(tolerance->Subject.Observer == null);
        }

        [Fact]
        public void EnumEditorAssignsByMemberNameAndRejectsUnknownNames()
        {
            AssignableValueViewModel2 compensation = Dialog.GeometryChains.CompensateChainsTo;
            compensation.AssignValueCommand.Execute("Right");
            Assert.Equal((int)ToolpathLatheBAxisGeometryChainViewModel.CompensationDirection.Right, Model->GeometryChains->CompensateChainsTo->Value);

            Assert.Throws<ArgumentException>(() => compensation.AssignValueCommand.Execute("Up"));
            Assert.Equal((int)ToolpathLatheBAxisGeometryChainViewModel.CompensationDirection.Right, Model->GeometryChains->CompensateChainsTo->Value);
        }

        [Fact]
        public void DisposeClearsCommandsThenChildrenThenReleasesTheModel()
        {
            ToolpathLatheReferencePointViewModel page = Dialog.ApproachReferencePoint;
            List<string> raised = Notices.Raised(page);
            page.Dispose();

            Assert.Equal(new[] { "SetSetReferencePointInCommand", "SelectFromMachineCommand", "SelectFromScreenCommand", "SetPositionPointByCommand", "CopyToCommand", "Diameter", "ZPosition" }, raised);
            Assert.Null(page.Diameter);
            Assert.True(Model->ApproachReferencePoint->Subject.Observer == null);
            Assert.True(Model->ApproachReferencePoint->Diameter->Subject.Observer == null);
            Assert.True(Model->ApproachReferencePoint->ZPosition->Subject.Observer == null);

            page.Dispose();
            Assert.Equal(7, raised.Count);
        }
    }
}
