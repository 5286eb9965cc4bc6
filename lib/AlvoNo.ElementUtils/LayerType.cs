namespace AlvoNo.ElementUtils
{
    /// <summary>
    /// Which faces of a host's layers are meant.
    /// </summary>
    public enum LayerType
    {
        Shell,
        Skeleton,
        Structural,
        Bottom,
        ByLayerAll,
        TopUnderFinish
    }
}
