using Xunit;

namespace BriraTro.Interop.Tests
{
    public unsafe class ShapeAndMotionTests : ThreadDialogTest
    {
        [Fact]
        public void ParametricShapeStoresItsStyleAndDimensions()
        {
            Dialog.ParametricShape.EnumDefineShapeByCommand.Execute("Trapezoidal");
            Dialog.ParametricShape.Trapezoidal.TopWidth.Value = 0.6;

            Assert.Equal((int)ToolpathLatheThreadCustomShapeParametricViewModel.ShapeStyle.Trapezoidal, Model->ParametricShape->ShapeStyle->Value);
            Assert.Equal(0.6, Model->ParametricShape->Trapezoidal->TopWidth->Value);
        }

        [Fact]
        public void CategoriesAndPresetsFollowTheHostCollection()
        {
            IToolpathLatheThreadCustomShapeParametricCategoryCollection* categories = Model->ShapeCategories;
            Assert.False(Dialog.LaunchAddPresetCommand.CanExecute(null));

            Dialog.AddCategoryName = "Fine";
            Dialog.CancelAddCategoryCommand.Execute(null);
            Assert.Equal(string.Empty, Dialog.AddCategoryName);

            Dialog.AddCategoryName = "Fine";
            Dialog.AddCategoryCommand.Execute(null);
            Assert.Equal(1, categories->Count);
            Assert.Equal("Fine", Dialog.ShapeCategories[0].Name);
            Assert.False(Dialog.IsAddCategoryPopupOpen);

            Dialog.EditCategoryCommand.Execute(null);
            Assert.True(Dialog.IsAddCategoryPopupOpen);
            Assert.Equal("Fine", Dialog.AddCategoryName);
            Dialog.AddCategoryName = "Coarse";
            Dialog.AddCategoryCommand.Execute(null);
            Assert.Equal(1, categories->Count);
            Assert.Equal("Coarse", categories->GetName(0));

            Dialog.ParametricShape.Name.Value = "M20";
            Assert.True(Dialog.LaunchAddPresetCommand.CanExecute(null));
            Dialog.LaunchAddPresetCommand.Execute(null);
            Assert.Equal("M20", Dialog.AddPresetName);
            Dialog.AddPresetCommand.Execute(null);
            Assert.Equal("M20", categories->GetPresetName(0, 0));
            Assert.Equal(new[] { "M20" }, Dialog.SelectedCategory.Presets);

            Dialog.DeleteCategoryCommand.Execute(null);
            Assert.Equal(0, categories->Count);
            Assert.Empty(Dialog.ShapeCategories);
            Assert.Equal(-1, Dialog.SelectedCategoryIndex);
        }

        [Fact]
        public void MotionControlPagesReachTheirModels()
        {
            Dialog.RoughMotionControl.EnumCalculateStepByCommand.Execute("PercentOfTool");
            Dialog.RoughMotionControl.NumberOfSteps.Value = 7;
            Dialog.FinishMotionControl.CutDepth.Value = 0.02;

            Assert.Equal((int)ToolpathLatheThreadCustomRoughMotionControlViewModel.StepMethod.PercentOfTool, Model->RoughMotionControl->CalculateStepBy->Value);
            Assert.Equal(7, Model->RoughMotionControl->NumberOfSteps->Value);
            Assert.Equal(0.02, Model->FinishMotionControl->CutDepth->Value);
        }
    }
}
