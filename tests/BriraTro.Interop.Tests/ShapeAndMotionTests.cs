/*
 * Tests the shape, category, preset and motion-control pages of the custom thread dialog opened by
 * ThreadDialogTest. The long category test follows one sequence: an empty collection, then adding,
 * renaming, saving and loading defaults, adding a preset and deleting. Each step depends on the
 * state the step before it left behind.
 */
using System.Collections.Generic;
using Xunit;

namespace BriraTro.Interop.Tests
{
    public unsafe class ShapeAndMotionTests : ThreadDialogTest
    {
        [Fact]
        public void ParametricShapeStoresItsStyleAndDimensions()
        {
            // The style is chosen by enum member name and stored as its integer.
            Dialog.ParametricShape.EnumDefineShapeByCommand.Execute("Trapezoidal");
            Dialog.ParametricShape.Trapezoidal.TopWidth.Value = 0.6;

            Assert.Equal((int)ToolpathLatheThreadCustomShapeParametricViewModel.ShapeStyle.Trapezoidal, Model->ParametricShape->ShapeStyle->Value);
            Assert.Equal(0.6, Model->ParametricShape->Trapezoidal->TopWidth->Value);
        }

        [Fact]
        public void CategoriesAndPresetsFollowTheHostCollection()
        {
            IToolpathLatheThreadCustomShapeParametricCategoryCollection* categories = Model->ShapeCategories;
            int availabilityChanges = 0;
            // Counts CanExecuteChanged to see when the dialog announces a change in whether a
            // preset can be added.
            Dialog.LaunchAddPresetCommand.CanExecuteChanged += (sender, e) => availabilityChanges++;
            // With no category yet, adding a preset is unavailable, and editing or deleting
            // without a selection leaves the popup closed.
            Assert.False(Dialog.LaunchAddPresetCommand.CanExecute(null));
            Dialog.EditCategoryCommand.Execute(null);
            Dialog.DeleteCategoryCommand.Execute(null);
            Assert.False(Dialog.IsAddCategoryPopupOpen);

            Dialog.AddCategoryName = "Fine";
            // Cancel clears the pending name back to empty.
            Dialog.CancelAddCategoryCommand.Execute(null);
            Assert.Equal(string.Empty, Dialog.AddCategoryName);

            Dialog.AddCategoryName = "Fine";
            Dialog.AddCategoryCommand.Execute(null);
            // The first category makes the preset command available and raises exactly one change
            // notice.
            Assert.Equal(1, availabilityChanges);
            Assert.True(Dialog.LaunchAddPresetCommand.CanExecute(null));
            Dialog.AddCategoryName = "Metric";
            Dialog.AddCategoryCommand.Execute(null);
            Dialog.SelectedCategory = Dialog.ShapeCategories[0];
            Dialog.SaveDefaultsCommand.Execute(null);
            // Acme is added straight to the host collection after saving, and loading defaults
            // must still restore the saved selection at index 0.
            categories->Add("Acme");
            Dialog.LoadDefaultsCommand.Execute(null);
            Assert.Equal(0, Dialog.SelectedCategoryIndex);
            Assert.False(Dialog.IsAddCategoryPopupOpen);

            // Editing opens the popup with the selected name. AddCategoryCommand then renames that
            // category rather than adding one: the count stays 3 and index 0 becomes Coarse.
            Dialog.EditCategoryCommand.Execute(null);
            Assert.True(Dialog.IsAddCategoryPopupOpen);
            Assert.Equal("Fine", Dialog.AddCategoryName);
            Dialog.AddCategoryName = "Coarse";
            Dialog.AddCategoryCommand.Execute(null);
            Assert.Equal(3, categories->Count);
            Assert.Equal("Coarse", categories->GetName(0));
            Assert.Equal("Coarse", Dialog.SelectedCategory.Name);

            Dialog.ParametricShape.Name.Value = "M20";
            Dialog.ParametricShape.EnumDefineShapeByCommand.Execute("Square");
            // Launching fills AddPresetName from the shape's Name. Adding then stores that name
            // and the Square style under the selected category, without changing which category is
            // selected.
            Dialog.LaunchAddPresetCommand.Execute(null);
            Assert.Equal("M20", Dialog.AddPresetName);
            Dialog.AddPresetCommand.Execute(null);
            Assert.Equal("M20", Operation.ShapeCategories[0].Presets[0].Name);
            Assert.Equal((int)ToolpathLatheThreadCustomShapeParametricViewModel.ShapeStyle.Square, Operation.ShapeCategories[0].Presets[0].Style);
            Assert.Same(Dialog.ShapeCategories[0], Dialog.SelectedCategory);

            // The first delete removes Coarse and clears the selection to -1, so the second delete
            // does nothing and two categories remain.
            Dialog.DeleteCategoryCommand.Execute(null);
            Dialog.DeleteCategoryCommand.Execute(null);
            Assert.Equal(2, categories->Count);
            Assert.Equal(new[] { "Metric", "Acme" }, new[] { Dialog.ShapeCategories[0].Name, Dialog.ShapeCategories[1].Name });
            Assert.Equal(-1, Dialog.SelectedCategoryIndex);
        }

        [Fact]
        public void LaunchAddPresetIsAnnouncedUnavailableAfterTheLastCategoryIsDeleted()
        {
            Dialog.AddCategoryName = "Fine";
            Dialog.AddCategoryCommand.Execute(null);
            int availabilityChanges = 0;
            Dialog.LaunchAddPresetCommand.CanExecuteChanged += (sender, e) => availabilityChanges++;

            Dialog.DeleteCategoryCommand.Execute(null);

            // Deleting the only category announces the change once and makes the command
            // unavailable.
            Assert.Equal(1, availabilityChanges);
            Assert.False(Dialog.LaunchAddPresetCommand.CanExecute(null));
        }

        [Fact]
        public void DeletePresetConfirmationRaisesIsHiddenForSessionOnlyOnChange()
        {
            var confirmation = new DeletePresetShapeConfirmationViewModel();
            List<string> raised = Notices.Raised(confirmation);
            // The second assignment of the same value raises no notice.
            confirmation.IsHiddenForSession = true;
            confirmation.IsHiddenForSession = true;
            Assert.Equal(new[] { "IsHiddenForSession" }, raised);
        }

        [Fact]
        public void MotionControlPagesReachTheirModels()
        {
            // The step method is assigned by member name, while the step count and the finish cut
            // depth are plain writes to native editables.
            Dialog.RoughMotionControl.EnumCalculateStepByCommand.Execute("PercentOfTool");
            Dialog.RoughMotionControl.NumberOfSteps.Value = 7;
            Dialog.FinishMotionControl.CutDepth.Value = 0.02;

            Assert.Equal((int)ToolpathLatheThreadCustomRoughMotionControlViewModel.StepMethod.PercentOfTool, Model->RoughMotionControl->CalculateStepBy->Value);
            Assert.Equal(7, Model->RoughMotionControl->NumberOfSteps->Value);
            Assert.Equal(0.02, Model->FinishMotionControl->CutDepth->Value);
        }
    }
}
