namespace AlvoNo.Global
{
    /// <summary>
    /// Whether a window is shown modal or modeless.
    /// </summary>
    public enum FormDialogType
    {
        Modal,
        Modeless
    }
}
