/*
 * Tests the custom thread dialog as a whole: opening and disposing its pages, saving and loading
 * defaults, OK, Cancel and Help, resetting miscellaneous values, and which coolant sections are
 * shown.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

namespace BriraTro.Interop.Tests
{
    public unsafe class ThreadDialogTests : ThreadDialogTest
    {
        /// <summary>
        /// Pages are the reference-type properties other than strings and pointers;
        /// SelectedCategory is left out because it follows the category selection.
        /// </summary>
        private IEnumerable<PropertyInfo> Sections => Dialog.GetType().GetProperties()
            .Where(property => !property.PropertyType.IsValueType && !property.PropertyType.IsPointer && property.PropertyType != typeof(string) && property.Name != "SelectedCategory");

        [Fact]
        public void OpeningSetsEveryPageAndClosingReleasesThemAll()
        {
            // Exactly 50 pages are set on opening, and at least one native model is being
            // observed.
            Assert.Equal(50, Sections.Count());
            Assert.All(Sections, section => Assert.NotNull(section.GetValue(Dialog)));
            Assert.NotEqual(0, Operation.CountObservedModels());

            Dialog.Dispose();

            Assert.All(Sections, section => Assert.Null(section.GetValue(Dialog)));
            Assert.Equal(0, Operation.CountObservedModels());
        }

        [Fact]
        public void LoadDefaultsBringsBackTheSavedValues()
        {
            Dialog.SaveDefaultsCommand.Execute(null);
            Dialog.Overcut.Overcut.Value = 3.0;
            // Subscribing after the 3.0 write means only the notices caused by loading are
            // recorded.
            List<string> raised = Notices.Raised(Dialog.Overcut.Overcut);

            Dialog.LoadDefaultsCommand.Execute(null);

            // Loading restores the saved 1.0 on both the host and the editor.
            Assert.Equal(1.0, Model->Overcut->Overcut->Value);
            Assert.Equal(1.0, Dialog.Overcut.Overcut.Value);
            Assert.Contains("Value", raised);
        }

        [Fact]
        public void OkAndCancelReachTheDialogResult()
        {
            Dialog.CancelCommand.Execute(null);
            Assert.False(Operation.DialogResult);
            Dialog.OKCommand.Execute(null);
            Assert.True(Operation.DialogResult);
        }

        [Fact]
        public void HelpReachesTheHost()
        {
            Dialog.HelpCommand.Execute(null);
            Assert.Equal(1, Operation.HelpRequests);
        }

        [Fact]
        public void MiscellaneousValuesSetToThePostsAndToTheOperationsValues()
        {
            IToolpathLatheMiscellaneousValues* values = Model->MiscellaneousValues;
            // Each reset copies the host's post arrays or default arrays into the editors.
            Dialog.MiscellaneousValuesOptions.SetToPostValuesCommand.Execute(null);
            Assert.Equal(values->PostIntegers[0], Dialog.MiscellaneousIntegers[0].Value);
            Assert.Equal(values->PostReals[1], Dialog.MiscellaneousReals[1].Value);

            Dialog.MiscellaneousValuesOptions.SetToOperationDefaultsCommand.Execute(null);
            Assert.Equal(values->DefaultIntegers[0], Dialog.MiscellaneousIntegers[0].Value);
            Assert.Equal(values->DefaultReals[1], Dialog.MiscellaneousReals[1].Value);
        }

        /// <summary>
        /// Case by case: a lathe using post coolant shows only the post coolant section, a lathe
        /// without it shows only the canned-text coolant section, and a mill-turn machine shows
        /// neither.
        /// </summary>
        [Theory]
        [InlineData(false, true, true, false)]
        [InlineData(false, false, false, true)]
        [InlineData(true, true, false, false)]
        public void CoolantSectionsFollowTheMachineAndThePost(bool millTurn, bool fromPost, bool coolantVisible, bool cannedTextVisible)
        {
            // Both flags are written straight to the native model, and the visibility properties
            // are read with no command run in between.
            Model->IsMillTurnMachine = millTurn;
            Model->IsUsingCoolantFromPost = fromPost;
            Assert.Equal(coolantVisible, Dialog.IsCoolantFromPostVisible);
            Assert.Equal(cannedTextVisible, Dialog.IsCannedTextCoolantVisible);
        }
    }
}
