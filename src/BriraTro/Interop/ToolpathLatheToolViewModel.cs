/*
 * Presents a lathe operation's tool choice: the tool slot, the list of lathe tool references and
 * five commands that drive the native tool interface. Three of the commands change the native
 * tools, then rebuild LatheToolReferences from the fresh tool count and notify the view. The edit
 * and insert-definition commands just call through. Every command setter swaps the field, raises a
 * change notification and then disposes the replaced command.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;
using ManagedUI.Interop;

namespace BriraTro.Interop
{
    public class ToolpathLatheToolViewModel : ToolpathToolViewModelBase, IDisposable
    {
        public unsafe ToolpathLatheToolViewModel(IToolpathLatheTool* model)
        {
            ToolSlot = Own(new EditableIntViewModel(model->ToolSlot));
            // The list is sized from the native tool count and rebuilt only by the three commands
            // below.
            LatheToolReferences = NewItems<LatheToolReferenceViewModel>(model->ToolCount);
            // Each lambda keeps the native pointer, so the native tool object must stay valid for
            // as long as any of these commands can run.
            SelectLibraryToolCommand = new ManagedUI.Shared.DelegateCommand(value =>
            {
                model->SelectLibraryTool();
                // The count is read after the native call, so a count that moves from 2 to 3
                // yields NewItems(3). The explicit notification is needed because the setter
                // raises none.
                LatheToolReferences = NewItems<LatheToolReferenceViewModel>(model->ToolCount);
                RaisePropertyChanged("LatheToolReferences");
            });
            CreateNew3DToolCommand = new ManagedUI.Shared.DelegateCommand(value =>
            {
                model->CreateNew3DTool();
                LatheToolReferences = NewItems<LatheToolReferenceViewModel>(model->ToolCount);
                RaisePropertyChanged("LatheToolReferences");
            });
            CreateNewToolCommand = new ManagedUI.Shared.DelegateCommand(value =>
            {
                model->CreateNewTool();
                LatheToolReferences = NewItems<LatheToolReferenceViewModel>(model->ToolCount);
                RaisePropertyChanged("LatheToolReferences");
            });
            // These two call through without rebuilding LatheToolReferences or raising any
            // notification.
            EditToolCommand = new ManagedUI.Shared.DelegateCommand(value => model->EditTool());
            SelectInsertDefinitionCommand = new ManagedUI.Shared.DelegateCommand(value => model->SelectInsertDefinition());
        }

        private ICommand m_SelectLibraryToolCommand;
        private ICommand m_CreateNew3DToolCommand;
        private ICommand m_CreateNewToolCommand;
        private ICommand m_EditToolCommand;
        private ICommand m_SelectInsertDefinitionCommand;
        private EditableIntViewModel toolSlot;
        private ReadOnlyObservableCollection<LatheToolReferenceViewModel> latheToolReferences;
        private bool m_IsDisposed;

        /// <summary>
        /// The commands are released through their setters; the base releases ToolSlot.
        /// </summary>
        void Cleanup()
        {
            // On a second call this returns early and leaves the already-null commands alone.
            if (m_IsDisposed) return;

            SelectLibraryToolCommand = null;
            CreateNew3DToolCommand = null;
            CreateNewToolCommand = null;
            EditToolCommand = null;
            SelectInsertDefinitionCommand = null;
            // The flag is set last, so if disposing a command throws, a later call repeats the
            // nulling. Commands that are already null compare equal to null and are skipped.
            m_IsDisposed = true;
        }

        void ReleaseUnsafeResources()
        {

        }

        public ICommand SelectLibraryToolCommand
        {
            get { return m_SelectLibraryToolCommand; }
            set
            {
                // This is a reference comparison, so assigning the command already held does
                // nothing and does not dispose it.
                if (m_SelectLibraryToolCommand != value)
                {
                    ICommand disposeMe = m_SelectLibraryToolCommand;
                    m_SelectLibraryToolCommand = value;
                    
                    // Listeners are told about the new command before the old one is disposed.
                    RaisePropertyChanged("SelectLibraryToolCommand");
                    (disposeMe as IDisposable)?.Dispose();
                }
            }
        }

        /// <summary>
        /// This uses the same compare, swap, notify, then dispose sequence as
        /// SelectLibraryToolCommand.
        /// </summary>
        public ICommand CreateNew3DToolCommand
        {
            get { return m_CreateNew3DToolCommand; }
            set
            {
                if (m_CreateNew3DToolCommand != value)
                {
                    ICommand disposeMe = m_CreateNew3DToolCommand;
                    m_CreateNew3DToolCommand = value;
                    
                    RaisePropertyChanged("CreateNew3DToolCommand");
                    (disposeMe as IDisposable)?.Dispose();
                }
            }
        }

        /// <summary>
        /// This follows the same sequence: compare, swap, notify, then dispose the old command.
        /// </summary>
        public ICommand CreateNewToolCommand
        {
            get { return m_CreateNewToolCommand; }
            set
            {
                if (m_CreateNewToolCommand != value)
                {
                    ICommand disposeMe = m_CreateNewToolCommand;
                    m_CreateNewToolCommand = value;
                    
                    RaisePropertyChanged("CreateNewToolCommand");
                    (disposeMe as IDisposable)?.Dispose();
                }
            }
        }

        /// <summary>
        /// This uses the same swap-then-dispose order, so bindings move to the new command before
        /// the old one is released.
        /// </summary>
        public ICommand EditToolCommand
        {
            get { return m_EditToolCommand; }
            set
            {
                if (m_EditToolCommand != value)
                {
                    ICommand disposeMe = m_EditToolCommand;
                    m_EditToolCommand = value;
                    
                    RaisePropertyChanged("EditToolCommand");
                    (disposeMe as IDisposable)?.Dispose();
                }
            }
        }

        /// <summary>
        /// Assigning the held command again is a no-op here too, so it is not disposed.
        /// </summary>
        public ICommand SelectInsertDefinitionCommand
        {
            get { return m_SelectInsertDefinitionCommand; }
            set
            {
                if (m_SelectInsertDefinitionCommand != value)
                {
                    ICommand disposeMe = m_SelectInsertDefinitionCommand;
                    m_SelectInsertDefinitionCommand = value;
                    
                    RaisePropertyChanged("SelectInsertDefinitionCommand");
                    (disposeMe as IDisposable)?.Dispose();
                }
            }
        }

        public EditableIntViewModel ToolSlot
        {
            get { return this.toolSlot; }

            // This is a plain setter: it raises no notification and does not dispose the previous
            // slot view model.
            set { this.toolSlot = value; }
        }

        public ReadOnlyObservableCollection<LatheToolReferenceViewModel> LatheToolReferences
        {
            get { return this.latheToolReferences; }

            // The setter raises no notification; the three rebuilding commands raise it themselves
            // after assigning.
            set { this.latheToolReferences = value; }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Cleanup runs first on an explicit dispose, and the finally still reaches
            // base.Dispose(true) if it throws.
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
