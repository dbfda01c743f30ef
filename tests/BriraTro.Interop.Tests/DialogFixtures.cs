using System;
using System.Collections.Generic;
using System.ComponentModel;
using BriraTro.Interop;
using BriraTro.Interop.Toolpath.BAxis;

namespace BriraTro.Interop.Tests
{
    public static class Notices
    {
        /// <summary>The names of the PropertyChanged notices that source raises from now on.</summary>
        public static List<string> Raised(INotifyPropertyChanged source)
        {
            List<string> names = new List<string>();
            source.PropertyChanged += (sender, e) => names.Add(e.PropertyName);
            return names;
        }
    }

    /// <summary>Opens the custom thread dialog over a new operation, as the host does.</summary>
    public unsafe class ThreadDialogTest : IDisposable
    {
        protected readonly HostOperation Operation = HostOperation.CreateCustomThread();
        protected readonly ToolpathLatheThreadCustomManagerViewModel Dialog;

        protected ThreadDialogTest()
        {
            Dialog = new ToolpathLatheThreadCustomManagerViewModel(Operation.ThreadManager);
        }

        protected IToolpathLatheThreadCustomManager* Model => Operation.ThreadManager;

        public void Dispose()
        {
            Dialog.Dispose();
            Operation.Dispose();
        }
    }

    /// <summary>Opens the B-axis contour dialog over a new operation, as the host does.</summary>
    public unsafe class BAxisDialogTest : IDisposable
    {
        protected readonly HostOperation Operation = HostOperation.CreateBAxis();
        protected readonly ToolpathLatheBAxisManagerViewModel Dialog;

        protected BAxisDialogTest()
        {
            Dialog = new ToolpathLatheBAxisManagerViewModel(Operation.BAxisManager);
        }

        protected IToolpathLatheBAxisManager* Model => Operation.BAxisManager;

        public void Dispose()
        {
            Dialog.Dispose();
            Operation.Dispose();
        }
    }
}
