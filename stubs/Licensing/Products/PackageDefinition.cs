// Stand-in for the licence service's Ac.Products.PackageDefinition: the package's id and major version.
namespace Ac.Products
{
    public class PackageDefinition
    {
        public PackageDefinition(string id, int versionMajor) { Id = id; VersionMajor = versionMajor; }
        public string Id { get; }
        public int VersionMajor { get; }
    }
}
