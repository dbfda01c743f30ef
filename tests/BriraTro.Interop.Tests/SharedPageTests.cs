/*
 * Tests the pages that sit inside the custom thread dialog: tool selection, canned text, reference
 * points, spindle origin, tool display, coolant, miscellaneous values, feeds and speeds, and
 * several single-editor pages. Each test acts through the view model and reads the result from the
 * native model through the Model pointer. Screen picks and the machine home position come from
 * Operation.
 */
using System.Collections.Generic;
using System.Linq;
using ManagedUI.Interop;
using MCCoreBase.Interop.Toolpath;
using Xunit;

namespace BriraTro.Interop.Tests
{
    public unsafe class SharedPageTests : ThreadDialogTest
    {
        [Fact]
        public void ToolCommandsListTheHostsToolsAndReachTheSelectedTool()
        {
            ToolpathLatheToolViewModel tools = Dialog.ToolSelection;
            List<string> raised = Notices.Raised(tools);
            // Each of the three tool commands raises LatheToolReferences once, and afterwards the
            // list size equals the host's tool count.
            tools.SelectLibraryToolCommand.Execute(null);
            tools.CreateNewToolCommand.Execute(null);
            tools.CreateNew3DToolCommand.Execute(null);
            Assert.Equal(3, raised.Count(name => name == "LatheToolReferences"));
            Assert.Equal(Model->ToolSelection->ToolCount, tools.LatheToolReferences.Count);

            // The slot value 2 is what the host receives both as the edited tool and as the insert
            // definition.
            tools.ToolSlot.Value = 2;
            tools.EditToolCommand.Execute(null);
            tools.SelectInsertDefinitionCommand.Execute(null);
            Assert.Equal(2, Model->ToolSelection->EditedTool);
            Assert.Equal(2, Model->ToolSelection->InsertDefinition);
        }

        [Fact]
        public void CannedTextCommandsListTheHostsText()
        {
            ToolpathCannedTextViewModel cannedText = Dialog.CannedText;
            List<string> raised = Notices.Raised(cannedText);
            // Two adds and one remove raise three CannedText notices, and the list then matches
            // the host count.
            cannedText.AddCannedTextCommand.Execute(null);
            cannedText.AddCannedTextCommand.Execute(null);
            cannedText.RemoveCannedTextCommand.Execute(null);

            Assert.Equal(3, raised.Count(name => name == "CannedText"));
            Assert.Equal(Model->CannedText->Count, cannedText.CannedText.Count);
        }

        [Fact]
        public void ReferencePointsPickFromScreenOrMachineAndCopy()
        {
            // The pick gives the approach point a Z of 15.0, and CopyToCommand takes the target
            // page as its parameter.
            Operation.PickedPoints.Enqueue((40.0, 15.0));
            Dialog.ApproachReferencePoint.SelectFromScreenCommand.Execute(null);
            Dialog.ApproachReferencePoint.CopyToCommand.Execute(Dialog.RetractReferencePoint);
            Assert.Equal(15.0, Dialog.RetractReferencePoint.ZPosition.Value);

            // Picking machine home changes only the retract point; approach keeps 15.0, so the
            // copy did not tie the two pages together.
            Operation.MachineHome = (60.0, 10.0);
            Dialog.RetractReferencePoint.SelectFromMachineCommand.Execute(null);
            Assert.Equal(10.0, Dialog.RetractReferencePoint.ZPosition.Value);
            Assert.Equal(15.0, Dialog.ApproachReferencePoint.ZPosition.Value);
        }

        [Fact]
        public void SpindleOriginSwitchesWorkOffsetSelectsTheOriginAndAddsAPlane()
        {
            ToolpathLatheSpindleOriginViewModel origin = Dialog.SpindleOrigin;
            List<string> raised = Notices.Raised(origin);
            origin.SetAssignWorkOffsetByCommand.Execute("Manual");
            Operation.PickedPoints.Enqueue((5.0, -2.0));
            // The Z of the pick, -2.0, becomes the origin Z.
            origin.SelectOriginCommand.Execute(null);
            // Adding a plane leaves two plane references, and the page's PlaneID must match the
            // host's and be announced.
            origin.AddPlaneCommand.Execute(null);

            Assert.Equal((int)ToolpathLatheSpindleOriginViewModel.WorkOffsetMethod.Manual, Model->SpindleOrigin->AssignWorkOffsetBy->Value);
            Assert.Equal(-2.0, origin.Z.Value);
            Assert.Equal(2, origin.PlaneReferences.Count);
            Assert.Equal(Model->SpindleOrigin->PlaneID, origin.PlaneID);
            Assert.Contains("PlaneID", raised);
        }

        [Fact]
        public void ToolDisplayChoosesHowToGenerateAndDisplay()
        {
            Dialog.ToolDisplay.EnumGenerateDisplayByCommand.Execute("Step");
            Dialog.ToolDisplay.EnumDisplayToolByCommand.Execute("Interpolate");

            // These two settings are plain integers on the native model, not editables, so they
            // are compared without ->Value.
            Assert.Equal((int)ToolpathLatheToolDisplayViewModel.GenerationMode.Step, Model->ToolDisplay->GenerateDisplayBy);
            Assert.Equal((int)ToolpathLatheToolDisplayViewModel.ToolDisplayMethod.Interpolate, Model->ToolDisplay->DisplayToolBy);
        }

        [Fact]
        public void PageEditorsReachTheirModels()
        {
            Dialog.StockUpdate.RapidMoves.Value = 3.0;
            Dialog.StockClearance.StockClearance.Value = 4.0;
            // Covers a double, a nested coordinate, a bool and a string editor, each written
            // through to its own native field.
            Dialog.RoughMotionControl.StockToLeave.X.Value = 0.3;
            Dialog.Output.ForceToolChange.Value = true;
            Dialog.OperationComment.Comment.Value = "Check the insert";

            Assert.Equal(3.0, Model->StockUpdate->RapidMoves->Value);
            Assert.Equal(4.0, Model->StockClearance->StockClearance->Value);
            Assert.Equal(0.3, Model->RoughMotionControl->StockToLeave->X->Value);
            Assert.True(Model->Output->ForceToolChange->Value);
            Assert.Equal("Check the insert", Model->OperationComment->Comment->Value);
        }

        [Fact]
        public void CoolantAndMiscellaneousValuesEditTheHostItems()
        {
            ((CoolantReferenceViewModel)Dialog.Coolant[1]).CoolantStates[0].Value = (int)CoolantStateReferenceViewModel.CoolantState.Ignore;
            Dialog.MiscellaneousIntegers[0].Value = 7;
            Dialog.MiscellaneousReals[1].Value = 2.5;

            // The first state of coolant item 1 lands in the host's States[1], so the item index
            // selects the native state.
            Assert.Equal((int)CoolantStateReferenceViewModel.CoolantState.Ignore, Model->Coolant->States[1]->Value);
            Assert.Equal(7, Model->MiscellaneousValues->Integers[0]->Value);
            Assert.Equal(2.5, Model->MiscellaneousValues->Reals[1]->Value);
        }

        [Fact]
        public void FeedsAndSpeedsStoreFeedRateAndUnit()
        {
            // The unit is set as an enum on the view model and stored as its integer value.
            ToolpathLatheFeedsAndSpeedsViewModel feeds = Dialog.FinishMotionControl.FeedsAndSpeeds;
            feeds.FeedRate.Value = 0.25;
            feeds.DefineFeedRateBy.Value = ToolpathLatheFeedsAndSpeedsViewModel.FeedRateUnit.UnitsPerMinute;

            Assert.Equal(0.25, Model->FinishMotionControl->FeedsAndSpeeds->FeedRate->Value);
            Assert.Equal((int)ToolpathLatheFeedsAndSpeedsViewModel.FeedRateUnit.UnitsPerMinute, Model->FinishMotionControl->FeedsAndSpeeds->DefineFeedRateBy->Value);
        }
    }
}
