// Stand-in for the host program's managed library (MCCoreBase.Interop.Chaining): only the members
// that our code calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MCCoreBase.Interop.Chaining
{
    /// <summary>The chains of an operation, by name.</summary>
    public class ChainReferenceViewModelCollection : ReadOnlyObservableCollection<string>, IDisposable
    {
        public ChainReferenceViewModelCollection(IList<string> chainNames) : base(new ObservableCollection<string>(chainNames))
        {
        }

        public void Dispose()
        {
        }
    }
}
