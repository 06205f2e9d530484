/// <summary>
/// Base for AI states: sets stateID for lookup, runs Update each tick, and has optional enter and
/// leave hooks.
/// </summary>
public abstract class FSMState
{
    protected StateID stateID;

    public StateID ID
    {
        get { return stateID; }
    }

    public virtual void DoBeforeEntering()
    {
    }

    public virtual void DoBeforeLeaving()
    {
    }

    public abstract void Update();
}
