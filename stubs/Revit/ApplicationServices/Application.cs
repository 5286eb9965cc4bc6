// Stand-in for Revit's Autodesk.Revit.ApplicationServices.Application: the session's settings
// (the shared parameter file among them).
namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        public double ShortCurveTolerance => 1.0 / 256;
        public event System.EventHandler<Autodesk.Revit.DB.Events.DocumentClosingEventArgs> DocumentClosing;
        public event System.EventHandler<Autodesk.Revit.DB.Events.DocumentClosedEventArgs> DocumentClosed;
        public ProductType Product { get; set; } = ProductType.Architecture;

        public Autodesk.Revit.Creation.Application Create => new Autodesk.Revit.Creation.Application();

        /// <summary>The path of the session's shared parameter file ("" when none is set).</summary>
        public string SharedParametersFilename { get; set; } = "";

        /// <summary>The shared parameter file read from SharedParametersFilename; null when none is set or the file is missing.</summary>
        public Autodesk.Revit.DB.DefinitionFile OpenSharedParameterFile() =>
            string.IsNullOrEmpty(SharedParametersFilename) || !System.IO.File.Exists(SharedParametersFilename) ? null : new Autodesk.Revit.DB.DefinitionFile(SharedParametersFilename);
    }
}
