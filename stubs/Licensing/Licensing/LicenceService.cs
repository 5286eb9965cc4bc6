// Stand-in for the licence server: it refuses every request and tells the user so.
using Autodesk.Revit.UI;

namespace AlvoNo.Licensing
{
    public static class LicenceService
    {
        /// <summary>Asks for a licence of the feature; always refused.</summary>
        public static bool Request(string feature)
        {
            TaskDialog.Show("Licence", "No valid licence for " + feature + ": the licence service refused the request.");
            return false;
        }
    }
}
