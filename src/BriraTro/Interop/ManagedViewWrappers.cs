/*
 * Wraps two native lathe models as WPF view models: the thread custom conditions and the stock to
 * leave. Each constructor reads the native model's sub-objects through the pointer it is given. It
 * wraps each one in an editable child view model and assigns it through a private setter. Every
 * setter follows the same steps: a non-null value registers a callback with the base class that
 * later reassigns the property to null, then the field is swapped, PropertyChanged is raised and
 * the replaced child is disposed. When NativeStockViewModelBase releases its resources it runs
 * those callbacks with null, so each child is released through its own setter.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace BriraTro.Interop
{
  using ManagedUI.Interop;
  using GC = System.GC;

  /// <summary>
  /// View model for the custom thread conditions; it owns eight editable children and one command,
  /// all created in the constructor from the native model pointer.
  /// </summary>
  public class ToolpathLatheThreadCustomConditionsViewModel : ThreadConditionsViewModelBase
  {
    /// <summary>
    /// base(model) runs before this body, so any state the Register helpers rely on already exists
    /// when the setters below call them; the model pointer is dereferenced once per member and must
    /// point at a live native object.
    /// </summary>
    public unsafe ToolpathLatheThreadCustomConditionsViewModel(IToolpathLatheThreadCustomConditions* model) : base(model)
    {
      ApplyConditionsTo = new EditablePassMethodViewModel(model->ApplyConditionsTo);
      UseNumberOfRoughPasses = new EditableBoolViewModel(model->UseNumberOfRoughPasses);
      NumberOfRoughPasses = new EditableIntViewModel(model->NumberOfRoughPasses);
      IsInspectingEachCutDepth = new EditableBoolViewModel(model->IsInspectingEachCutDepth);
      UseNumberOfFinishPasses = new EditableBoolViewModel(model->UseNumberOfFinishPasses);
      NumberOfFinishPasses = new EditableIntViewModel(model->NumberOfFinishPasses);
      IsInspectingBetweenRoughAndFinish = new EditableBoolViewModel(model->IsInspectingBetweenRoughAndFinish);
      IsInspectingEndOfOperation = new EditableBoolViewModel(model->IsInspectingEndOfOperation);
      // The command parameter is cast to string, so a non-string parameter throws
      // InvalidCastException before any parsing happens.
      EnumApplyConditionsToCommand = new ManagedUI.Shared.DelegateCommand(value => OnEnumApplyConditionsToCommand((string)value));
    }

    /// <summary>
    /// Marks that Dispose(true) has run at this level of the hierarchy.
    /// </summary>
    private bool m_IsDisposed;

    private ICommand m_EnumApplyConditionsToCommand;

    /// <summary>
    /// Backing fields for the child view models; each one is replaced only through its property
    /// setter, which is where the old child gets disposed.
    /// </summary>
    private EditablePassMethodViewModel m_ApplyConditionsTo;

    private EditableBoolViewModel m_UseNumberOfRoughPasses;

    private EditableIntViewModel m_NumberOfRoughPasses;

    private EditableBoolViewModel m_IsInspectingEachCutDepth;

    private EditableBoolViewModel m_UseNumberOfFinishPasses;

    private EditableIntViewModel m_NumberOfFinishPasses;

    private EditableBoolViewModel m_IsInspectingBetweenRoughAndFinish;

    private EditableBoolViewModel m_IsInspectingEndOfOperation;

    [DisplayName("EnumApplyConditionsTo")]
    public ICommand EnumApplyConditionsToCommand
    {
      get { return m_EnumApplyConditionsToCommand; }
      private set {
        // Only a non-null value registers a reset callback. The callback assigns through this same
        // setter, so when it is later called with null it clears the field without registering
        // again.
        if (value != null)
        {
          RegisterCommandDestroyer(command => EnumApplyConditionsToCommand = command);
        }
        // Reference comparison: assigning the instance already held skips both the notification
        // and the disposal of the current command.
        if (m_EnumApplyConditionsToCommand != value)
        {
          ICommand previous = m_EnumApplyConditionsToCommand;
          m_EnumApplyConditionsToCommand = value;
          // Listeners are told before the old command is disposed, so a listener that reads the
          // property during the event gets the new command.
          RaisePropertyChanged("EnumApplyConditionsToCommand");
          // ICommand does not require IDisposable, so the old command is disposed only if it
          // happens to implement it.
          IDisposable disposable = previous as IDisposable;
          if (disposable != null)
          {
            disposable.Dispose();
          }
        }
        // Keeps this instance reachable until the setter ends, so a finalizer cannot release
        // native state partway through the assignment.
        GC.KeepAlive(this);
      }
    }

    public EditablePassMethodViewModel ApplyConditionsTo
    {
      get { return m_ApplyConditionsTo; }
      private set {
        if (value != null)
        {
          // Same pattern as the command setter, but registered through the pass-method helper, and
          // the old child is always a view model that can be disposed directly.
          RegisterPassMethodDestroyer(viewModel => ApplyConditionsTo = viewModel);
        }
        if (m_ApplyConditionsTo != value)
        {
          EditablePassMethodViewModel previous = m_ApplyConditionsTo;
          m_ApplyConditionsTo = value;
          RaisePropertyChanged("ApplyConditionsTo");
          if (previous != null)
          {
            previous.Dispose();
          }
        }
        GC.KeepAlive(this);
      }
    }

    public EditableBoolViewModel UseNumberOfRoughPasses
    {
      get { return m_UseNumberOfRoughPasses; }
      private set {
        if (value != null)
        {
          // Bool children register through RegisterBoolDestroyer; a later call with null clears
          // this property and disposes the old child once.
          RegisterBoolDestroyer(viewModel => UseNumberOfRoughPasses = viewModel);
        }
        if (m_UseNumberOfRoughPasses != value)
        {
          EditableBoolViewModel previous = m_UseNumberOfRoughPasses;
          m_UseNumberOfRoughPasses = value;
          RaisePropertyChanged("UseNumberOfRoughPasses");
          if (previous != null)
          {
            previous.Dispose();
          }
        }
        GC.KeepAlive(this);
      }
    }

    public EditableIntViewModel NumberOfRoughPasses
    {
      get { return m_NumberOfRoughPasses; }
      private set {
        if (value != null)
        {
          // Int children use RegisterIntDestroyer; otherwise the swap, notify, dispose order
          // matches the other setters.
          RegisterIntDestroyer(viewModel => NumberOfRoughPasses = viewModel);
        }
        if (m_NumberOfRoughPasses != value)
        {
          EditableIntViewModel previous = m_NumberOfRoughPasses;
          m_NumberOfRoughPasses = value;
          RaisePropertyChanged("NumberOfRoughPasses");
          if (previous != null)
          {
            previous.Dispose();
          }
        }
        GC.KeepAlive(this);
      }
    }

    public EditableBoolViewModel IsInspectingEachCutDepth
    {
      get { return m_IsInspectingEachCutDepth; }
      private set {
        if (value != null)
        {
          RegisterBoolDestroyer(viewModel => IsInspectingEachCutDepth = viewModel);
        }
        if (m_IsInspectingEachCutDepth != value)
        {
          EditableBoolViewModel previous = m_IsInspectingEachCutDepth;
          m_IsInspectingEachCutDepth = value;
          RaisePropertyChanged("IsInspectingEachCutDepth");
          if (previous != null)
          {
            previous.Dispose();
          }
        }
        GC.KeepAlive(this);
      }
    }

    public EditableBoolViewModel UseNumberOfFinishPasses
    {
      get { return m_UseNumberOfFinishPasses; }
      private set {
        if (value != null)
        {
          RegisterBoolDestroyer(viewModel => UseNumberOfFinishPasses = viewModel);
        }
        if (m_UseNumberOfFinishPasses != value)
        {
          EditableBoolViewModel previous = m_UseNumberOfFinishPasses;
          m_UseNumberOfFinishPasses = value;
          RaisePropertyChanged("UseNumberOfFinishPasses");
          if (previous != null)
          {
            previous.Dispose();
          }
        }
        GC.KeepAlive(this);
      }
    }

    public EditableIntViewModel NumberOfFinishPasses
    {
      get { return m_NumberOfFinishPasses; }
      private set {
        if (value != null)
        {
          RegisterIntDestroyer(viewModel => NumberOfFinishPasses = viewModel);
        }
        if (m_NumberOfFinishPasses != value)
        {
          EditableIntViewModel previous = m_NumberOfFinishPasses;
          m_NumberOfFinishPasses = value;
          RaisePropertyChanged("NumberOfFinishPasses");
          if (previous != null)
          {
            previous.Dispose();
          }
        }
        GC.KeepAlive(this);
      }
    }

    public EditableBoolViewModel IsInspectingBetweenRoughAndFinish
    {
      get { return m_IsInspectingBetweenRoughAndFinish; }
      private set {
        if (value != null)
        {
          RegisterBoolDestroyer(viewModel => IsInspectingBetweenRoughAndFinish = viewModel);
        }
        if (m_IsInspectingBetweenRoughAndFinish != value)
        {
          EditableBoolViewModel previous = m_IsInspectingBetweenRoughAndFinish;
          m_IsInspectingBetweenRoughAndFinish = value;
          RaisePropertyChanged("IsInspectingBetweenRoughAndFinish");
          if (previous != null)
          {
            previous.Dispose();
          }
        }
        GC.KeepAlive(this);
      }
    }

    public EditableBoolViewModel IsInspectingEndOfOperation
    {
      get { return m_IsInspectingEndOfOperation; }
      private set {
        if (value != null)
        {
          RegisterBoolDestroyer(viewModel => IsInspectingEndOfOperation = viewModel);
        }
        if (m_IsInspectingEndOfOperation != value)
        {
          EditableBoolViewModel previous = m_IsInspectingEndOfOperation;
          m_IsInspectingEndOfOperation = value;
          RaisePropertyChanged("IsInspectingEndOfOperation");
          if (previous != null)
          {
            previous.Dispose();
          }
        }
        GC.KeepAlive(this);
      }
    }

    /// <summary>
    /// Turns the command's string into a PassMethod and writes it into the pass-method child. For
    /// example "Finish" parses to 1, which AssignableEnumViewModel.Value stores in the native model
    /// as the int 1.
    /// </summary>
    private void OnEnumApplyConditionsToCommand(string value)
    {
      // Reads the field directly; once teardown has reset it to null, the assignment below throws
      // NullReferenceException.
      EditablePassMethodViewModel applyConditionsTo = m_ApplyConditionsTo;
      // Enum.Parse is case-sensitive here and also accepts numeric text: "2" gives Both, and "7"
      // gives an unnamed value 7 without error. An unknown name throws ArgumentException, and null
      // throws ArgumentNullException.
      PassMethod passMethod = (PassMethod)Enum.Parse(typeof(PassMethod), value);
      applyConditionsTo.Value = passMethod;
      GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
          if (!m_IsDisposed)
          {
            m_IsDisposed = true;
          }
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        base.Dispose(false);
      }
    }

    /// <summary>
    /// Binds AssignableEnumViewModel to the pass-method native interface; value access and the
    /// AssignValue command both come from the base.
    /// </summary>
    public class EditablePassMethodViewModel : AssignableEnumViewModel
    {
      public unsafe EditablePassMethodViewModel(IToolpathLatheThreadCustomConditions.IEditablePassMethod* model) : base(model) { }

      private bool m_IsDisposed;

      [HandleProcessCorruptedStateExceptions]
      protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
        if (disposing)
        {
          try
          {
            if (!m_IsDisposed)
            {
              m_IsDisposed = true;
            }
          }
          finally
          {
            base.Dispose(true);
          }
        }
        else
        {
          base.Dispose(false);
        }
      }
    }

    /// <summary>
    /// These numbers are the ints stored in the native model. AssignableEnumViewModel.Value casts
    /// between the two with no range check, so a native 3 reads back as an unnamed PassMethod.
    /// </summary>
    public enum PassMethod
    {
      Rough = 0,
      Finish = 1,
      Both = 2,
    }
  }

  /// <summary>
  /// View model for the stock to leave: double editors for X and Z and a lock flag, each wrapped
  /// from the native model.
  /// </summary>
  public class ToolpathLatheStockToLeaveViewModel : NativeStockViewModelBase
  {
    /// <summary>
    /// Each setter adds a null-reset callback to NativeStockViewModelBase's list in assignment
    /// order, so teardown clears X, then Z, then IsLocked.
    /// </summary>
    public unsafe ToolpathLatheStockToLeaveViewModel(IToolpathLatheStockToLeave* model) : base(model)
    {
      X = new EditableDoubleViewModel(model->X);
      Z = new EditableDoubleViewModel(model->Z);
      IsLocked = new EditableBoolViewModel(model->IsLocked);
    }

    private bool m_IsDisposed;

    private EditableDoubleViewModel m_X;

    private EditableDoubleViewModel m_Z;

    private EditableBoolViewModel m_IsLocked;

    public EditableDoubleViewModel X
    {
      get { return m_X; }
      private set {
        // The null check matters during teardown. ReleaseResources walks the callback list with a
        // List enumerator, and adding to the list during that walk would make the enumerator
        // throw, so a null call only clears the field and disposes the old child.
        if (value != null)
        {
          RegisterDoubleDestroyer(viewModel => X = viewModel);
        }
        // A second non-null assignment registers a second callback. At teardown the first callback
        // clears the field, and the second then finds m_X already null and returns without
        // disposing anything.
        if (m_X != value)
        {
          EditableDoubleViewModel previous = m_X;
          m_X = value;
          RaisePropertyChanged("X");
          if (previous != null)
          {
            previous.Dispose();
          }
        }
        // As in the other setters, this keeps the view model alive until the swap and notification
        // have finished.
        GC.KeepAlive(this);
      }
    }

    public EditableDoubleViewModel Z
    {
      get { return m_Z; }
      private set {
        if (value != null)
        {
          RegisterDoubleDestroyer(viewModel => Z = viewModel);
        }
        if (m_Z != value)
        {
          EditableDoubleViewModel previous = m_Z;
          m_Z = value;
          RaisePropertyChanged("Z");
          if (previous != null)
          {
            previous.Dispose();
          }
        }
        GC.KeepAlive(this);
      }
    }

    public EditableBoolViewModel IsLocked
    {
      get { return m_IsLocked; }
      private set {
        if (value != null)
        {
          RegisterBoolDestroyer(viewModel => IsLocked = viewModel);
        }
        if (m_IsLocked != value)
        {
          EditableBoolViewModel previous = m_IsLocked;
          m_IsLocked = value;
          RaisePropertyChanged("IsLocked");
          if (previous != null)
          {
            previous.Dispose();
          }
        }
        GC.KeepAlive(this);
      }
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
          if (!m_IsDisposed)
          {
            m_IsDisposed = true;
          }
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        base.Dispose(false);
      }
    }
  }
}
