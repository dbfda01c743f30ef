// The start: does the host's part only. It builds each operation through the host stand-in,
// opens its dialog the way the host would, edits a few values and runs a few commands through the
// view models, prints what the model holds after, and disposes the dialog and the operation.
using System;
using System.Reflection;
using System.Windows.Input;
using BriraTro.Interop;
using BriraTro.Interop.Toolpath.BAxis;

/// <summary>
/// Unsafe because it reads the host model through IToolpathLatheThreadCustomManager* and
/// IToolpathLatheBAxisManager* to show what each view model wrote.
/// </summary>
public static unsafe class Program
{
    public static void Main()
    {
        // The using block disposes the operation last. The dialog built from its ThreadManager
        // pointer is disposed inside the block, so the view models release their hold on the model
        // before the operation that supplied it goes away.
        using (HostOperation operation = HostOperation.CreateCustomThread())
        {
            ToolpathLatheThreadCustomManagerViewModel dialog = new ToolpathLatheThreadCustomManagerViewModel(operation.ThreadManager);
            PrintPages("Custom thread dialog", dialog);
            // Defaults are saved before any edit, so LoadDefaultsCommand near the end brings back
            // the values from this point; StartPosition, set to 5.0 below, is printed again after
            // loading to show the difference.
            dialog.SaveDefaultsCommand.Execute(null);

            operation.PickedPoints.Enqueue((10.0, -25.0));
            dialog.ThreadParameters.StartPosition.Value = 5.0;
            dialog.ThreadParameters.SelectEndPositionCommand.Execute(null);
            dialog.MultiStart.NumberOfStarts.Value = 2;
            dialog.MultiStart.EnumBeforeNextStartCommand.Execute("Alternate");
            dialog.RetractMotion.RetractUsing.AssignValueCommand.Execute("FeedRate");
            dialog.ToolCheckPosition.EnumInspectToolAtCommand.Execute("UserDefined");
            // Enum commands take a member name as a string: "Trapezoidal" goes through Enum.Parse
            // to ShapeStyle.Trapezoidal, stored as 3, and a name that is not a member throws.
            dialog.ParametricShape.EnumDefineShapeByCommand.Execute("Trapezoidal");
            dialog.ParametricShape.Trapezoidal.TopWidth.Value = 0.75;
            dialog.RoughMotionControl.EnumCalculateStepByCommand.Execute("Amount");
            dialog.MiscellaneousValuesOptions.SetToPostValuesCommand.Execute(null);
            dialog.AddCategoryName = "Metric";
            // The name is set on the property first because AddCategoryCommand is executed with a
            // null parameter.
            dialog.AddCategoryCommand.Execute(null);
            dialog.LaunchAddPresetCommand.Execute(null);
            dialog.AddPresetCommand.Execute(null);
            dialog.OKCommand.Execute(null);

            IToolpathLatheThreadCustomManager* model = operation.ThreadManager;
            Console.WriteLine("Model after the edits:");
            Console.WriteLine("  ThreadParameters: StartPosition={0} EndPosition={1}", model->ThreadParameters->StartPosition->Value, model->ThreadParameters->EndPosition->Value);
            // The model keeps these choices as integers. Casting back to the view models' enums
            // prints member names (3 prints as Trapezoidal), and an integer with no member prints
            // as the number.
            Console.WriteLine("  MultiStart: NumberOfStarts={0} BeforeNextStart={1}", model->MultiStart->NumberOfStarts->Value, (ToolpathLatheThreadMultiStartViewModel.StartAction)model->MultiStart->BeforeNextStart->Value);
            Console.WriteLine("  RetractMotion: RetractUsing={0}", (ToolpathLatheThreadRetractMotionViewModel.RetractMethod)model->RetractMotion->RetractUsing->Value);
            // InspectToolAt is cast directly rather than through ->Value; D's IsEnabled is printed
            // to show whether choosing UserDefined enabled it.
            Console.WriteLine("  ToolCheckPosition: InspectToolAt={0} D.IsEnabled={1}", (ToolpathLatheThreadCustomToolCheckPositionViewModel.Position)model->ToolCheckPosition->InspectToolAt, model->ToolCheckPosition->D->IsEnabled);
            Console.WriteLine("  ParametricShape: ShapeStyle={0} Trapezoidal.TopWidth={1}", (ToolpathLatheThreadCustomShapeParametricViewModel.ShapeStyle)model->ParametricShape->ShapeStyle->Value, model->ParametricShape->Trapezoidal->TopWidth->Value);
            Console.WriteLine("  RoughMotionControl: CalculateStepBy={0}", (ToolpathLatheThreadCustomRoughMotionControlViewModel.StepMethod)model->RoughMotionControl->CalculateStepBy->Value);
            Console.WriteLine("  MiscellaneousValues: Integers[0]={0} Reals[0]={1}", model->MiscellaneousValues->Integers[0]->Value, model->MiscellaneousValues->Reals[0]->Value);
            // Index 0 of the categories and of their presets assumes that the category and preset
            // added above exist.
            Console.WriteLine("  ShapeCategories: {0} '{1}' with preset '{2}'", model->ShapeCategories->Count, model->ShapeCategories->GetName(0), operation.ShapeCategories[0].Presets[0].Name);
            Console.WriteLine("  Dialog result: {0}", operation.DialogResult);
            dialog.LoadDefaultsCommand.Execute(null);
            Console.WriteLine("  After LoadDefaults: StartPosition={0}", model->ThreadParameters->StartPosition->Value);
            dialog.Dispose();
        }

        using (HostOperation operation = HostOperation.CreateBAxis())
        {
            ToolpathLatheBAxisManagerViewModel dialog = new ToolpathLatheBAxisManagerViewModel(operation.BAxisManager);
            PrintPages("B-axis contour dialog", dialog);

            dialog.GeometryChains.CompensateChainsTo.AssignValueCommand.Execute("Right");
            // As with the picked point, the chain name is queued before ChainManagerCommand runs,
            // and SelectedChainName below reports what the model ended with.
            operation.PickedChains.Enqueue("Outer contour");
            dialog.GeometryChains.ChainManagerCommand.Execute(null);
            dialog.BasicMotionControl.DefineToolAxisControlBy.AssignValueCommand.Execute("Manual");
            dialog.AdvancedMotionControl.MaximumInsertDepthType.AssignValueCommand.Execute("UseManual");
            dialog.AdvancedMotionControl.CutTolerance.Value = 0.005;
            dialog.LeadIn.LeadLength.Value = 2.5;

            IToolpathLatheBAxisManager* model = operation.BAxisManager;
            Console.WriteLine("Model after the edits:");
            Console.WriteLine("  GeometryChains: CompensateChainsTo={0} SelectedChainName={1}", (ToolpathLatheBAxisGeometryChainViewModel.CompensationDirection)model->GeometryChains->CompensateChainsTo->Value, model->GeometryChains->SelectedChainName->Value);
            Console.WriteLine("  BasicMotionControl: DefineToolAxisControlBy={0} SelectionExpanded={1}", (ToolpathLatheBAxisBasicMotionControlViewModel.ToolAxisControlMethod)model->BasicMotionControl->DefineToolAxisControlBy->Value, dialog.BasicMotionControl.SelectionAdvancedExpanderIsExpanded);
            Console.WriteLine("  AdvancedMotionControl: MaximumInsertDepthType={0} CutTolerance={1}", (ToolpathLatheBAxisAdvancedMotionControlViewModel.MaxInsertDepthType)model->AdvancedMotionControl->MaximumInsertDepthType->Value, model->AdvancedMotionControl->CutTolerance->Value);
            Console.WriteLine("  LeadIn: LeadLength={0}", model->LeadIn->LeadLength->Value);
            dialog.Dispose();
        }
    }

    /// <summary>Prints each page of a dialog and the value of each of its editors.</summary>
    private static void PrintPages(string title, object dialog)
    {
        Console.WriteLine(title + ":");
        // Every public property of the dialog's runtime type is visited as a possible page.
        foreach (PropertyInfo page in dialog.GetType().GetProperties())
        {
            // Pointer-typed properties are not read and are treated like null, so they are skipped
            // below.
            object section = page.PropertyType.IsPointer ? null : page.GetValue(dialog);
            // Commands, strings and value types are not pages; what remains are objects such as
            // sections, editors and collections.
            if (section == null || section is ICommand || section is string || section.GetType().IsValueType)
                continue;
            Console.Write("  {0}:", page.Name);
            if (section is System.Collections.ICollection items)
                Console.Write(" {0} items", items.Count);
            // A section that is itself an editor, with its own Value, prints that value before its
            // children.
            if (section.GetType().GetProperty("Value") is PropertyInfo own)
                Console.Write(" Value={0}", own.GetValue(section));
            foreach (PropertyInfo child in section.GetType().GetProperties())
            {
                // Indexers are not read, since GetValue without index arguments cannot read them.
                object editor = child.GetIndexParameters().Length == 0 ? child.GetValue(section) : null;
                PropertyInfo value = editor?.GetType().GetProperty("Value");
                // Only children with a non-indexed Value property print, so nested sections
                // without one are left out; "Value" must match a single property, or GetProperty
                // throws.
                if (value != null && value.GetIndexParameters().Length == 0)
                    Console.Write(" {0}={1}", child.Name, value.GetValue(editor));
            }
            Console.WriteLine();
        }
    }
}
