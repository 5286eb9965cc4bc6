// Stand-in for the licence library's AlvoNo.Licensing.CurrentPackage: the installed package, the
// same one Ac.Products.Application.CurrentPackage reads from the settings file. It grants nothing.
namespace AlvoNo.Licensing
{
    public static class CurrentPackage
    {
        public static Ac.Products.Package Package => Ac.Products.Application.CurrentPackage.Package;
    }
}
