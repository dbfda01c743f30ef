/*
 * Drives the B-axis contour dialog view model from the BAxisDialogTest base class, which gives
 * each test a new Dialog over a new host operation and a Model pointer into that operation's
 * native manager. Most tests run a command or set a value on a page, then read the native model
 * through the pointer to see the change arrive. Others change the native model and check that the
 * page follows it. Screen picks are queued on Operation before the command that takes them runs,
 * and the class is unsafe so the tests can dereference Model.
 */
using System;
using System.Reflection;
using BriraTro.Interop.Toolpath;
using BriraTro.Interop.Toolpath.BAxis;
using Xunit;
using static BriraTro.Interop.Toolpath.BAxis.ToolpathLatheBAxisBasicMotionControlViewModel;

namespace BriraTro.Interop.Tests
{
    public unsafe class BAxisDialogTests : BAxisDialogTest
    {
        [Fact]
        public void OpeningSetsEverySectionAndClosingReleasesThemAll()
        {
            PropertyInfo[] sections = Dialog.GetType().GetProperties();
            // The dialog exposes exactly 24 public properties, one per section, and every one must
            // be set as soon as the constructor returns.
            Assert.Equal(24, sections.Length);
            Assert.All(sections, section => Assert.NotNull(section.GetValue(Dialog)));

            // Dispose must null every section; the base class's Dispose also runs after this test.
            Dialog.Dispose();

            Assert.All(sections, section => Assert.Null(section.GetValue(Dialog)));
            // A count of zero shows that no native model is still observed by any part of the
            // dialog.
            Assert.Equal(0, Operation.CountObservedModels());
        }

        [Fact]
        public void LoadDefaultsBringsBackTheSavedValues()
        {
            Dialog.SaveDefaultsCommand.Execute(null);
            // The tolerance changes only after saving, so loading must bring back the initial 0.01
            // rather than keep 0.5.
            Dialog.AdvancedMotionControl.CutTolerance.Value = 0.5;
            Dialog.LoadDefaultsCommand.Execute(null);
            Assert.Equal(0.01, Dialog.AdvancedMotionControl.CutTolerance.Value);
        }

        [Fact]
        public void GeometryChainsCompensateAndTakeTheChainPickedInTheChainManager()
        {
            // The direction is chosen by enum member name, and the native model stores that
            // member's integer value.
            Dialog.GeometryChains.CompensateChainsTo.AssignValueCommand.Execute("Right");
            // The chain is queued before ChainManagerCommand runs, because the command takes its
            // pick from this queue and fills both SelectedChainName and ChainReferences from it.
            Operation.PickedChains.Enqueue("Outer contour");
            Dialog.GeometryChains.ChainManagerCommand.Execute(null);

            Assert.Equal((int)ToolpathLatheBAxisGeometryChainViewModel.CompensationDirection.Right, Model->GeometryChains->CompensateChainsTo->Value);
            Assert.Equal("Outer contour", Dialog.GeometryChains.SelectedChainName.Value);
            Assert.Equal(new[] { "Outer contour" }, Dialog.GeometryChains.ChainReferences);
        }

        [Fact]
        public void GeometryChainsHighlightWithFocusAndChangeAtAPickedPoint()
        {
            // Gaining focus switches native highlighting on, and losing focus switches it off.
            Dialog.GeometryChains.ChainGotFocusCommand.Execute(null);
            Assert.True(Model->GeometryChains->IsHighlighted);
            Dialog.GeometryChains.ChainLostFocusCommand.Execute(null);
            Assert.False(Model->GeometryChains->IsHighlighted);

            // Only the second coordinate of the pick, -12.0, is kept as the change-at Z.
            Operation.PickedPoints.Enqueue((3.0, -12.0));
            Dialog.GeometryChains.ChangeAtPointCommand.Execute(null);
            Assert.Equal(-12.0, Model->GeometryChains->ChangeAtZ);
        }

        [Fact]
        public void BasicMotionControlSelectsEntitiesAndEditsTheAxisVector()
        {
            ToolpathLatheBAxisBasicMotionControlViewModel page = Dialog.BasicMotionControl;
            // After two runs there are still as many references as the host reports, so the list
            // is rebuilt from the host each time, not appended to.
            page.ModifySelectionCommand.Execute(null);
            page.ModifySelectionCommand.Execute(null);
            Assert.Equal(Model->BasicMotionControl->EntityCount, page.ToolAxisControlEntityReferences.Count);
            page.ReselectAllCommand.Execute(null);
            Assert.Equal(Model->BasicMotionControl->EntityCount, page.ToolAxisControlEntityReferences.Count);

            // Here both coordinates are used: 1.0 becomes X and 0.5 becomes Z.
            Operation.PickedPoints.Enqueue((1.0, 0.5));
            page.EditAxisControlVectorCommand.Execute(null);
            Assert.Equal((1.0, 0.5), (Model->BasicMotionControl->AxisVectorX, Model->BasicMotionControl->AxisVectorZ));
        }

        [Fact]
        public void ToolAxisControlMethodOpensOnlyItsSections()
        {
            ToolpathLatheBAxisBasicMotionControlViewModel page = Dialog.BasicMotionControl;
            // The lambda reads the six flags afresh on each call, as expanded and content-enabled
            // pairs for tool angle limits, selection and tool offset angle.
            Func<bool[]> sections = () => new[]
            {
                page.ToolAngleLimitsAdvancedExpanderIsExpanded, page.ToolAngleLimitsAdvancedExpanderIsContentEnabled,
                page.SelectionAdvancedExpanderIsExpanded, page.SelectionAdvancedExpanderIsContentEnabled,
                page.ToolOffsetAngleAdvancedExpanderIsExpanded, page.ToolOffsetAngleAdvancedExpanderIsContentEnabled,
            };
            // Automatic is in effect on opening, so only the tool angle limits section is open.
            Assert.Equal(new[] { true, true, false, false, false, false }, sections());

            page.DefineToolAxisControlBy.AssignValueCommand.Execute("Manual");
            Assert.Equal(new[] { false, false, true, true, true, true }, sections());

            // The native value is written directly, yet the flags still change, so the page
            // follows its model; Modified closes every section.
            Model->BasicMotionControl->DefineToolAxisControlBy->Value = (int)ToolAxisControlMethod.Modified;
            Assert.Equal(new[] { false, false, false, false, false, false }, sections());

            Model->BasicMotionControl->DefineToolAxisControlBy->Value = (int)ToolAxisControlMethod.Automatic;
            Assert.Equal(new[] { true, true, false, false, false, false }, sections());
        }

        [Fact]
        public void AdvancedMotionControlStoresInsertDepthTypeAndTolerance()
        {
            Dialog.AdvancedMotionControl.MaximumInsertDepthType.AssignValueCommand.Execute("UseManual");
            Dialog.AdvancedMotionControl.CutTolerance.Value = 0.002;

            Assert.Equal((int)ToolpathLatheBAxisAdvancedMotionControlViewModel.MaxInsertDepthType.UseManual, Model->AdvancedMotionControl->MaximumInsertDepthType->Value);
            Assert.Equal(0.002, Model->AdvancedMotionControl->CutTolerance->Value);
        }

        [Fact]
        public void AdvancedMotionControlEditsAndPreviewsTheInsertDepth()
        {
            Dialog.AdvancedMotionControl.ManualEditInsertDepthCommand.Execute(null);
            Dialog.AdvancedMotionControl.PreviewInsertDepthCommand.Execute(null);

            // Each command runs once, and the native model counts one manual edit and one preview.
            Assert.Equal(1, Model->AdvancedMotionControl->ManualEdits);
            Assert.Equal(1, Model->AdvancedMotionControl->Previews);
        }

        [Fact]
        public void LeadInStoresFeedRateTypeAndLength()
        {
            Dialog.LeadIn.LeadFeedRateType.AssignValueCommand.Execute("UseRapid");
            Dialog.LeadIn.LeadLength.Value = 3.0;

            Assert.Equal((int)ToolpathLatheLeadViewModel.FeedRateType.UseRapid, Model->LeadIn->LeadFeedRateType->Value);
            Assert.Equal(3.0, Model->LeadIn->LeadLength->Value);

            // An unknown member name throws ArgumentException and leaves UseRapid stored.
            Assert.Throws<ArgumentException>(() => Dialog.LeadIn.LeadFeedRateType.AssignValueCommand.Execute("Fastest"));
            Assert.Equal((int)ToolpathLatheLeadViewModel.FeedRateType.UseRapid, Model->LeadIn->LeadFeedRateType->Value);
        }
    }
}
