using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.CompoundStructureExtensions.WallInfo
{
    public static class WallCoreInfoUtils
    {
        /// <summary>
        /// The wall's core: the core layers of its type's compound structure (layers run from the
        /// exterior side, which the wall's orientation faces), its centre line the location line
        /// moved by the core's offset from the wall's centre. A wall without layers (a curtain
        /// wall) is all core, centred on its location line.
        /// </summary>
        public static WallCoreInfo Get(Wall wall)
        {
            var locationCurve = (wall.Location as LocationCurve)?.Curve;
            var structure = wall.WallType.GetCompoundStructure();
            if (structure == null)
            {
                return new WallCoreInfo { CenterLine = locationCurve?.Clone(), CoreWidth = wall.Width, TotalLayerWidth = wall.Width, Materials = new List<string>() };
            }
            var layers = structure.GetLayers();
            int firstCore = structure.GetFirstCoreLayerIndex();
            double coreWidth = layers.Skip(firstCore).Take(structure.GetLastCoreLayerIndex() - firstCore + 1).Sum(l => l.Width);
            double offset = structure.GetWidth() / 2 - layers.Take(firstCore).Sum(l => l.Width) - coreWidth / 2;
            return new WallCoreInfo
            {
                CenterLine = locationCurve?.CreateTransformed(Transform.CreateTranslation(wall.Orientation * offset)),
                CoreWidth = coreWidth,
                TotalLayerWidth = structure.GetWidth(),
                Materials = new List<string>()
            };
        }
    }
}
