namespace AlvoNo.Wpf.Extensions.EventsHandlers.WeakAction;

/// <summary>
/// A function held for a tab (whether it can be added or removed); the callers only pass it on.
/// </summary>
public class WeakFunc<TResult>
{
}
