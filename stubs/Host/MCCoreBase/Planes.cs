// Stand-in for the host program's managed library (MCCoreBase.Interop.Planes): only the members
// that our code calls.
using System.Collections.Generic;
using MCCoreBase.Interop.Toolpath;

namespace MCCoreBase.Interop.Planes
{
    public abstract class PlaneReferenceViewModelBase : HostViewModel
    {
    }

    public class PlaneReferenceViewModelCollection : HostViewModelCollection<PlaneReferenceViewModelBase>
    {
        public PlaneReferenceViewModelCollection(IList<PlaneReferenceViewModelBase> items) : base(items) { }
    }
}
