/*
 * Checks the editor behaviour shared by both dialogs: every editor shows its host editable's four
 * flags, value editors write through and follow their native value, enum editors assign by member
 * name, and Dispose tears a page down in a fixed order. Editors walks a view-model graph by
 * reflection. For each editor it finds, HostCopy reads the native struct behind the editor's
 * RawNativeModel pointer, so the flags can be compared property by property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using BriraTro.Interop.Toolpath.BAxis;
using ManagedUI.Interop;
using Xunit;

namespace BriraTro.Interop.Tests
{
    public unsafe class FoundationTests : BAxisDialogTest
    {
        /// <summary>
        /// These flag properties exist on both the native struct and its editor, and each is
        /// compared between the two.
        /// </summary>
        private static readonly string[] Flags = { "IsEnabled", "HasValue", "IsHardLocked", "IsSoftLocked" };

        /// <summary>
        /// RawNativeModel has a pointer type, so its value comes back boxed as a Pointer. It is
        /// unboxed, reboxed as void* to match Unsafe.Read&lt;T&gt;(void*), and read with T set to
        /// the pointed-to struct type, giving a boxed copy of the struct as it is at the call.
        /// </summary>
        private static object HostCopy(PropertyInfo model, object viewModel)
        {
            MethodInfo read = typeof(Unsafe).GetMethod("Read", new[] { typeof(void*) }).MakeGenericMethod(model.PropertyType.GetElementType());
            return read.Invoke(null, new object[] { Pointer.Box(Pointer.Unbox(model.GetValue(viewModel)), typeof(void*)) });
        }

        /// <summary>Every editor below a view model that shows flags, with a copy of its host editable.</summary>
        private static IEnumerable<(object Editor, object Host)> Editors(object viewModel, HashSet<object> seen)
        {
            // The seen set stops the walk from visiting an object twice, whether it is reached
            // through two properties or through a cycle.
            if (!seen.Add(viewModel))
                yield break;
            PropertyInfo model = viewModel.GetType().GetProperty("RawNativeModel");
            // A view model counts as an editor only when its native struct has IsEnabled and it
            // exposes IsSoftLocked itself; the host copy is taken at the moment the pair is
            // yielded.
            if (model != null && model.PropertyType.GetElementType().GetProperty("IsEnabled") != null && viewModel.GetType().GetProperty("IsSoftLocked") != null)
                yield return (viewModel, HostCopy(model, viewModel));
            // Children are the values of non-indexed reference-type properties, skipping pointers,
            // strings and commands, so the walk reaches pages and editors but not command objects.
            IEnumerable<object> children = viewModel.GetType().GetProperties()
                .Where(property => property.GetIndexParameters().Length == 0 && !property.PropertyType.IsValueType && !property.PropertyType.IsPointer && property.PropertyType != typeof(string) && !typeof(ICommand).IsAssignableFrom(property.PropertyType))
                .Select(property => property.GetValue(viewModel));
            // Collection view models are also walked through their items, so editors held in a
            // collection are reached too.
            if (viewModel is IEnumerable items)
                children = children.Concat(items.Cast<object>());
            foreach (object child in children.Where(child => child != null && !(child is string)))
                foreach ((object Editor, object Host) editor in Editors(child, seen))
                    yield return editor;
        }

        private static bool IsValueEditor(object editor)
        {
            // Walks up the base-type chain, because a value editor may derive from a closed
            // NativeEditableViewModelBase<,> several levels down.
            for (Type type = editor.GetType(); type != null; type = type.BaseType)
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(NativeEditableViewModelBase<,>))
                    return true;
            return false;
        }

        [Fact]
        public void EditorsShowTheirHostEditablesFlagsAndAnnounceTheirChanges()
        {
            using (HostOperation operation = HostOperation.CreateCustomThread())
            {
                ToolpathLatheThreadCustomManagerViewModel threadDialog = new ToolpathLatheThreadCustomManagerViewModel(operation.ThreadManager);
                // Each dialog gets its own seen set, and ToList runs the lazy walk to the end,
                // taking every host copy before any flag is compared.
                List<(object Editor, object Host)> editors = Editors(threadDialog, new HashSet<object>()).Concat(Editors(Dialog, new HashSet<object>())).ToList();
                // Across both dialogs, the walk must find 21 editors that are not value editors.
                Assert.Equal(21, editors.Count(editor => !IsValueEditor(editor.Editor)));
                foreach ((object editor, object host) in editors)
                    foreach (string flag in Flags)
                        Assert.Equal(host.GetType().GetProperty(flag).GetValue(host), editor.GetType().GetProperty(flag).GetValue(editor));
                // The thread dialog is disposed before the using block disposes the operation it
                // observes.
                threadDialog.Dispose();
            }

            AssignableCompensationDirectionViewModel compensation = Dialog.GeometryChains.CompensateChainsTo;
            // The subscription comes before the native writes, so the list records the notices
            // those host changes cause.
            List<string> raised = Notices.Raised(compensation);
            Model->GeometryChains->CompensateChainsTo->IsEnabled = false;
            Model->GeometryChains->CompensateChainsTo->IsSoftLocked = true;

            Assert.False(compensation.IsEnabled);
            Assert.True(compensation.IsSoftLocked);
            Assert.Contains("IsEnabled", raised);
            Assert.Contains("IsSoftLocked", raised);
        }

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
            // One host write raises Value and then all four flags, in this order.
            Assert.Equal(new[] { "Value", "IsEnabled", "HasValue", "IsHardLocked", "IsSoftLocked" }, raised);
            Assert.Equal(0.03, editor.Value);

            editor.Dispose();
            // Disposing the editor detaches it from its native subject.
            Assert.True(tolerance->Subject.Observer == null);
        }

        [Fact]
        public void EnumEditorAssignsByMemberNameAndRejectsUnknownNames()
        {
            AssignableCompensationDirectionViewModel compensation = Dialog.GeometryChains.CompensateChainsTo;
            compensation.AssignValueCommand.Execute("Right");
            Assert.Equal((int)ToolpathLatheBAxisGeometryChainViewModel.CompensationDirection.Right, Model->GeometryChains->CompensateChainsTo->Value);

            // An unknown member name throws ArgumentException, and the earlier Right value stays.
            Assert.Throws<ArgumentException>(() => compensation.AssignValueCommand.Execute("Up"));
            Assert.Equal((int)ToolpathLatheBAxisGeometryChainViewModel.CompensationDirection.Right, Model->GeometryChains->CompensateChainsTo->Value);
        }

        [Fact]
        public void DisposeClearsCommandsThenChildrenThenReleasesTheModel()
        {
            ToolpathLatheReferencePointViewModel page = Dialog.ApproachReferencePoint;
            List<string> raised = Notices.Raised(page);
            page.Dispose();

            // The seven notices show the order: the command properties are cleared first, then the
            // Diameter and ZPosition child editors.
            Assert.Equal(new[] { "SetSetReferencePointInCommand", "SelectFromMachineCommand", "SelectFromScreenCommand", "SetPositionPointByCommand", "CopyToCommand", "Diameter", "ZPosition" }, raised);
            Assert.Null(page.Diameter);
            // The page and each child editor stop observing their native models.
            Assert.True(Model->ApproachReferencePoint->Subject.Observer == null);
            Assert.True(Model->ApproachReferencePoint->Diameter->Subject.Observer == null);
            Assert.True(Model->ApproachReferencePoint->ZPosition->Subject.Observer == null);

            // A second Dispose raises nothing more, so the count stays at seven.
            page.Dispose();
            Assert.Equal(7, raised.Count);
        }
    }
}
