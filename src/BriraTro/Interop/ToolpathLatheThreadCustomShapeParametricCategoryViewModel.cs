using System.Collections.Generic;
using System.Collections.ObjectModel;
using ManagedUI.Interop;

namespace BriraTro.Interop
{
    /// <summary>
    /// One shape category of the dialog: its name and the names of the presets saved in it.
    /// </summary>
    public class ToolpathLatheThreadCustomShapeParametricCategoryViewModel : ManagedViewModelBase
    {
        public ToolpathLatheThreadCustomShapeParametricCategoryViewModel(string name, IList<string> presets)
        {
            Name = name;
            Presets = new ReadOnlyCollection<string>(presets);
        }

        public string Name { get; }

        public ReadOnlyCollection<string> Presets { get; }
    }
}
