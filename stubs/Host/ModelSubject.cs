// Stand-in for the host program: the host's observer protocol, not the host itself.
// Every host model starts with a ModelSubject, so an observer can attach to any model.

public unsafe struct IModelObserver
{
    public delegate*<IModelObserver*, void> ModelChanged;
}

public unsafe struct ModelSubject
{
    public IModelObserver* Observer;

    public void Notify()
    {
        if (Observer != null)
            Observer->ModelChanged(Observer);
    }
}
