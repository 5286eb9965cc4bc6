/*
 * Wraps a Revit family instance, grid or wall as a support, pairing two live Revit curves with a
 * persistable Support record. The element constructor reads the identity, category, widths and
 * materials for each element kind, computes both curves, and serializes them into the Support. The
 * second constructor rebuilds the wrapper from an already stored Support and curves that the
 * caller supplies.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance;
using AlvoNo.ElementUtils.StorageClasses;
using AlvoNo.Geometry;
using AlvoNo.CompoundStructureExtensions.WallInfo;
using AlvoNo.Utilities.Extensions;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit
{
    public class SupportInfo
    {
        public Support Support { get; private set; }

        public Curve CoreCenterLine { get; set; }

        public Curve LocationLine { get; set; }

        /// <summary>
        /// Returns the UniqueId copied into the Support record, or null when Support is unset;
        /// SupportInfoManager compares it with Element.UniqueId to skip duplicates.
        /// </summary>
        public string Guid
        {
            get { return Support?.Guid; }
        }

        /// <summary>
        /// Both curve properties must be set before the Support initializer, because it serializes
        /// CoreCenterLine and LocationLine; any other element type throws before a record is built.
        /// </summary>
        public SupportInfo(Element element, SupportType supportType)
        {
            string uniqueId = null;
            BuiltInCategory category = (BuiltInCategory)(-1);
            double coreWidth = 0;
            // Stays 0 for family instances and grids; only walls set a total layer width.
            double width = 0;
            List<string> materials = new List<string>();

            if (element is FamilyInstance)
            {
                FamilyInstance fInstance = element as FamilyInstance;
                uniqueId = fInstance.UniqueId;
                category = (BuiltInCategory)fInstance.Category.Id.IntOrLong();
                coreWidth = ElementUtils.BeamUtils.GetB(element);
                Material material = fInstance.GetStructuralMaterial();
                if (material != null)
                {
                    materials = new List<string> { material.Name };
                }

                // The location line is a clone of the core center line, so the two curves start
                // out identical but are separate objects.
                CoreCenterLine = fInstance.GetLocationCurveCurveRecalculated();
                LocationLine = CoreCenterLine.Clone();
            }
            else if (element is Grid)
            {
                Grid grid = element as Grid;
                uniqueId = grid.UniqueId;
                category = (BuiltInCategory)grid.Category.Id.IntOrLong();
                coreWidth = 0;
                // Materials is null for grids, not an empty list as for a family instance without
                // a structural material.
                materials = null;

                CoreCenterLine = grid.Curve.Clone();
                LocationLine = grid.Curve.Clone();
            }
            else if (element is Wall)
            {
                Wall wall = element as Wall;
                WallCoreInfo wci = WallCoreInfoUtils.Get(wall);
                uniqueId = wall.UniqueId;
                category = (BuiltInCategory)wall.Category.Id.IntOrLong();
                coreWidth = wci.CoreWidth;
                width = wci.TotalLayerWidth;
                materials = wci.Materials;

                // For walls the two curves can differ: the core center line comes from the core
                // information, the location line from the wall's location curve.
                CoreCenterLine = wci.CenterLine;
                LocationLine = wall.GetLocationCurveCurve();
            }
            else
            {
                throw new ArgumentException("element must be FamilyInstance, Grid or Wall");
            }

            Support = new Support()
            {
                TypeOfSupport = supportType,
                Guid = uniqueId,
                Category = category,
                CoreWidth = coreWidth,
                Width = width,
                CoreCenterCurve = new SerializableCurveGeneral() { SerializedCurve = SerializableCurveFactory.Create(CoreCenterLine) },
                LocationCurve = new SerializableCurveGeneral() { SerializedCurve = SerializableCurveFactory.Create(LocationLine) },
                Materials = materials
            };
        }

        /// <summary>
        /// All three arguments are required, and nothing is derived from the Support's serialized
        /// curves.
        /// </summary>
        public SupportInfo(Support support, Curve coreCenterLine, Curve locationLine)
        {
            if (support == null)
            {
                throw new ArgumentNullException("supportInfo");
            }

            if (coreCenterLine == null)
            {
                throw new ArgumentNullException("coreCenterLine");
            }

            if (locationLine == null)
            {
                throw new ArgumentNullException("locationLine");
            }

            Support = support;
            CoreCenterLine = coreCenterLine;
            LocationLine = locationLine;
        }

        /// <summary>
        /// Returns null for a null element or an unsupported type, where the constructor would
        /// throw instead.
        /// </summary>
        public static Curve ExtractCoreCenterLine(Element element)
        {
            if (element != null)
            {
                if (element is FamilyInstance)
                {
                    FamilyInstance fInstance = element as FamilyInstance;
                    return fInstance.GetLocationCurveCurveRecalculated();
                }
                else if (element is Grid)
                {
                    Grid grid = element as Grid;
                    return grid.Curve.Clone();
                }
                else if (element is Wall)
                {
                    Wall wall = element as Wall;
                    return WallCoreInfoUtils.Get(wall).CenterLine;
                }
            }

            return null;
        }
    }
}
