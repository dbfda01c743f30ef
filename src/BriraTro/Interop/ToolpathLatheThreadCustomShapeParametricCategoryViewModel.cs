using ManagedUI.Interop;

namespace BriraTro.Interop
{
    /// <summary>
    /// One shape category of the dialog: its name, which follows the host's category.
    /// </summary>
    public class ToolpathLatheThreadCustomShapeParametricCategoryViewModel : ManagedViewModelBase
    {
        private string m_Name;

        public ToolpathLatheThreadCustomShapeParametricCategoryViewModel(string name)
        {
            m_Name = name;
        }

        public string Name
        {
            get { return m_Name; }
            set
            {
                m_Name = value;
                RaisePropertyChanged("Name");
            }
        }
    }
}
