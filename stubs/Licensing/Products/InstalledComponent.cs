// Stand-in for the licence service's Ac.Products.InstalledComponent: where a component's library is
// installed, from the settings file.
namespace Ac.Products
{
    public class InstalledComponent
    {
        public InstalledComponent(InstalledPackage package, string libraryLocation, string programDataFolder)
        {
            Package = package;
            LibraryLocation = libraryLocation;
            ProgramDataFolder = programDataFolder;
        }

        public InstalledPackage Package { get; }
        public string LibraryLocation { get; }
        public string ProgramDataFolder { get; }
    }
}
