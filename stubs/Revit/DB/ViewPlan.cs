// Stand-in for Revit's Autodesk.Revit.DB.ViewPlan: a plan view (floor plan, area plan) of a level.
namespace Autodesk.Revit.DB
{
    public class ViewPlan : View
    {
        public ViewPlan(Document document, ViewType viewType, Level level) : base(document, viewType, level)
        {
            Category = new Category(BuiltInCategory.OST_Views);
        }

        /// <summary>The area scheme of an area plan.</summary>
        public AreaScheme AreaScheme { get; set; }
    }
}
