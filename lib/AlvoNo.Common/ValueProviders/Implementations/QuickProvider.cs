namespace AlvoNo.Common.ValueProviders.Implementations;

/// <summary>
/// Gives the value it was made with.
/// </summary>
public class QuickProvider<T>
{
    private readonly T _value;

    public QuickProvider(T value)
    {
        _value = value;
    }

    public T Provide()
    {
        return _value;
    }
}
