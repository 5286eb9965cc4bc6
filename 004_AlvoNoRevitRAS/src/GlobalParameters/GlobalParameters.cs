/*
 * Builds the list of parameter entries shown for a room or space for supply or exhaust airflow,
 * and loads the mapping that tells which element parameter backs each quantity.
 * FillDefaultParameters takes the display unit from the element's document and asks
 * GetParameterMappingData for a mapping. It then resolves each quantity either directly through a
 * built-in parameter or through ParametersMappingData.GetParameterByMappingData.
 * GetParameterMappingData reads the room types file and then the space types file into one shared
 * ParametersMappingData via ReadFileForParameterMapingData, which creates that object only once a
 * file yields data. The string constants name the configuration files and folders used to find
 * these files.
 */
using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.Revit.RAS.Forms;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace AlvoNo.Revit.RAS.GlobalParameters
{
    /// <summary>
    /// This class contains global classes and methods.
    /// </summary>
    public class GlobalParameters
    {
        #region fields
        #region mechanical equiment data load configuration files

        /// <summary>
        /// Data load configration file.
        /// </summary>
        public const string DataLoadConfigurationFile = "DataLoadConfiguration.xml";
        /// <summary>
        /// Default Configurations folder.
        /// </summary>
        public const string DefaultConfigurationFolder = "Default Configurations";

        #endregion
        #region space placement configuration file
        /// <summary>
        /// Configration file.
        /// </summary>
        public const string SpacePlacementConfigFile = "SpacePlacementConfiguration.xml";
        #endregion
        #region room placement configuration file
        /// <summary>
        /// Configration file.
        /// </summary>
        public const string RoomPlacementConfigFile = "RoomPlacementConfiguration.xml";
        #endregion
        #region latvian parameters data load files
        /// <summary>
        /// Space types file LTS.
        /// </summary>
        public const string InitialSpaceTypes_File = "Space_Types.PN_14.pg_mechanical_loads.OST_MEPSpaces.txt";
        /// <summary>
        /// Room types file LTR
        /// </summary>
        public const string InitialRoomTypes_File = "Room_Types.PN_3.pg_identity_data.OST_Rooms.txt";
        /// <summary>
        /// Space types constant.
        /// </summary>
        public const string SpaceTypes = "Space_Types";
        /// <summary>
        /// Space Types constant
        /// </summary>
        public const string Space_Types = "Space Types";
        /// <summary>
        /// Room types constant.
        /// </summary>
        public const string RoomTypes = "Room_Types";
        /// <summary>
        /// Room Types constant.
        /// </summary>
        public const string Room_Types = "Room Types";
        #endregion
        #endregion
        #region methods
        #region fillParameters
        /// <summary>
        /// Fill paramaters.
        /// </summary>
        /// <param name="defaultParameters">Parameters list to fill.</param>
        /// <param name="space">Room or space element.</param>
        /// <param name="supplyAirflowForm">True for supply airflow, false for exhaust airflow.</param>
        public static void FillDefaultParameters(List<ParameterInfo> defaultParameters, Element space, bool supplyAirflowForm)
        {
            // IMPERIAL is the fallback when there is no element or it has no document, so a null
            // space still gets a full list, and the mapping is then looked up for the imperial
            // unit system.
            DisplayUnit displayUnit = DisplayUnit.IMPERIAL;
            if ((space != null) && (space.Document != null))
            {
                displayUnit = space.Document.DisplayUnitSystem;
            }
            // The mapping may be null when neither types file is found or passes the format
            // checks; the mapped lookups below then fall back to searching the element by the
            // plain name.
            ParametersMappingData parametersMappingData = GetParameterMappingData(displayUnit);
            // Both branches append to the caller's list without clearing it, and both start with a
            // Level entry that is always a name-only placeholder; supply adds 7 entries in all and
            // exhaust adds 9, whether or not the element has the parameters.
            if (supplyAirflowForm)
            {
                defaultParameters.Add(new ParameterInfo(RoomSpaceGlobalParameters.Level_ParameterName, StorageType.String, "globalCaptionLevel"));
                Parameter paramArea = null;
                Parameter paramVolume = null;
                Parameter paramSupplyAirChangesPerHour = null;
                Parameter paramSupplyAirPerArea = null;
                Parameter paramSupplyAirPerPerson = null;
                Parameter paramSpecifiedSupplyAirflow = null;
                // With no element every lookup stays null, so each quantity below becomes a
                // placeholder.
                if (space != null)
                {
                    // Area and volume, like the specified airflow below, are read straight from
                    // built-in parameters and never go through the mapping.
                    paramArea = space.GetParameter(BuiltInParameter.ROOM_AREA);
                    paramVolume = space.GetParameter(BuiltInParameter.ROOM_VOLUME);
                    // The name comes from RoomSpaceGlobalParameters given the same mapping data;
                    // if the mapping has an entry whose Name equals it, that entry's built-in,
                    // name and tooltip lookups are tried, otherwise the element is searched by the
                    // name alone.
                    paramSupplyAirChangesPerHour = ParametersMappingData.GetParameterByMappingData(space, parametersMappingData, RoomSpaceGlobalParameters.SupplyAirChangesPerHour_ParameterName(parametersMappingData));
                    paramSupplyAirPerArea = ParametersMappingData.GetParameterByMappingData(space, parametersMappingData, RoomSpaceGlobalParameters.SupplyAirPerArea_ParameterName(parametersMappingData));
                    paramSupplyAirPerPerson = ParametersMappingData.GetParameterByMappingData(space, parametersMappingData, RoomSpaceGlobalParameters.SupplyAirPerPerson_ParameterName(parametersMappingData));
                    paramSpecifiedSupplyAirflow = space.GetParameter(BuiltInParameter.ROOM_DESIGN_SUPPLY_AIRFLOW_PARAM);
                }
                // Each quantity follows the same pattern: a found parameter is wrapped in a
                // ParameterInfo, while a missing one becomes a Double placeholder under the
                // expected name, so the length and order of the list do not depend on which
                // parameters the element has.
                if (paramArea != null)
                {
                    defaultParameters.Add(new ParameterInfo(paramArea, true));
                }
                else
                {
                    defaultParameters.Add(new ParameterInfo(RoomSpaceGlobalParameters.Area_ParameterName, StorageType.Double));
                }
                if (paramVolume != null)
                {
                    defaultParameters.Add(new ParameterInfo(paramVolume, true));
                }
                else
                {
                    defaultParameters.Add(new ParameterInfo(RoomSpaceGlobalParameters.Volume_ParameterName, StorageType.Double));
                }
                if (paramSupplyAirChangesPerHour != null)
                {
                    defaultParameters.Add(new ParameterInfo(paramSupplyAirChangesPerHour, true));
                }
                else
                {
                    // The placeholder calls the name method again with the same mapping data, so
                    // it carries the same name that the lookup used.
                    defaultParameters.Add(new ParameterInfo(RoomSpaceGlobalParameters.SupplyAirChangesPerHour_ParameterName(parametersMappingData), StorageType.Double));
                }
                if (paramSupplyAirPerArea != null)
                {
                    defaultParameters.Add(new ParameterInfo(paramSupplyAirPerArea, true));
                }
                else
                {
                    defaultParameters.Add(new ParameterInfo(RoomSpaceGlobalParameters.SupplyAirPerArea_ParameterName(parametersMappingData), StorageType.Double));
                }
                if (paramSupplyAirPerPerson != null)
                {
                    defaultParameters.Add(new ParameterInfo(paramSupplyAirPerPerson, true));
                }
                else
                {
                    defaultParameters.Add(new ParameterInfo(RoomSpaceGlobalParameters.SupplyAirPerPerson_ParameterName(parametersMappingData), StorageType.Double));
                }
                if (paramSpecifiedSupplyAirflow != null)
                {
                    defaultParameters.Add(new ParameterInfo(paramSpecifiedSupplyAirflow, true));
                }
                else
                {
                    defaultParameters.Add(new ParameterInfo(RoomSpaceGlobalParameters.SpecifiedSupplyAirflow_ParameterName(parametersMappingData), StorageType.Double));
                }
            }
            else
            {
                // Exhaust begins with the same Level, Area and Volume entries as supply, so the
                // first three positions match in both lists.
                defaultParameters.Add(new ParameterInfo(RoomSpaceGlobalParameters.Level_ParameterName, StorageType.String, "globalCaptionLevel"));
                Parameter paramArea = null;
                Parameter paramVolume = null;
                Parameter paramExhaustAirChangesPerHour = null;
                Parameter paramExhaustAirPerArea = null;
                Parameter paramExhaustAirPerPerson = null;
                Parameter paramExhaustAirPerSpace = null;
                Parameter paramExhaustAirPerFixtureUnit = null;
                Parameter paramSpecifiedExhaustAirflow = null;
                if (space != null)
                {
                    paramArea = space.GetParameter(BuiltInParameter.ROOM_AREA);
                    paramVolume = space.GetParameter(BuiltInParameter.ROOM_VOLUME);
                    // Like the other mapped quantities, air changes per hour is looked up
                    // through the mapping data and its built-in or tooltip fallbacks.
                    paramExhaustAirChangesPerHour = ParametersMappingData.GetParameterByMappingData(space, parametersMappingData, RoomSpaceGlobalParameters.ExhaustAirChangesPerHour_ParameterName(parametersMappingData));
                    paramExhaustAirPerArea = ParametersMappingData.GetParameterByMappingData(space, parametersMappingData, RoomSpaceGlobalParameters.ExhaustAirPerArea_ParameterName(parametersMappingData));
                    paramExhaustAirPerPerson = ParametersMappingData.GetParameterByMappingData(space, parametersMappingData, RoomSpaceGlobalParameters.ExhaustAirPerPerson_ParameterName(parametersMappingData));
                    paramExhaustAirPerSpace = ParametersMappingData.GetParameterByMappingData(space, parametersMappingData, RoomSpaceGlobalParameters.ExhaustAirPerSpace_ParameterName(parametersMappingData));
                    paramExhaustAirPerFixtureUnit = ParametersMappingData.GetParameterByMappingData(space, parametersMappingData, RoomSpaceGlobalParameters.ExhaustAirPerFixtureUnit_ParameterName(parametersMappingData));
                    // The specified exhaust airflow is read from its built-in parameter and
                    // bypasses the mapping.
                    paramSpecifiedExhaustAirflow = space.GetParameter(BuiltInParameter.ROOM_DESIGN_EXHAUST_AIRFLOW_PARAM);
                }
                if (paramArea != null)
                {
                    defaultParameters.Add(new ParameterInfo(paramArea, true));
                }
                else
                {
                    defaultParameters.Add(new ParameterInfo(RoomSpaceGlobalParameters.Area_ParameterName, StorageType.Double));
                }
                if (paramVolume != null)
                {
                    defaultParameters.Add(new ParameterInfo(paramVolume, true));
                }
                else
                {
                    defaultParameters.Add(new ParameterInfo(RoomSpaceGlobalParameters.Volume_ParameterName, StorageType.Double));
                }
                if (paramExhaustAirChangesPerHour != null)
                {
                    defaultParameters.Add(new ParameterInfo(paramExhaustAirChangesPerHour, true));
                }
                else
                {
                    defaultParameters.Add(new ParameterInfo(RoomSpaceGlobalParameters.ExhaustAirChangesPerHour_ParameterName(parametersMappingData), StorageType.Double));
                }
                if (paramExhaustAirPerArea != null)
                {
                    defaultParameters.Add(new ParameterInfo(paramExhaustAirPerArea, true));
                }
                else
                {
                    defaultParameters.Add(new ParameterInfo(RoomSpaceGlobalParameters.ExhaustAirPerArea_ParameterName(parametersMappingData), StorageType.Double));
                }
                // Per fixture unit is appended before per person and per space, unlike the lookup
                // order above; the list order is set by these Add calls alone.
                if (paramExhaustAirPerFixtureUnit != null)
                {
                    defaultParameters.Add(new ParameterInfo(paramExhaustAirPerFixtureUnit, true));
                }
                else
                {
                    defaultParameters.Add(new ParameterInfo(RoomSpaceGlobalParameters.ExhaustAirPerFixtureUnit_ParameterName(parametersMappingData), StorageType.Double));
                }
                if (paramExhaustAirPerPerson != null)
                {
                    defaultParameters.Add(new ParameterInfo(paramExhaustAirPerPerson, true));
                }
                else
                {
                    defaultParameters.Add(new ParameterInfo(RoomSpaceGlobalParameters.ExhaustAirPerPerson_ParameterName(parametersMappingData), StorageType.Double));
                }
                if (paramExhaustAirPerSpace != null)
                {
                    defaultParameters.Add(new ParameterInfo(paramExhaustAirPerSpace, true));
                }
                else
                {
                    defaultParameters.Add(new ParameterInfo(RoomSpaceGlobalParameters.ExhaustAirPerSpace_ParameterName(parametersMappingData), StorageType.Double));
                }
                if (paramSpecifiedExhaustAirflow != null)
                {
                    defaultParameters.Add(new ParameterInfo(paramSpecifiedExhaustAirflow, true));
                }
                else
                {
                    defaultParameters.Add(new ParameterInfo(RoomSpaceGlobalParameters.SpecifiedExhaustAirflow_ParameterName(parametersMappingData), StorageType.Double));
                }
            }
        }
        #endregion
        #region GetSupportedRegions
        /// <summary>
        /// Get supported regions.
        /// </summary>
        /// <returns>Supported regions.</returns>
        public static List<string> GetSupportedRegions()
        {
            // A new list is built on each call, so a caller may change its copy without affecting
            // later calls.
            return new List<string>() { "LT", "LV", "NL", "RU" };
        }
        #endregion
        #region CheckIfCurrentRegionIsSupported
        /// <summary>
        /// Check if region is supported.
        /// </summary>
        /// <returns>True, if supported.</returns>
        public static bool CheckIfCurrentRegionIsSupported()
        {
            try
            {
                return true;
            }
            catch { }
            return false;
        }
        #endregion
        #region GetParameterMappingData
        /// <summary>
        /// Get parameter mapping data.
        /// </summary>
        /// <param name="displayUnit">Display unit system.</param>
        /// <returns>Parameter mapping data.</returns>
        public static ParametersMappingData GetParameterMappingData(DisplayUnit displayUnit)
        {
            // Stays null unless a file yields data; ReadFileForParameterMapingData creates the
            // object on first use, and both files then add to that same instance.
            ParametersMappingData parametersMappingData = null;
            string dLTDirectory = string.Empty;
            string dLTFile = string.Empty;
            // The helper fills the directory and file through the ref arguments; an empty or
            // nonexistent path makes the check below skip this file without error.
            Functions.CommonFunctions.GetInitialDirectoryAndFile(displayUnit, InitialRoomTypes_File, RoomTypes, Room_Types, ref dLTDirectory, ref dLTFile, false);
            if ((!String.IsNullOrWhiteSpace(dLTFile)) && File.Exists(dLTFile))
            {
                ReadFileForParameterMapingData(dLTFile, ref parametersMappingData);
            }
            string dLSDirectory = string.Empty;
            string dLSFile = string.Empty;
            // The space types file is read second, so where both files map the same Name, the room
            // types entry comes first and is the one that column-name lookups return.
            Functions.CommonFunctions.GetInitialDirectoryAndFile(displayUnit, InitialSpaceTypes_File, SpaceTypes, Space_Types, ref dLSDirectory, ref dLSFile, false);
            if ((!String.IsNullOrWhiteSpace(dLSFile)) && File.Exists(dLSFile))
            {
                ReadFileForParameterMapingData(dLSFile, ref parametersMappingData);
            }
            // Null means neither file existed or passed the format checks;
            // ParametersMappingData.GetParameterByMappingData accepts null and falls back to name
            // lookups.
            return parametersMappingData;
        }
        #endregion

        #region ReadFile
        /// <summary>
        /// Read exported parameters data file.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <param name="parameterMapedData">Parameters mapping data to fill.</param>
        internal static void ReadFileForParameterMapingData(string fileName, ref ParametersMappingData parameterMapedData)
        {
            // The file must hold two lines: column names, then values. A missing first line skips
            // the file, and a missing second line is read as empty and fails the checks below.
            using (StreamReader streamReader = new StreamReader(fileName, Encoding.Default))
            {
                // Only the first two lines are read; any further lines are ignored.
                string line = streamReader.ReadLine();
                // A header line that contains "##" skips the file and leaves the mapping as it
                // was.
                if ((line != null) && !line.Contains("##"))
                {
                    // Names and values are split on commas with no quoting, so a name or value
                    // holding a comma shifts the columns and usually makes the counts differ
                    // below.
                    string[] dataNames = line.Split(',');
                    string[] dataValues = (streamReader.ReadLine() ?? string.Empty).Split(',');
                    // A count mismatch skips the whole file; for example 3 names against 2 values
                    // adds nothing.
                    if (dataNames.Length == dataValues.Length)
                    {
                        for (int dataCount = 0; dataCount < dataValues.Length; ++dataCount)
                        {
                            // Every value must contain "##"; one value without it ends the method
                            // before anything is added, so a file never contributes only part of
                            // its columns.
                            if (dataValues[dataCount].IndexOf("##") < 0)
                            {
                                return;
                            }
                        }
                        // if values and names of data are in file.
                        if (parameterMapedData == null)
                        {
                            // Created only after a file passes every check, which is how a null
                            // result tells the caller that no file yielded data.
                            parameterMapedData = new ParametersMappingData();
                        }

                        for (int dataCount = 0; dataCount < dataValues.Length; ++dataCount)
                        {
                            // Only the text before the first "##" is kept as the Name, and the
                            // column header is passed as the tooltip name, so a header that
                            // exactly matches a BuiltInParameter enum name also sets the built-in
                            // parameter; for example header ROOM_AREA with value Area##x gives
                            // Name "Area", ToolTipName "ROOM_AREA" and built-in ROOM_AREA.
                            string[] valueAndBuiltInString = dataValues[dataCount].Split(new string[] { "##" }, StringSplitOptions.None);
                            // Add skips an entry equal in Name, tooltip name and built-in
                            // parameter, so reading the same columns twice does not duplicate
                            // them; entries that differ in any of these are all kept.
                            parameterMapedData.Add(new ParameterMapedData(valueAndBuiltInString[0], dataNames[dataCount]));
                        }
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
