// Stand-in for the licence service's AlvoNo.Licensing.Licenses: every licence request is refused,
// so a protected tool never runs. Nothing (setting, flag, date) makes it grant a licence.
using System;

namespace AlvoNo.Licensing
{
    public static class Licenses
    {
        /// <summary>Runs the tool only with a valid licence; the stand-in has none to give.</summary>
        public static void LaunchProtectedTool(Action tool)
        {
            if (LicenceService.Request("tool"))
                tool();
        }

        public static bool CheckForSmartFloorsLicense() => LicenceService.Request("SmartFloors");

        public static bool CheckForRasManagerLicense() => LicenceService.Request("RasManager");
    }
}
