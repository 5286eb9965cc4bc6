using Ac.Products.Application;
using AlvoNo.Licensing;

namespace AlvoNo.CommonControls.CheckSoftware;

public static class CheckCurrentPackageAndSoftware
{
    /// <summary>
    /// Asks the licence service whether the current package may run in this session.
    /// </summary>
    public static bool Check()
    {
        return LicenceService.Request(CurrentPackage.Package.Definition.Id);
    }
}
