// Stand-in for the licence service's AlvoNo.Licensing.LicencingValidation: starts a tool only when
// its licence check passes, which with the stand-in it never does.
using System;

namespace AlvoNo.Licensing
{
    public static class LicencingValidation
    {
        public static void StartIfValid(Action start, Func<bool> check)
        {
            if (LicenceService.Request("validation") && check())
                start();
        }
    }
}
