using System;

namespace AlvoNo.Wpf.Extensions.EventsHandlers.WeakAction;

/// <summary>
/// An action with one parameter that holds its target weakly unless keepTargetAlive is set, so a
/// view holding it does not keep the handler's owner alive.
/// </summary>
public class WeakAction<T>
{
    private readonly Action<T> _strongAction;
    private readonly WeakReference _target;
    private readonly System.Reflection.MethodInfo _method;

    public WeakAction(Action<T> action, bool keepTargetAlive = false)
    {
        if (keepTargetAlive || action.Target == null)
        {
            _strongAction = action;
        }
        else
        {
            _target = new WeakReference(action.Target);
            _method = action.Method;
        }
    }

    /// <summary>
    /// Does nothing once a weakly held target is gone.
    /// </summary>
    public void Execute(T parameter)
    {
        if (_strongAction != null)
        {
            _strongAction(parameter);
            return;
        }
        var target = _target.Target;
        if (target != null)
        {
            _method.Invoke(target, new object[] { parameter });
        }
    }
}
