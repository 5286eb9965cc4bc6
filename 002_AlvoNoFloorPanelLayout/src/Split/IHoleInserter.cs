using AlvoNo.FloorPanelLayout.Split.Models;

namespace AlvoNo.FloorPanelLayout.Split
{
    /// <summary>
    /// Inserts the hole family into a created panel floor.
    /// </summary>
    public interface IHoleInserter
    {
        InsertedHoleResult Provide(HoleInserterArgs args);
    }
}
