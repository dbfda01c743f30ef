/*
 * Exposes a lathe toolpath's axis combinations as a read-only collection created once from the
 * native count. The pointer is used only inside the constructor. Disposal follows the shared
 * pattern: a one-shot flag on explicit dispose, the empty unsafe hook on finalization, and the
 * base reached from a finally in both cases.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ManagedUI.Interop;
using MCCoreBase.Interop.Toolpath;

namespace BriraTro.Interop
{
    public class ToolpathLatheAxisCombinationViewModel : ToolpathAxisCombinationViewModel, IDisposable
    {
        /// <summary>
        /// The pointer is read only here and not stored, so it needs to be valid only during
        /// construction.
        /// </summary>
        public unsafe ToolpathLatheAxisCombinationViewModel(IToolpathLatheAxisCombination* model)
        {
            // The collection is built once and nothing here refreshes it, so a later change in the
            // native count is not picked up.
            AxisCombinations = ManagedViewModelBase.NewItems<AxisCombinationReferenceViewModel>(model->Count);
        }

        private ReadOnlyObservableCollection<AxisCombinationReferenceViewModel> axisCombinations;
        private bool m_IsDisposed;

        void Cleanup()
        {
            if (m_IsDisposed) return;

            m_IsDisposed = true;
        }

        void ReleaseUnsafeResources()
        {

        }

        /// <summary>
        /// The setter raises no change notification.
        /// </summary>
        public ReadOnlyObservableCollection<AxisCombinationReferenceViewModel> AxisCombinations
        {
            get { return this.axisCombinations; }

            set { this.axisCombinations = value; }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Cleanup();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                try
                {
                    ReleaseUnsafeResources();
                }
                finally
                {
                    base.Dispose(false);
                }
        }
    }
}
