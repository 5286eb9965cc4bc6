using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils.CopyUtils
{
    /// <summary>
    /// On copying, types whose names the target already has are taken from the target, without asking.
    /// </summary>
    public class HideAndAcceptDuplicateTypeNamesHandler : IDuplicateTypeNamesHandler
    {
        public DuplicateTypeAction OnDuplicateTypeNamesFound(DuplicateTypeNamesHandlerArgs args)
        {
            return DuplicateTypeAction.UseDestinationTypes;
        }
    }
}
