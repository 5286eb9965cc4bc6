namespace AlvoNo.Repository.Repositories.Implementations;

/// <summary>
/// Configurations of one type kept as files in the folder GetPath gives.
/// </summary>
public abstract class GenericRepository<T>
{
    protected GenericRepository(bool isReadOnly)
    {
        IsReadOnly = isReadOnly;
    }

    public bool IsReadOnly { get; }

    public abstract string GetPath();
}
