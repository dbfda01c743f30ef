/*
 * Presents a lathe toolpath's canned text entries and their options to the UI, building them from
 * counts read through a native interface pointer. The constructor fills both collections and the
 * NC location list. It then creates add and remove commands whose lambdas keep the pointer, change
 * the native list and rebuild CannedText so the view sees the new count. The setters store values
 * without notification, so each command raises the change itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;
using ManagedUI.Interop;

namespace BriraTro.Interop
{
    public class ToolpathCannedTextViewModel : ToolpathCannedTextViewModelBase, IDisposable
    {
        public unsafe ToolpathCannedTextViewModel(IToolpathLatheCannedText* model)
        {
            // Enum.GetValues yields the values in declaration order, so the list is Before, With,
            // After.
            m_NCLocations = (CannedTextReferenceViewModel.NCLocation[])Enum.GetValues(typeof(CannedTextReferenceViewModel.NCLocation));
            CannedText = NewItems<CannedTextReferenceViewModel>(model->Count);
            // The options collection is built once here, and neither command rebuilds it.
            CannedTextOptions = NewItems<CannedTextOptionReferenceViewModel>(model->OptionCount);
            AddCannedTextCommand = new ManagedUI.Shared.DelegateCommand(value =>
            {
                model->AddCannedText();
                // The collection is replaced rather than edited. If Count goes from 2 to 3,
                // NewItems gets 3, and the explicit notification is what makes bindings reread the
                // property.
                CannedText = NewItems<CannedTextReferenceViewModel>(model->Count);
                RaisePropertyChanged("CannedText");
            });
            RemoveCannedTextCommand = new ManagedUI.Shared.DelegateCommand(value =>
            {
                // This follows the same rebuild-and-notify sequence as adding, reading Count after
                // the native removal.
                model->RemoveCannedText();
                CannedText = NewItems<CannedTextReferenceViewModel>(model->Count);
                RaisePropertyChanged("CannedText");
            });
        }

        private ICommand addCannedTextCommand;
        private ICommand removeCannedTextCommand;
        private ReadOnlyObservableCollection<CannedTextReferenceViewModel> cannedText;
        private ICollectionView cannedTextCollectionView;
        private ReadOnlyObservableCollection<CannedTextOptionReferenceViewModel> cannedTextOptions;
        private bool m_IsDisposed;
        private IEnumerable<CannedTextReferenceViewModel.NCLocation> m_NCLocations;

        /// <summary>
        /// The commands are disposed here. The canned text collections and the view are not, so
        /// whoever supplies them must release them.
        /// </summary>
        void Cleanup()
        {
            // A second call returns here, so each command is disposed at most once.
            if (m_IsDisposed) return;

            (addCannedTextCommand as IDisposable)?.Dispose();
            (removeCannedTextCommand as IDisposable)?.Dispose();
            m_IsDisposed = true;
        }

        void ReleaseUnsafeResources()
        {

        }

        /// <summary>
        /// The setter replaces the field without disposing the previous command, so Cleanup
        /// disposes only whichever command is held when it runs.
        /// </summary>
        public ICommand AddCannedTextCommand
        {
            get { return this.addCannedTextCommand; }

            set { this.addCannedTextCommand = value; }
        }

        public ICommand RemoveCannedTextCommand
        {
            get { return this.removeCannedTextCommand; }

            set { this.removeCannedTextCommand = value; }
        }

        public IEnumerable<CannedTextReferenceViewModel.NCLocation> NCLocations
        {
            get { return m_NCLocations; }
        }

        public ReadOnlyObservableCollection<CannedTextReferenceViewModel> CannedText
        {
            get { return this.cannedText; }

            set { this.cannedText = value; }
        }

        /// <summary>
        /// Nothing in this class assigns the view, so it stays null unless it is set from outside.
        /// </summary>
        public ICollectionView CannedTextCollectionView
        {
            get { return this.cannedTextCollectionView; }

            set { this.cannedTextCollectionView = value; }
        }

        public ReadOnlyObservableCollection<CannedTextOptionReferenceViewModel> CannedTextOptions
        {
            get { return this.cannedTextOptions; }

            set { this.cannedTextOptions = value; }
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
