namespace AlvoNo.Repository.Configuration;

/// <summary>
/// Manages the configurations shown by a window whose view model is T.
/// </summary>
public interface IConfigManagerVM<T>
{
}
