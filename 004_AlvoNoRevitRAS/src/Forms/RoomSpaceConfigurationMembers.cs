namespace AlvoNo.Revit.RAS.Forms
{
    /// <summary>
    /// The placement settings of rooms or spaces: limit offset, base offset and default height
    /// (internal units), stored in XML.
    /// </summary>
    public class RoomSpaceConfigurationMembers
    {
        public double LimitOffset;
        public double BaseOffset;
        public double DefaultHeight;

        public RoomSpaceConfigurationMembers()
        {
        }

        public RoomSpaceConfigurationMembers(double limitOffset, double baseOffset, double defaultHeight)
        {
            LimitOffset = limitOffset;
            BaseOffset = baseOffset;
            DefaultHeight = defaultHeight;
        }
    }
}
