using AlvoNo.Revit.RAS.GlobalParameters;

namespace AlvoNo.Revit.RAS.Forms;

/// <summary>
/// Contains global parameters for room and space analysis including default values and parameter names
/// for supply air, exhaust air, and specified air flow calculations.
/// </summary>
public class RoomSpaceGlobalParameters
{
    /// <summary>
    /// Default height for room and space calculations.
    /// </summary>
    public static double DefaulHeight = 4000;
    
    /// <summary>
    /// File path for shared parameters specific to rooms.
    /// </summary>
    public static string RoomSharedParametersFile= "RoomProjectParametes.txt";
    
    /// <summary>
    /// Shared parameter group name for room parameters.
    /// </summary>
    public static string RoomSharedParametersGroupName = "Rooms";
    
    /// <summary>
    /// File path for shared parameters specific to spaces.
    /// </summary>
    public static string SpaceSharedParametersFile = "SpaceProjectParametes.txt";
    
    /// <summary>
    /// Shared parameter group name for space parameters.
    /// </summary>
    public static string SpaceSharedParametersGroupName = "Spaces";

    /// <summary>
    /// File path for general project shared parameters.
    /// </summary>
    public static string ProjectSharedParametersFile = "ProjectParametes.txt";
    
    /// <summary>
    /// Shared parameter group name for general project parameters.
    /// </summary>
    public static string ProjectSharedParametersGroupName = "GeneralParameter";

    /// <summary>
    /// Common shared parameters file name for Tools4Revit.
    /// </summary>
    public static string tools4RevitSharedFile = "T4R_SharedParameters.txt";

    /// <summary>
    /// Configuration file path for space placement parameters.
    /// </summary>
    public static string SpacePlacingConfigurationFile = "SpacePlacingConfigurationFile.xlm";
    
    /// <summary>
    /// Configuration file path for room placement parameters.
    /// </summary>
    public static string RoomPlacingConfigurationFile = "RoomPlacingConfigurationFile.xlm";
    
    /// <summary>
    /// Revit category name for MEP spaces.
    /// </summary>
    public static string wordMEPSpaces = "OST_MEPSpaces";
    
    /// <summary>
    /// Revit category name for rooms.
    /// </summary>
    public static string wordRooms = "OST_Rooms";
    
    /// <summary>
    /// Revit built-in category prefix.
    /// </summary>
    public static string wordOST = "OST_";

    /// <summary>
    /// Parameter name for HVAC identifier shared parameters.
    /// </summary>
    public static string parameterName_HVACId = "HVAC ID";
    
    /// <summary>
    /// File path for selected parameters for specified supply air flow calculations.
    /// </summary>
    public static string SpecifiedSupplyAirflowSelectedParametersFile = "SpecifiedSupplyAirflowSelectedParameters.xml";

    /// <summary>
    /// File path for selected parameters for specified exhaust air flow calculations.
    /// </summary>
    public static string SpecifiedExaustAirflowSelectedParametersFile = "SpecifiedExaustAirflowSelectedParameters.xml";
    
    /// <summary>
    /// Parameter name for room/space level information.
    /// </summary>
    public static string Level_ParameterName = "Level";
    
    /// <summary>
    /// Parameter name for calculated area values.
    /// </summary>
    public static string Area_ParameterName = "Area";
    
    /// <summary>
    /// Parameter name for calculated volume values.
    /// </summary>
    public static string Volume_ParameterName = "Volume";

    /// <summary>
    /// Parameter name for supply air changes per hour (default) calculations.
    /// </summary>
    public static string SupplyAirChangesPerHour_ParameterName(ParametersMappingData parameterMappingData)
    {
        // The literal is both the fallback name and the tooltip key used to look up a user
        // mapping, so renaming it breaks existing mappings as well as the default.
        string parameterName = "Supply Air Changes per Hour";
        {
            // A null mapping or one without this tooltip key leaves the built-in name;
            // ContainsByToolTipName is checked first so the lookup below is only reached for a key
            // that is present.
            if (parameterMappingData != null && parameterMappingData.ContainsByToolTipName(parameterName))
            {
                // The mapped entry's Name replaces the default, e.g. a mapping that pairs "Supply
                // Air Changes per Hour" with "ACH Supply" makes this method return "ACH Supply".
                parameterName = parameterMappingData.GetParameterMapedDataByToolTipName(parameterName).Name;
            }
        }
        // Every path returns a name: the mapped one when found, otherwise the default literal.
        return parameterName;
    }

    /// <summary>
    /// Parameter name for supply air per area (default) calculations.
    /// </summary>
    public static string SupplyAirPerArea_ParameterName(ParametersMappingData parameterMappingData)
    {
        // Same lookup rule as the method above; this literal is also the tooltip key, so changing
        // it drops any saved mapping for it.
        string parameterName = "Supply Air per Area";
        {
            if (parameterMappingData != null && parameterMappingData.ContainsByToolTipName(parameterName))
            {
                parameterName = parameterMappingData.GetParameterMapedDataByToolTipName(parameterName).Name;
            }
        }
        return parameterName;
    }

    /// <summary>
    /// Parameter name for supply air per person (default) calculations.
    /// </summary>
    public static string SupplyAirPerPerson_ParameterName(ParametersMappingData parameterMappingData)
    {
        // Default name and mapping key; a null mapping returns this text unchanged.
        string parameterName = "Supply Air per Person";
        {
            if (parameterMappingData != null && parameterMappingData.ContainsByToolTipName(parameterName))
            {
                parameterName = parameterMappingData.GetParameterMapedDataByToolTipName(parameterName).Name;
            }
        }
        return parameterName;
    }

    /// <summary>
    /// Parameter name for specified supply air flow (default) calculations.
    /// </summary>
    public static string SpecifiedSupplyAirflow_ParameterName(ParametersMappingData parameterMappingData)
    {
        // The mapping key here is matched by tooltip name, not by the returned parameter name, so
        // two keys mapped to one Name give both methods the same result.
        string parameterName = "Specified Supply Airflow";
        {
            if (parameterMappingData != null && parameterMappingData.ContainsByToolTipName(parameterName))
            {
                parameterName = parameterMappingData.GetParameterMapedDataByToolTipName(parameterName).Name;
            }
        }
        return parameterName;
    }

    /// <summary>
    /// Parameter name for exhaust air changes per hour (default) calculations.
    /// </summary>
    public static string ExhaustAirChangesPerHour_ParameterName(ParametersMappingData parameterMappingData)
    {
        // Exhaust names follow the same rule as the supply ones: the literal is both the fallback
        // and the tooltip key.
        string parameterName = "Exhaust Air Changes per Hour";
        {
            if (parameterMappingData != null && parameterMappingData.ContainsByToolTipName(parameterName))
            {
                parameterName = parameterMappingData.GetParameterMapedDataByToolTipName(parameterName).Name;
            }
        }
        return parameterName;
    }

    /// <summary>
    /// Parameter name for exhaust air per area (default) calculations.
    /// </summary>
    public static string ExhaustAirPerArea_ParameterName(ParametersMappingData parameterMappingData)
    {
        // Default name and mapping key; a null mapping returns this text unchanged.
        string parameterName = "Exhaust Air per Area";
        {
            if (parameterMappingData != null && parameterMappingData.ContainsByToolTipName(parameterName))
            {
                parameterName = parameterMappingData.GetParameterMapedDataByToolTipName(parameterName).Name;
            }
        }
        return parameterName;
    }

    /// <summary>
    /// Parameter name for exhaust air per person (default) calculations.
    /// </summary>
    public static string ExhaustAirPerPerson_ParameterName(ParametersMappingData parameterMappingData)
    {
        // Default name and mapping key; a null mapping returns this text unchanged.
        string parameterName = "Exhaust Air per Person";
        {
            if (parameterMappingData != null && parameterMappingData.ContainsByToolTipName(parameterName))
            {
                parameterName = parameterMappingData.GetParameterMapedDataByToolTipName(parameterName).Name;
            }
        }
        return parameterName;
    }

    /// <summary>
    /// Parameter name for exhaust air per space (default) calculations.
    /// </summary>
    public static string ExhaustAirPerSpace_ParameterName(ParametersMappingData parameterMappingData)
    {
        // Default name and mapping key; a null mapping returns this text unchanged.
        string parameterName = "Exhaust Air per Space";
        {
            if (parameterMappingData != null && parameterMappingData.ContainsByToolTipName(parameterName))
            {
                parameterName = parameterMappingData.GetParameterMapedDataByToolTipName(parameterName).Name;
            }
        }
        return parameterName;
    }

    /// <summary>
    /// Parameter name for exhaust air per fixture unit (default) calculations.
    /// </summary>
    public static string ExhaustAirPerFixtureUnit_ParameterName(ParametersMappingData parameterMappingData)
    {
        // Default name and mapping key; a null mapping returns this text unchanged.
        string parameterName = "Exhaust Air per Fixture Unit";
        {
            if (parameterMappingData != null && parameterMappingData.ContainsByToolTipName(parameterName))
            {
                parameterName = parameterMappingData.GetParameterMapedDataByToolTipName(parameterName).Name;
            }
        }
        return parameterName;
    }

    /// <summary>
    /// Parameter name for specified exhaust air flow (default) calculations.
    /// </summary>
    public static string SpecifiedExhaustAirflow_ParameterName(ParametersMappingData parameterMappingData)
    {
        // Default name and mapping key; a null mapping or a missing key returns this text
        // unchanged.
        string parameterName = "Specified Exhaust Airflow";
        {
            if (parameterMappingData != null && parameterMappingData.ContainsByToolTipName(parameterName))
            {
                parameterName = parameterMappingData.GetParameterMapedDataByToolTipName(parameterName).Name;
            }
        }
        return parameterName;
    }
}
