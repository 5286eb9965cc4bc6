using Ac.Mui;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

using AlvoNo.ElementExtentions.FamilyLoaderOptions;

using AlvoNo.ElementExtentions;

using AlvoNo.Revit.SmartFloors.Common;
using AlvoNo.Revit.SmartFloors.Forms;

using AlvoNo.Utilities.Extensions;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.ElementUtils;
using AlvoNo.Utilities;
using AlvoNo.ProgressBar;
using CreateElementUtils = AlvoNo.ElementUtils.CreateElementUtils;
using AlvoNo.Geometry;

using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Creation;


namespace AlvoNo.Revit.SmartFloors.Functions
{
    /// <summary>
    /// Loads a void family type and places its instances into floors to cut gaps, setting each
    /// instance's length parameter.
    /// </summary>
    public class InsertVoidSpacing
    {

        private FamilySymbol _voidSpacing;
        private Autodesk.Revit.DB.Document _document;
        private Autodesk.Revit.Creation.Application _appCreation;

        private Autodesk.Revit.ApplicationServices.Application _applicationServices;
        private UIDocument _uidoc;

        /// <summary>
        /// Methid used to create void spacing function
        /// </summary>
        /// <param name="document"></param>
        public InsertVoidSpacing(Autodesk.Revit.DB.Document document)
        {
            _document = document;
        }

        /// <summary>
        /// method to load the selected void spacing in the form
        /// </summary>
        /// <param name="voidSpacingName">void spacing name selected in the form</param>
        public bool LoadSelectedVoidSpacing(string voidSpacingName)
        {
            string defaultPath = "Metric";

            // Component library path plus the "Metric" folder; used only when no saved data-load
            // configuration can be read.
            string dataRefFilePath = System.IO.Path.Combine(ConfigAppDomain.GetComponentLibaryPath(), defaultPath);

            var fields = new DataLoadConfigurationFields();
            try
            {
                // A missing or unreadable configuration file is swallowed here and falls back to
                // the library path below.
                fields = (DataLoadConfigurationFields)ApplicationData.DeserializeXml(fields.GetType(), GlobalParameters.DataLoadConfigurationFile);
            }
            catch
            {
                fields = null;
            }     
           
            if (fields == null)
            {
                fields = new DataLoadConfigurationFields(dataRefFilePath);        
                      
            }

            if (fields != null)
            {
                // Whenever a configuration exists, its path replaces the library default as the
                // folder searched for the .rfa.
                dataRefFilePath = fields.Path; 
            }

            var dic = new Dictionary<string, FamilySymbol>();

            var listVoidSpacings = new FilteredElementCollector(_document).OfClass(typeof(FamilySymbol)).ToList();

            for (int i = 0; i < listVoidSpacings.Count; i++)
            {
                var spacing = listVoidSpacings[i] as FamilySymbol;
                // Names are keyed in lower case, so lookup ignores case; when two types share a
                // name, the first one collected wins.
                if (spacing != null && !dic.ContainsKey(spacing.Name.ToLower()))
                {
                    dic.Add(spacing.Name.ToLower(), spacing);
                }
            }
            //verifying if the void spacing exists in the project

            // if the void spacing is not loqded now we search for the path in the default field and load it in the project
            if (!dic.ContainsKey(voidSpacingName.ToLower()))
            {
                // The file name is the selected name plus ".rfa", so a type is expected to be
                // named the same as its family file.
                string voidSpacingPath = System.IO.Path.Combine(dataRefFilePath, (voidSpacingName + ".rfa"));
                if (voidSpacingName != null && voidSpacingName.Length > 0)
                {
                    if (!File.Exists(voidSpacingPath))
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(string.Format(Localization.GetString("messageFileNotFound"), voidSpacingPath), CurrentPackage.Package.DisplayName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this._voidSpacing = null;
                        return false;
                    }
                    try
                    {
                        // Loads with options that do not overwrite a family already in the
                        // project.
                        if (!_document.LoadFamilySymbol(voidSpacingPath, voidSpacingName, new SBFamilyLoadOptionsDoNotOvewrite(), out _voidSpacing))
                        {
                            // A false return is turned into an exception so both failure paths
                            // share the same cleanup and message.
                            throw new Exception(Localization.GetString("messageRfaLoadFail") + voidSpacingPath);
                        }

                        return true;

                    }
                    catch (Exception ex) // an exception is throwed if the rfa is not loaded
                    {

                        // The progress window is hidden first so the error dialog is not left
                        // behind it.
                        if (Progress.IsShown)
                        {
                            Progress.Hide();
                        }
                        this._voidSpacing = null;
                        MessageBox.Show(string.Format(Localization.GetString("messageSpacingLoadError"), ex.Message), CurrentPackage.Package.DisplayName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;

                    }
                }
            } // if the family was already loaded we will only verify the case and set the instance 
            else
            {
                // An already loaded type is reused without reloading the file, whatever case the
                // user typed.
                this._voidSpacing = dic[voidSpacingName.ToLower()];

                return true;
            }
            // Reached only when the name is empty and absent from the project.
            return false;
        }

        /// <summary>
        /// method to load the selected void spacing in the form
        /// </summary>
        /// <param name="voidSpacingName">void spacing name selected in the form</param>
        public static FamilySymbol GetVoidSpacing(Autodesk.Revit.DB.Document doc, string voidSpacingName)
        {
            FamilySymbol voidSpacing = null;

            string defaultPath = "Metric";

            var dic = new Dictionary<string, FamilySymbol>();

            string defaultLibraryUserPath = System.IO.Path.Combine(ConfigAppDomain.GetComponentLibaryPath(), defaultPath);

            // Only Generic Model types are considered here, unlike the instance loader, which
            // collects every family type.
            var listVoidSpacings = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_GenericModel).ToList();

            for (int i = 0; i < listVoidSpacings.Count; i++)
            {
                var spacing = listVoidSpacings[i] as FamilySymbol;
                if (spacing != null && !dic.ContainsKey(spacing.Name.ToLower()))
                {
                    dic.Add(spacing.Name.ToLower(), spacing);
                }
            }

            //verifying if the void spacing exists in the project
            // if the void spacing is not loqded now we search for the path in the default field and load it in the project
            if (!dic.ContainsKey(voidSpacingName.ToLower()))
            {
                string voidSpacingPath = System.IO.Path.Combine(defaultLibraryUserPath, (voidSpacingName + ".rfa"));
                if (voidSpacingName != null && voidSpacingName.Length > 0)
                {
                    if (!File.Exists(voidSpacingPath))
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(string.Format(Localization.GetString("messageFileNotFound"), voidSpacingPath), CurrentPackage.Package.DisplayName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        voidSpacing = null;
                    }
                    else
                    {
                        try
                        {
                            // This overload loads without load options, unlike the instance
                            // loader.
                            if (!doc.LoadFamilySymbol(voidSpacingPath, voidSpacingName, out voidSpacing))
                            {
                                throw new Exception(Localization.GetString("messageRfaLoadFail") + voidSpacingPath);
                            }

                        }
                        catch (Exception ex) // an exception is throwed if the rfa is not loaded
                        {
                            if (Progress.IsShown)
                            {
                                Progress.Hide();
                            }
                            // A load failure is only reported; voidSpacing stays null, so null is
                            // returned below.
                            MessageBox.Show(string.Format(Localization.GetString("messageSpacingLoadError"), ex.Message), CurrentPackage.Package.DisplayName,
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            } // if the family was already loaded we will only verify the case and set the instance 
            else
            {
                voidSpacing = dic[voidSpacingName.ToLower()];
            }
            if (voidSpacing != null)
            {
                // verificar se eh void
                var structureParameter = voidSpacing.Family.GetParameter(BuiltInParameter.FAMILY_STRUCT_MATERIAL_TYPE);
                // A type is returned only if its family's structural material type parameter is an
                // integer equal to 2; any other value gives null, even after loading.
                if (structureParameter != null && structureParameter.StorageType == StorageType.Integer)
                {
                    if (structureParameter.AsInteger() == 2)
                    {
                        return voidSpacing;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Method to Insert the void spacing according the location, the direction and the length indicated by the user
        /// </summary>
        /// <param name="location">Location of the spacing</param>
        /// <param name="direction">Direction for the Spacing</param>
        /// <param name="document">Current document that the spacing will be inserted</param>
        /// <param name="floor">Floor for void spacing </param>
        /// <param name="length">Length of spacing 0.02 meters default </param>
        public void InsertVoidSpace(XYZ location, XYZ direction, Floor floor, double length)
        {
            // Nothing is placed unless the loaded type is a Generic Model; category ids are
            // compared as integers.
            if (this._voidSpacing != null && this._voidSpacing.Category.Id.IntOrLong() == (int)BuiltInCategory.OST_GenericModel)
            {
                //to verify if the void spacing is structural void
                var structureParameter = _voidSpacing.Family.GetParameter(BuiltInParameter.FAMILY_STRUCT_MATERIAL_TYPE);
                if (structureParameter != null && structureParameter.StorageType == StorageType.Integer)
                {
                    // Same check on the structural material type as in GetVoidSpacing; any other
                    // value clears the type and warns instead.
                    if (structureParameter.AsInteger() == 2)
                    {

                        //void the header void spacing is created
                        FamilyInstance voidSpacingInstance = CreateElementUtils.CreateFamilyInstanceUtils.NewFamilyInstance(this._document, location, this._voidSpacing, direction, floor, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                        // The length parameter is searched under three names in turn, and the
                        // first one found is used.
                        Parameter lenghtParameter = voidSpacingInstance.GetParameter(GlobalParameters.Lenght_ParameterName);
                        //for spacing families in english

                        if (lenghtParameter == null)
                        {
                            lenghtParameter = voidSpacingInstance.GetParameter(GlobalParameters.Length_ParameterName);
                        }
                        //for spacing families in dutch
                        if (lenghtParameter == null)

                        {
                            lenghtParameter = voidSpacingInstance.GetParameter(GlobalParameters.lengte_ParameterName);
                        }


                        // Lengths at or below 0.0001 are skipped, so the family default stays in
                        // place.
                        if (lenghtParameter != null && length > 0.0001)

                        {
                            lenghtParameter.Set(length);
                        }
                           
                        

                        // An instance without any length parameter is deleted, and the type is
                        // cleared so later calls insert nothing.
                        if (lenghtParameter == null)
                        {
                            try
                            {
                                // A failure to delete is ignored so the warning below is still
                                // shown.
                                _document.DeleteElement(voidSpacingInstance.Id);
                            }
                            catch
                            {

                            }

                            this._voidSpacing = null;
                            MessageBox.Show(Localization.GetString("messageSpacingWillNotBeInserted"), CurrentPackage.Package.DisplayName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {                       
                        this._voidSpacing = null;
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageSpacingWillNotBeInserted"), CurrentPackage.Package.DisplayName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

            }
        }

        /// <summary>
        /// Unlike InsertVoidSpace, the type is not checked here; any non-null type is placed and
        /// its length is set without a minimum.
        /// </summary>
        public void InsertVoidSpaceForModifiedFloor(XYZ location, XYZ direction, Floor floor, double length, FamilySymbol voidSpacing)
        {
            // to verify if there was a user selected void spacing, if not no void will be inserted
            if (voidSpacing != null)
            {
                FamilyInstance voidSpacingInstance = CreateElementUtils.CreateFamilyInstanceUtils.NewFamilyInstance(this._document, location, voidSpacing, direction, floor, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                Parameter lenghtParameter = voidSpacingInstance.GetParameter(GlobalParameters.Lenght_ParameterName);
                //for spacing families in english

                if (lenghtParameter == null)
                {
                    lenghtParameter = voidSpacingInstance.GetParameter(GlobalParameters.Length_ParameterName);
                }
                //for spacing families in dutch
                if (lenghtParameter == null)

                {
                    lenghtParameter = voidSpacingInstance.GetParameter(GlobalParameters.lengte_ParameterName);
                }
                if (lenghtParameter != null)
                {

                    lenghtParameter.Set(length);
                }
            }
        }

        /// <summary>
        /// Method to get the length for first option plus a secundary line to create the spacing with more control and precision for the user
        /// </summary>
        /// /// <param name="firstLine">base line choose by the user</param>
        /// <param name="floorPoints">all the points of the floor</param>
        /// <param name="appCreation">Application creation object</param>
        /// <param name="applicationServices">object to create the utilities and to get general document applications and information</param>
        public static SpacingInformation GetLength(Autodesk.Revit.DB.Line firstLine, List<XYZ> floorPoints, Autodesk.Revit.Creation.Application appCreation, Autodesk.Revit.ApplicationServices.Application applicationServices)
        {
            // Returned unchanged with length 1 when the line or points are missing, so callers
            // never receive a zero length.
            var spacingInformation = new SpacingInformation(null, 1); //its created as 1 because for structural reasons it can not be zero

            if (firstLine != null && floorPoints != null && floorPoints.Count > 0)
            {
                // first the line will be unbounded
                var unboundedLine = LineUtils.MakeLineUnbound(firstLine);

                var inRangePoints = new List<XYZ>();

                // then we will create a list with all the points projected by the line
                foreach (var point in floorPoints)
                {
                    // Every floor point is projected onto the infinite line through the picked
                    // line, so its extent along that line can be measured.
                    var pointOnLine = ProjectionUtils.GetPointProjected(unboundedLine, point);
                    bool add = true;
                    for (int p = 0; p < inRangePoints.Count; p++)
                    {
                        // Projections that fall within 0.001 of one already kept are dropped as
                        // duplicates.
                        if(Math.Round(pointOnLine.DistanceTo(inRangePoints[p]), 4) < 0.001)
                        {
                            add = false;
                        }
                    }

                    if(add)
                    inRangePoints.Add(pointOnLine);
                }

                // in order to calculate the spacing length the points will be left ordered ascending along the line direction
                if(inRangePoints != null && inRangePoints.Count > 0)
                {
                    // The extremes come from sorting by position along the picked line's
                    // direction; e.g. projections (0,0),(0,3),(0,1) on a line parallel to Y give
                    // a length of 3.
                    List<XYZ> orderedList = inRangePoints.OrderBy(k => k.DotProduct(firstLine.Direction)).ToList();

                    if(orderedList != null && orderedList.Count >= 1)
                        spacingInformation.length = orderedList[0].DistanceTo(orderedList[orderedList.Count - 1]);
                }
            }

            return spacingInformation;
        }

        /// <summary>
        /// Method to get the length for first option plus a secundary line to create the spacing with more control and precision for the user
        /// </summary>
        /// /// <param name="firstLine">base line choose by the user</param>
        /// <param name="floorPoints">all the points of the floor</param>
        /// <param name="appCreation">Application creation object</param>
        /// <param name="applicationServices">object to create the utilities and to get general document applications and information</param>
        public static double GetLengthNumber(Autodesk.Revit.DB.Line firstLine, List<XYZ> floorPoints, Autodesk.Revit.Creation.Application appCreation, Autodesk.Revit.ApplicationServices.Application applicationServices)
        {
            // Same as GetLength with a line, but returns only the length; it is 0, not 1, when the
            // input is missing.
            double length = 0;

            if (firstLine != null && floorPoints != null && floorPoints.Count > 0)
            {
                // first the line will be unbounded
                var unboundedLine = LineUtils.MakeLineUnbound(firstLine);

                var inRangePoints = new List<XYZ>();

                // then we will create a list with all the points projected by the line
                foreach (var point in floorPoints)
                {
                    var pointOnLine = ProjectionUtils.GetPointProjected(unboundedLine, point);
                    bool add = true;
                    for (int p = 0; p < inRangePoints.Count; p++)
                    {
                        if (Math.Round(pointOnLine.DistanceTo(inRangePoints[p]), 4) < 0.001)
                        {
                            add = false;
                        }
                    }

                    if (add)
                        inRangePoints.Add(pointOnLine);
                }

                // in order to calculate the spacing length the points will be left ordered ascending along the line direction
                if (inRangePoints != null && inRangePoints.Count > 0)
                {
                    List<XYZ> orderedList = inRangePoints.OrderBy(k => k.DotProduct(firstLine.Direction)).ToList();

                    if (orderedList != null && orderedList.Count >= 1)
                        length = (orderedList[0].DistanceTo(orderedList[orderedList.Count - 1]));
                }
            }

            return length;
        }
        /// <summary>
        /// Method to get the length for second option
        /// </summary>
        /// /// <param name="p1">first point</param>
        /// <param name="p2">Second point</param>
        /// <param name="p3">Third point</param>
        /// <param name="p4">Fourth point</param>
        /// <param name="appCreation">Application creation object</param>
        /// <param name="applicationServices">object to create the utilities and to get general document applications and information</param>
        public static SpacingInformation GetLength(XYZ p1, XYZ p2, XYZ p3, XYZ p4, Autodesk.Revit.Creation.Application appCreation, Autodesk.Revit.ApplicationServices.Application applicationServices)
        {
            // Length 0 with no position when any of p1, p2 or p3 is null.
            var spacingInformation = new SpacingInformation(null, 0);

            if (p1 != null && p2 != null && p3 != null && p4 != null)
            {
                var vecP2P1 = (p2 - p1).Normalize();
                var vecP3P1 = (p3 - p1).Normalize();

                var vecP4P2 = (p4 - p2).Normalize();

                var ang1 = vecP3P1.AngleTo(vecP2P1);
                var ang2 = vecP2P1.AngleTo(vecP4P2);

                //create an line using the first points to later graph a perpendicular line using the 3 point to verify wich point should be used as the start point

                Autodesk.Revit.DB.Line line1 = LineUtils.NewLineBound(p1, p2);
                var UnboundedLine1 = LineUtils.MakeLineUnbound(line1);
                // p3 is projected onto the line p1-p2; whichever of p1 or that projection lies
                // farther from the midpoint becomes the start.
                var p31 = ProjectionUtils.GetPointProjected(UnboundedLine1, p3);


                //Center of line
                var middleOfLine = LineUtils.GetLineMiddle(line1);

                if (middleOfLine.DistanceTo(p1) > middleOfLine.DistanceTo(p31))
                {
                    spacingInformation.spacingPosition = p1;
                }
                else
                {
                    spacingInformation.spacingPosition = p31;
                }

                // using the line1 and its infinit we will use the p4 to choose from ptF3 and p2 wich one should be used as last point to graph the line

                var p32 = ProjectionUtils.GetPointProjected(UnboundedLine1, p4);


                XYZ otherPoint = null;

                // The end is chosen the same way between p2 and p4's projection. E.g. p1=(0,0),
                // p2=(10,0), projected p3=(-2,0), projected p4=(8,0): start (-2,0), end (10,0),
                // length 12.
                if (middleOfLine.DistanceTo(p2) > middleOfLine.DistanceTo(p32))
                {
                    otherPoint = p2;
                }
                else
                {
                    otherPoint = p32;
                }

                spacingInformation.length = spacingInformation.spacingPosition.DistanceTo(otherPoint);
            }

            // Only runs when p4 is null, so it never overrides the result of the four-point branch
            // above.
            if (p1 != null && p2 != null && p3 != null && p4 == null) //if p4 is null it is because the vertical part is already finished and we are only drawing the horizontal lines ()
            {
                var vecP2P1 = (p2 - p1).Normalize();
                var vecP3P1 = (p1 - p3).Normalize();

                var ang1 = vecP3P1.AngleTo(vecP2P1);

                //create an line using the first point and p2 to later graph a perpendicular line using the p3 to create the size of the spacing and its direction
                Autodesk.Revit.DB.Line line1 = LineUtils.NewLineBound(p1, p2);
                var UnboundedLine1 = LineUtils.MakeLineUnbound(line1);
                var p31 = ProjectionUtils.GetPointProjected(UnboundedLine1, p3);


                // apliying p31 on the line1 to know wich is the beggining and which is the end of the spacing in the selecction

                if (p1.DistanceTo(p2) > p2.DistanceTo(p31))
                {
                    spacingInformation.length = p1.DistanceTo(p2);
                    spacingInformation.spacingPosition = p1;
                }
                else
                {
                    spacingInformation.length = p2.DistanceTo(p31);
                    spacingInformation.spacingPosition = p31;
                }
            }
            return spacingInformation;
        }

    }
}
