/*
 * Builds editable view models for a lathe comment operation's text and output flag from a native
 * comment interface, and disposes both children on explicit disposal. The pointer is read only in
 * the constructor, and this class keeps no pointer of its own. Afterwards the two child view
 * models carry the native fields.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ManagedUI.Interop;

namespace BriraTro.Interop
{
    public class ToolpathLatheCommentViewModel : ToolpathLatheOperationViewModel, IDisposable
    {
        public unsafe ToolpathLatheCommentViewModel(IToolpathLatheComment* model)
        {
            Comment = new EditableStringViewModel(model->Comment);
            OutputComment = new EditableBoolViewModel(model->OutputComment);
        }

        private EditableBoolViewModel outputComment;
        private EditableStringViewModel comment;
        private bool m_IsDisposed;

        void Cleanup()
        {
            if (m_IsDisposed) return;

            // The flag is set before the children are disposed, so a later call returns early even
            // if a child's Dispose threw.
            m_IsDisposed = true;

            // The null checks cover properties that were cleared or replaced with null through
            // their public setters.
            if (outputComment != null)
            {
                outputComment.Dispose();
            }
            if (comment != null)
            {
                comment.Dispose();
            }
        }

        void ReleaseUnsafeResources()
        {

        }

        public EditableBoolViewModel OutputComment
        {
            get { return this.outputComment; }

            // Assigning a new value does not dispose the old one; only the instance held when
            // Cleanup runs is disposed.
            set { this.outputComment = value; }
        }

        public EditableStringViewModel Comment
        {
            get { return this.comment; }

            set { this.comment = value; }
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
