namespace AlvoNo.Common.Model;

/// <summary>
/// Something shown by its name.
/// </summary>
public class DisplayModel
{
    public string Name { get; set; }
}
