/*
 * Declares two coolant view models: one for a single coolant state over a native editable integer,
 * and one holding a read-only collection of such states. Both override disposal in the two-path
 * style and reach the base from a finally. The state model's explicit path has nothing to run
 * before the base, while the reference model sets a one-shot disposed flag.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using MCCoreBase.Interop.Toolpath;

namespace ManagedUI.Interop
{
    public class CoolantStateReferenceViewModel : EquipmentSettingReferenceViewModel, IDisposable
    {
        /// <summary>
        /// The pointer goes to EquipmentSettingReferenceViewModel unchanged, and this class stores
        /// nothing of its own.
        /// </summary>
        public unsafe CoolantStateReferenceViewModel(IEditableInt* model) : base(model) { }

        /// <summary>
        /// Declaration order gives On 0, Off 1 and Ignore 2.
        /// </summary>
        public enum CoolantState
        {
            On,
            Off,
            Ignore
        }

        private bool m_IsDisposed;

        void Cleanup()
        {

        }

        void ReleaseUnsafeResources()
        {

        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // With an empty try, an explicit dispose has only base.Dispose(true) to run.
            if (disposing)
            {
                try
                {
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

    public class CoolantReferenceViewModel : CoolantReferenceViewModelBase, IDisposable
    {
        private ReadOnlyObservableCollection<CoolantStateReferenceViewModel> coolantStates;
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
        /// The collection is assigned from outside and stored without notification; Cleanup neither
        /// clears nor disposes the states.
        /// </summary>
        public ReadOnlyObservableCollection<CoolantStateReferenceViewModel> CoolantStates
        {
            get { return this.coolantStates; }

            set { this.coolantStates = value; }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Explicit disposal sets the flag in Cleanup, and the finally then reaches the base
            // even if that throws.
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
