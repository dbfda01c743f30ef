// Stand-in for WPF's ICollectionView (WindowsBase), which does not run here: only what our code
// names.
namespace System.ComponentModel
{
    public interface ICollectionView : System.Collections.IEnumerable
    {
    }
}
