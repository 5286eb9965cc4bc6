namespace AlvoNo.SplitExtentions.Persistance.Schemas
{
    /// <summary>
    /// What a created panel floor stores: the GUIDs of its panel and side.
    /// </summary>
    public class SidePanelReference
    {
        public string PanelGuid { get; set; }

        public string HostSideGuid { get; set; }
    }
}
