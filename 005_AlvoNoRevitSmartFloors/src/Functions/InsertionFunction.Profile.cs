using Autodesk.Revit.Creation;
using Autodesk.Revit.DB;
using AlvoNo.Geometry;
using System.Linq;

namespace AlvoNo.Revit.SmartFloors.Functions
{
    /// <summary>
    /// Builds closed floor outlines from picked points; each case appends edges head to tail so the
    /// last edge ends where the first began.
    /// </summary>
    public partial class InsertionFunction
    {
        /// <summary>
        /// Method to create profile of floor
        /// </summary>
        public static CurveArray CreateProfile(Autodesk.Revit.Creation.Application appCreation, XYZ bottom, XYZ top, // bottom and top points are mandatory
                                               XYZ topOrBottom, XYZ topEnd, XYZ bottomEnd) // User can define a point to be used as tooOrBottom or left topEnd or BottomEnd with null value
        {
            // floor profile
            CurveArray floorProfile = new CurveArray();

            // If its a rectangle(not 90 デ)
            if (bottom != null && top != null && topOrBottom == null && topEnd != null && bottomEnd != null)
            {
                // Four edges close the loop back to bottom, so the corners need not be right
                // angles.
                floorProfile.Append(LineUtils.NewLineBound(bottom, top));
                floorProfile.Append(LineUtils.NewLineBound(top, topEnd));
                floorProfile.Append(LineUtils.NewLineBound(topEnd, bottomEnd));
                floorProfile.Append(LineUtils.NewLineBound(bottomEnd, bottom));
            }
            // if it has a ptInterb after the final orientation has setted
            else if (bottom != null && top != null && topOrBottom != null && topEnd != null && bottomEnd != null)
            {
                // The extra point is placed between top and topEnd, giving a closed five-sided
                // outline.
                floorProfile.Append(LineUtils.NewLineBound(bottom, top));
                floorProfile.Append(LineUtils.NewLineBound(top, topOrBottom));
                floorProfile.Append(LineUtils.NewLineBound(topOrBottom, topEnd));
                floorProfile.Append(LineUtils.NewLineBound(topEnd, bottomEnd));
                floorProfile.Append(LineUtils.NewLineBound(bottomEnd, bottom));
            }
            // if it has a ptInterb and bottomend is not defined because the polygon is not finished
            else if (bottom != null && top != null && topOrBottom == null && topEnd != null && bottomEnd == null)
            {
                // With bottomEnd still unset the outline is closed as a triangle back to bottom,
                // so a preview can be drawn mid-pick.
                floorProfile.Append(LineUtils.NewLineBound(bottom, top));
                floorProfile.Append(LineUtils.NewLineBound(top, topEnd));
                floorProfile.Append(LineUtils.NewLineBound(topEnd, bottom));
            }
            // Any other null combination matches no case and returns an empty array.
            return floorProfile;
        }
    }
}
