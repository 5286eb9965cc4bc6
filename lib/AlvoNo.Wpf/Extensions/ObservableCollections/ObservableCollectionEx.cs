using System.Collections.ObjectModel;

namespace AlvoNo.Wpf.Extensions.ObservableCollections;

/// <summary>
/// An observable collection; the callers use only what ObservableCollection gives.
/// </summary>
public class ObservableCollectionEx<T> : ObservableCollection<T>
{
}
