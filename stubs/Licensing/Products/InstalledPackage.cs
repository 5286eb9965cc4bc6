// Stand-in for the licence service's Ac.Products.InstalledPackage: how the package is installed
// on this machine (its language), from the settings file.
namespace Ac.Products
{
    public class InstalledPackage
    {
        public InstalledPackage(string language) { Language = language; }
        public string Language { get; }
    }
}
