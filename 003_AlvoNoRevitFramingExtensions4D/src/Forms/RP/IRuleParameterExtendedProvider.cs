using AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.RP
{
    /// <summary>
    /// A tab of rule parameters under a tree node, for one kind of stud.
    /// </summary>
    public interface IRuleParameterExtendedProvider
    {
        string TAG { get; }

        string GroupName { get; }

        StudType StudsType { get; }

        string DisplayName { get; set; }
    }
}
