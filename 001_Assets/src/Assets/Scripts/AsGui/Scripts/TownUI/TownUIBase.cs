using System.Collections.Generic;

// Base of the town screen: panels opened over it push a state (which bars stay usable) and pop it when they close.
public class TownUIBase : Panel
{
    public enum State
    {
        Bar_Menu_DisableTask,   // top bar and menu stay, the task area is off
        Bar_DisableMenu,        // top bar only
    }

    protected List<State> _states = new List<State>();

    public virtual void PushState(State state)
    {
        _states.Add(state);
        _UpdateState();
    }

    // Takes off the latest push of that state.
    public virtual void PopState(State state)
    {
        int index = _states.LastIndexOf(state);
        if (index >= 0)
        {
            _states.RemoveAt(index);
        }
        _UpdateState();
    }

    protected virtual void _UpdateState() { }
}
