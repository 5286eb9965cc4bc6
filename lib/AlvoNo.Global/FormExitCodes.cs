namespace AlvoNo.Global
{
    /// <summary>
    /// How a modeless placement dialog was left, telling its caller what to do next.
    /// </summary>
    public enum FormExitCodes
    {
        none,
        OnClosing,
        OnContinue,
        Refresh,
        ExitForm,
        GotoLevelView,
        InsertSelectedSpace,
        InvokeRoomSelection,
        ExitInvokeGoToRemoveSpaceLevelSettingInsertSpacesForm,
        SpaceInsertedSaveFormExitedRemoveSelectedRoom,
        placeOneElement,
    }
}
