using System.Collections.Generic;
using ManagedUI.Interop;
using MCCoreBase.Interop.Toolpath;
using Xunit;

namespace BriraTro.Interop.Tests
{
    public unsafe class SharedPageTests : ThreadDialogTest
    {
        [Fact]
        public void ToolSlotAndNewToolsReachTheModel()
        {
            Dialog.ToolSelection.ToolSlot.Value = 2;
            Assert.Equal(2, Model->ToolSelection->ToolSlot->Value);

            Dialog.ToolSelection.CreateNewToolCommand.Execute(null);
            Assert.Equal(4, Model->ToolSelection->ToolSlot->Value);
            Assert.Equal(4, Dialog.ToolSelection.LatheToolReferences.Count);
        }

        [Fact]
        public void ReferencePointsPickFromScreenAndCopy()
        {
            Operation.PickedPoints.Enqueue((40.0, 15.0));
            Dialog.ApproachReferencePoint.SelectFromScreenCommand.Execute(null);
            Dialog.ApproachReferencePoint.CopyToCommand.Execute(Dialog.RetractReferencePoint);

            Assert.Equal(80.0, Model->ApproachReferencePoint->Diameter->Value);
            Assert.Equal(80.0, Model->RetractReferencePoint->Diameter->Value);
            Assert.Equal(15.0, Dialog.RetractReferencePoint.ZPosition.Value);
        }

        [Fact]
        public void SpindleOriginSwitchesWorkOffsetAndAddsAPlane()
        {
            ToolpathLatheSpindleOriginViewModel origin = Dialog.SpindleOrigin;
            List<string> raised = Notices.Raised(origin);
            origin.SetAssignWorkOffsetByCommand.Execute("Manual");
            origin.AddPlaneCommand.Execute(null);

            Assert.Equal((int)ToolpathLatheSpindleOriginViewModel.WorkOffsetMethod.Manual, Model->SpindleOrigin->AssignWorkOffsetBy->Value);
            Assert.Equal(2, origin.PlaneReferences.Count);
            Assert.Equal(2, origin.PlaneID);
            Assert.Contains("PlaneID", raised);
        }

        [Fact]
        public void PageEditorsReachTheirModels()
        {
            Dialog.StockUpdate.RapidMoves.Value = 3.0;
            Dialog.StockClearance.StockClearance.Value = 4.0;
            Dialog.RoughMotionControl.StockToLeave.X.Value = 0.3;
            Dialog.Output.ForceToolChange.Value = true;
            Dialog.ToolDisplay.EnumDisplayToolByCommand.Execute("Interpolate");
            Dialog.OperationComment.Comment.Value = "Check the insert";

            Assert.Equal(3.0, Model->StockUpdate->RapidMoves->Value);
            Assert.Equal(4.0, Model->StockClearance->StockClearance->Value);
            Assert.Equal(0.3, Model->RoughMotionControl->StockToLeave->X->Value);
            Assert.True(Model->Output->ForceToolChange->Value);
            Assert.Equal((int)ToolpathLatheToolDisplayViewModel.ToolDisplayMethod.Interpolate, Model->ToolDisplay->DisplayToolBy);
            Assert.Equal("Check the insert", Model->OperationComment->Comment->Value);
        }

        [Fact]
        public void CoolantAndMiscellaneousValuesListAndEditTheHostItems()
        {
            Assert.Equal(2, Dialog.Coolant.Count);
            Assert.Equal(2, Dialog.MiscellaneousIntegers.Count);
            ((CoolantReferenceViewModel)Dialog.Coolant[1]).CoolantStates[0].Value = (int)CoolantStateReferenceViewModel.CoolantState.Ignore;
            Dialog.MiscellaneousIntegers[0].Value = 7;
            Dialog.MiscellaneousReals[1].Value = 2.5;

            Assert.Equal((int)CoolantStateReferenceViewModel.CoolantState.Ignore, Model->Coolant->States[1]->Value);
            Assert.Equal(7, Model->MiscellaneousValues->Integers[0]->Value);
            Assert.Equal(2.5, Model->MiscellaneousValues->Reals[1]->Value);
        }

        [Fact]
        public void FeedsAndSpeedsStoreFeedRateAndUnit()
        {
            ToolpathLatheFeedsAndSpeedsViewModel feeds = Dialog.FinishMotionControl.FeedsAndSpeeds;
            feeds.FeedRate.Value = 0.25;
            feeds.DefineFeedRateBy.Value = ToolpathLatheFeedsAndSpeedsViewModel.FeedRateUnit.UnitsPerMinute;

            Assert.Equal(0.25, Model->FinishMotionControl->FeedsAndSpeeds->FeedRate->Value);
            Assert.Equal((int)ToolpathLatheFeedsAndSpeedsViewModel.FeedRateUnit.UnitsPerMinute, Model->FinishMotionControl->FeedsAndSpeeds->DefineFeedRateBy->Value);
        }
    }
}
