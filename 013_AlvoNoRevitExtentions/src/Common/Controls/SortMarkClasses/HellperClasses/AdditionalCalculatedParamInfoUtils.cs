/*
 * Builds parameter descriptors for three special list entries, each keyed by a fixed GUID string:
 * picking a predefined configuration, creating a new shared parameter, and a calculated sort mark
 * number. The matching extension methods recognise these entries later by comparing a uid with the
 * same strings.
 */
using AlvoNo.BimCore.Enums;
using AlvoNo.ElementExtentions;
using AlvoNo.Revit.Extentions.Utilities;
using Autodesk.Revit.DB;
using ParamInfo = AlvoNo.BimCore.Models.Parameters.ParamInfo;

namespace AlvoNo.Revit.Extentions.Common.Controls.SortMarkClasses.HellperClasses;

public static class AdditionalCalculatedParamInfoUtils
{
    /// <summary>
    /// Both the constructor and IsByConfigParam read this field, so reassigning it changes which
    /// uids match.
    /// </summary>
    public static string ByConfigParamGuid = "6D0E0173-3C21-4896-B996-9FB0F8EF743B";

    public static BimCore.Models.Parameters.ParamInfo ConstructByConfigurationParamInfo()
    {
        return new ParamInfo(ByConfigParamGuid,
            TranslationUtilities.GetText(@"globalCaptionParameterByConfiguration",
                @"<Select Predefined Configuration with Parameter>"));
    }

    public static string CreateSharedParamGuid = "9F2B2CB6-2F4E-4915-B0DB-F47B31083911";

    public static BimCore.Models.Parameters.ParamInfo ConstructCreateSharedParamParamInfo() =>
            new(CreateSharedParamGuid,
                TranslationUtilities.GetText(@"globalCaptionCreateNewSharedParameterItem",@"<Create New Shared Parameter>"));
    

    /// <summary>
    /// Gives the create-shared-parameter entry as the other descriptor type, marked virtual with no
    /// storage type, sharing the same GUID so IsCreateSharedParamGuid matches either form.
    /// </summary>
    public static ElementExtentions.ParameterInfo ConstructCreateSharedParamParameterInfo() =>
        new(TranslationUtilities.GetText(@"globalCaptionCreateNewSharedParameterItem", "<Create New Shared Parameter>"), StorageType.None)
        {
            Virtual = true,
            Uid = CreateSharedParamGuid
        };


    public static string CalculatedSortMarkParamGuid = "954C61B0-1066-4FE2-89EE-4832D32C8857";
    
    /// <summary>
    /// Describes the sort mark number as a read-only shared integer parameter.
    /// </summary>
    public static ParamInfo ConstructSortMarkNumberParameterData() =>
        new()
        {
            Uid = CalculatedSortMarkParamGuid,
            Name = TranslationUtilities.GetText("globalCaptionSortMarkNumber", @"Sort Mark Number"),
            Source = ParameterSource.Shared,
            ParamStorageType = StorageType.Integer,
            IsReadOnly = true
        };


    /// <summary>
    /// The string comparison is ordinal and case-sensitive, so a lowercase GUID or a null uid
    /// returns false.
    /// </summary>
    public static bool IsByConfigParam(this string uid) => uid == ByConfigParamGuid;
    public static bool IsCreateSharedParamGuid(this string uid) => uid == CreateSharedParamGuid;
    public static bool IsCalculatedSortMarkParamGuid(this string uid) => uid == CalculatedSortMarkParamGuid;
}
