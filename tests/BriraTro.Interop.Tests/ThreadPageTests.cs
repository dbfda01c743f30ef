/*
 * Tests single pages of the custom thread dialog: thread parameters, multi-start, retract motion,
 * overcut, tool check position, orientation and conditions. Enum settings are assigned through
 * commands that take a member name. The tool check position test traces how its two coordinate
 * editors are enabled as the inspection position and the axis change from either the page or the
 * host.
 */
using System;
using System.Collections.Generic;
using Xunit;
using static BriraTro.Interop.ToolpathLatheThreadCustomToolCheckPositionViewModel;

namespace BriraTro.Interop.Tests
{
    public unsafe class ThreadPageTests : ThreadDialogTest
    {
        [Fact]
        public void ParametersEditAndPickTheirPositions()
        {
            Dialog.ThreadParameters.StartPosition.Value = 4.0;
            Operation.PickedPoints.Enqueue((12.0, -30.0));
            // The end position takes the Z of the pick, -30.0.
            Dialog.ThreadParameters.SelectEndPositionCommand.Execute(null);

            Assert.Equal(4.0, Model->ThreadParameters->StartPosition->Value);
            Assert.Equal(-30.0, Model->ThreadParameters->EndPosition->Value);
        }

        [Fact]
        public void MultiStartStoresStartsAndStartAction()
        {
            Dialog.MultiStart.NumberOfStarts.Value = 3;
            // The start action is assigned by member name and stored as its integer.
            Dialog.MultiStart.EnumBeforeNextStartCommand.Execute("RoughAndFinish");

            Assert.Equal(3, Model->MultiStart->NumberOfStarts->Value);
            Assert.Equal((int)ToolpathLatheThreadMultiStartViewModel.StartAction.RoughAndFinish, Model->MultiStart->BeforeNextStart->Value);
        }

        [Fact]
        public void RetractMotionRetractsAtAFeedRate()
        {
            Dialog.RetractMotion.RetractUsing.AssignValueCommand.Execute("FeedRate");
            Dialog.RetractMotion.FeedRate.Value = 0.8;

            Assert.Equal((int)ToolpathLatheThreadRetractMotionViewModel.RetractMethod.FeedRate, Model->RetractMotion->RetractUsing->Value);
            Assert.Equal(0.8, Model->RetractMotion->FeedRate->Value);
        }

        [Fact]
        public void OvercutStoresLengthAndUnit()
        {
            Dialog.Overcut.Overcut.Value = 2.0;
            Dialog.Overcut.DefineOvercutBy.AssignValueCommand.Execute("Revolutions");

            Assert.Equal(2.0, Model->Overcut->Overcut->Value);
            Assert.Equal((int)ToolpathLatheThreadOvercutViewModel.OvercutUnit.Revolutions, Model->Overcut->DefineOvercutBy->Value);
        }

        [Fact]
        public void ToolCheckPositionEnablesOnlyTheCoordinatesItUses()
        {
            ToolpathLatheThreadCustomToolCheckPositionViewModel page = Dialog.ToolCheckPosition;
            // On opening, neither coordinate is enabled.
            Assert.False(page.D.IsEnabled);
            Assert.False(page.Z.IsEnabled);

            List<string> raisedByD = Notices.Raised(page.D);
            List<string> raisedByZ = Notices.Raised(page.Z);
            // UserDefined enables both coordinates, and each announces IsEnabled.
            page.EnumInspectToolAtCommand.Execute("UserDefined");
            Assert.True(page.D.IsEnabled && page.Z.IsEnabled);
            Assert.Contains("IsEnabled", raisedByD);
            Assert.Contains("IsEnabled", raisedByZ);

            // Choosing D through the command leaves only D enabled on the native side.
            page.EnumDefineCoordinateInCommand.Execute("D");
            Assert.True(Model->ToolCheckPosition->D->IsEnabled);
            Assert.False(Model->ToolCheckPosition->Z->IsEnabled);

            // Setting the page property directly moves the enabled coordinate to Z.
            page.DefineCoordinateIn = CoordinateAxis.Z;
            Assert.False(page.D.IsEnabled);
            Assert.True(page.Z.IsEnabled);

            // Home disables both coordinates but keeps Z as the chosen axis on the host.
            page.InspectToolAt = Position.Home;
            Assert.False(page.D.IsEnabled);
            Assert.False(page.Z.IsEnabled);
            Assert.Equal((int)CoordinateAxis.Z, Model->ToolCheckPosition->DefineCoordinateIn);

            // Going back to UserDefined on the host re-enables only the kept axis, Z.
            Model->ToolCheckPosition->InspectToolAt = (int)Position.UserDefined;
            Assert.False(page.D.IsEnabled);
            Assert.True(page.Z.IsEnabled);

            Operation.PickedPoints.Enqueue((7.0, -4.0));
            // The pick's Z of -4.0 fills the Z coordinate.
            page.SelectToolCheckPositionCommand.Execute(null);
            Assert.Equal(-4.0, page.Z.Value);
        }

        [Fact]
        public void OrientationAndConditionsAssignByMemberName()
        {
            Dialog.ThreadOrientation.EnumOrientThreadAtCommand.Execute("Inner");
            Dialog.Conditions.EnumApplyConditionsToCommand.Execute("Both");

            Assert.Equal((int)ToolpathLatheThreadOrientationViewModel.ThreadLocation.Inner, Model->ThreadOrientation->OrientThreadAt->Value);
            Assert.Equal((int)ToolpathLatheThreadCustomConditionsViewModel.PassMethod.Both, Model->Conditions->ApplyConditionsTo->Value);

            // An unknown name throws ArgumentException, and Both stays stored.
            Assert.Throws<ArgumentException>(() => Dialog.Conditions.EnumApplyConditionsToCommand.Execute("Never"));
            Assert.Equal((int)ToolpathLatheThreadCustomConditionsViewModel.PassMethod.Both, Model->Conditions->ApplyConditionsTo->Value);
        }
    }
}
