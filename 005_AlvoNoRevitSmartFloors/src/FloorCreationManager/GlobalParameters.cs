using System.Windows.Forms;
using Ac.Products;

namespace AlvoNo.Revit.SmartFloors.FloorCreationManager
{
    /// <summary>
    /// Holds constants shared by the floor creation manager; it has no instance state.
    /// </summary>
    public class GlobalParameters
    {
        /// <summary>
        /// konstanta, která udává, jaký název bude nést default adresář, který udává místo, kde se budou nacházet konfigurace
        /// </summary>
        public const string DefaultConfigurationFolder = "Default Configurations";
    }
}
