using Autodesk.Revit.DB;

namespace AlvoNo.ElementExtentions.FamilyLoaderOptions
{
    /// <summary>
    /// Load options that keep a family already in the project as it is: it is not reloaded and its
    /// parameter values are not overwritten.
    /// </summary>
    public class SBFamilyLoadOptionsDoNotOvewrite : IFamilyLoadOptions
    {
        public bool OnFamilyFound(bool familyInUse, out bool overwriteParameterValues)
        {
            overwriteParameterValues = false;
            return false;
        }

        public bool OnSharedFamilyFound(Family sharedFamily, bool familyInUse, out FamilySource source, out bool overwriteParameterValues)
        {
            source = FamilySource.Project;
            overwriteParameterValues = false;
            return false;
        }
    }
}
