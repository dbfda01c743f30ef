/*
 * Exposes the five numeric dimensions of a native trapezoidal thread shape as
 * EditableDoubleViewModel children, each built from one native field in the constructor. Every
 * child property uses one setter pattern. A non-null assignment registers a destroyer with the
 * base, then the field is swapped, PropertyChanged is raised, and the replaced child is disposed
 * if it implements IDisposable. Disposal runs this class's flag step first and then the base. The
 * base's DestroyManagedState replays every registered destroyer with null, so each child is
 * cleared and disposed before the observer and native handles are released.
 */
namespace BriraTro.Interop
{
    using ManagedUI.Interop;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Windows;

    public class ToolpathLatheThreadCustomShapeParametricTrapezoidalViewModel : TrapezoidalNativeViewModelBase
    {
        /// <summary>
        /// The base constructor runs first, so the native handle and observer exist before any
        /// child is built. Each child is then seeded from one field read through the raw model
        /// pointer, which therefore has to point at a live native object.
        /// </summary>
        public unsafe ToolpathLatheThreadCustomShapeParametricTrapezoidalViewModel(IToolpathLatheThreadCustomShapeParametricTrapezoidal* model) : base(model)
        {
            TopRadius = new EditableDoubleViewModel(model->TopRadius);
            BottomRadius = new EditableDoubleViewModel(model->BottomRadius);
            DepthOfThread = new EditableDoubleViewModel(model->DepthOfThread);
            TopWidth = new EditableDoubleViewModel(model->TopWidth);
            BottomWidth = new EditableDoubleViewModel(model->BottomWidth);
        }

        /// <summary>
        /// This flag is private to this class and separate from the base's own disposed flag; only
        /// DestroyManagedState sets it.
        /// </summary>
        private bool m_IsDisposed;
        private EditableDoubleViewModel m_TopRadius;
        private EditableDoubleViewModel m_BottomRadius;
        private EditableDoubleViewModel m_DepthOfThread;
        private EditableDoubleViewModel m_TopWidth;
        private EditableDoubleViewModel m_BottomWidth;

        public EditableDoubleViewModel TopRadius
        {
            get
            {
                return this.m_TopRadius;
            }
            private set
            {
                // Assigning a non-null child adds one destroyer to the base list, and during
                // disposal that destroyer calls this setter with null. A null assignment adds
                // nothing, so the null replay never registers more destroyers.
                if (value != null)
                {
                    RegisterPropertyDestroyer(new Action<EditableDoubleViewModel>(newValue => this.TopRadius = newValue));
                }
                var original = this.m_TopRadius;
                // Assigning the same instance, or null over null, skips both the event and
                // disposal, so the null replay does nothing once a property is already cleared.
                if (!ReferenceEquals(original, value))
                {
                    // The old child is captured before the swap and disposed only after listeners
                    // are notified, so handlers reacting to the change still see a live old
                    // instance.
                    var originalLocalDisposable = original as IDisposable;
                    this.m_TopRadius = value;
                    this.RaisePropertyChanged("TopRadius");
                    if (originalLocalDisposable != null)
                    {
                        originalLocalDisposable.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        public EditableDoubleViewModel BottomRadius
        {
            get
            {
                return this.m_BottomRadius;
            }
            private set
            {
                if (value != null)
                {
                    RegisterPropertyDestroyer(new Action<EditableDoubleViewModel>(newValue => this.BottomRadius = newValue));
                }
                var original = this.m_BottomRadius;
                if (!ReferenceEquals(original, value))
                {
                    var originalLocalDisposable = original as IDisposable;
                    this.m_BottomRadius = value;
                    this.RaisePropertyChanged("BottomRadius");
                    if (originalLocalDisposable != null)
                    {
                        originalLocalDisposable.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        public EditableDoubleViewModel DepthOfThread
        {
            get
            {
                return this.m_DepthOfThread;
            }
            private set
            {
                if (value != null)
                {
                    RegisterPropertyDestroyer(new Action<EditableDoubleViewModel>(newValue => this.DepthOfThread = newValue));
                }
                var original = this.m_DepthOfThread;
                if (!ReferenceEquals(original, value))
                {
                    var originalLocalDisposable = original as IDisposable;
                    this.m_DepthOfThread = value;
                    // Because the event is raised before disposal, a listener that reads
                    // DepthOfThread during the event gets the new child, which is null during
                    // teardown.
                    this.RaisePropertyChanged("DepthOfThread");
                    if (originalLocalDisposable != null)
                    {
                        originalLocalDisposable.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        public EditableDoubleViewModel TopWidth
        {
            get
            {
                return this.m_TopWidth;
            }
            private set
            {
                if (value != null)
                {
                    RegisterPropertyDestroyer(new Action<EditableDoubleViewModel>(newValue => this.TopWidth = newValue));
                }
                var original = this.m_TopWidth;
                if (!ReferenceEquals(original, value))
                {
                    var originalLocalDisposable = original as IDisposable;
                    this.m_TopWidth = value;
                    this.RaisePropertyChanged("TopWidth");
                    if (originalLocalDisposable != null)
                    {
                        originalLocalDisposable.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        public EditableDoubleViewModel BottomWidth
        {
            get
            {
                return this.m_BottomWidth;
            }
            private set
            {
                if (value != null)
                {
                    // Example: setting BottomWidth to child A and then child B disposes A at the
                    // second swap and registers two destroyers. At disposal the first destroyer
                    // nulls and disposes B, and the second finds null already stored and does
                    // nothing.
                    RegisterPropertyDestroyer(new Action<EditableDoubleViewModel>(newValue => this.BottomWidth = newValue));
                }
                var original = this.m_BottomWidth;
                if (!ReferenceEquals(original, value))
                {
                    var originalLocalDisposable = original as IDisposable;
                    this.m_BottomWidth = value;
                    this.RaisePropertyChanged("BottomWidth");
                    if (originalLocalDisposable != null)
                    {
                        originalLocalDisposable.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// With disposing false the try is empty and only base.Dispose(false) runs, and that
        /// releases nothing in the base. With true, the local flag is set first, and
        /// base.Dispose(true) sits in finally so the children and native handles are torn down even
        /// if the local step throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (!disposing)
            {
                try
                {
                }
                finally
                {
                    base.Dispose(false);
                }
            }
            else
            {
                try
                {
                    this.DestroyManagedState();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Only marks this instance disposed and releases nothing itself; the children are cleared
        /// by the base's destroyer replay.
        /// </summary>
        private void DestroyManagedState()
        {
            if (!this.m_IsDisposed)
            {
                this.m_IsDisposed = true;
            }
        }
    }
}
