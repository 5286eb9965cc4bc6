/*
 * Decides which Revit elements may serve as floor supports: straight structural walls of basic or
 * curtain kind, structural framing family instances, and straight grids. SupportSelectionUtils
 * holds the static tests, and SupportWithExcludedSelectionFilter applies them during a pick while
 * rejecting any element whose UniqueId is in a given list.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using AlvoNo.ElementExtentions;
using AlvoNo.Utilities.Extensions;
using AlvoNo.ElementUtils;
using AlvoNo.Geometry;
using Autodesk.Revit.Attributes;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.Selection
{

	public class SupportSelectionUtils
	{
		/// <summary>
		/// HasValidType runs first and returns false for null or non-wall elements, so Category is
		/// read only for walls.
		/// </summary>
		public static bool IsValidWall(Element element)
		{
			return HasValidType(element)
			       && IsStraightWall(element)
			       && IsStructuralWall(element)
			       && element.Category.Id.IntOrLong() == (int) BuiltInCategory.OST_Walls;
		}

		public static bool IsValidInnerSupportWall(Element element)
		{
			return element != null
			       && element.Category.Id.IntOrLong() == (int) BuiltInCategory.OST_Walls
			       && HasValidType(element)
			       && IsStraightWall(element) && IsStructuralWall(element);
		}

		private static bool HasValidType(Element element)
		{
			if (element != null && element is Wall)
			{
				Wall wallElem = element as Wall;
				// Stacked and unknown wall kinds fail.
				if (wallElem.WallType.Kind == WallKind.Basic || wallElem.WallType.Kind == WallKind.Curtain)
				{
					return true;
				}
			}
			return false;
		}

		private static bool IsStructuralWall(Element element)
		{
			if (element != null && element is Wall)
			{
				var structuralParameter = element.GetParameter(BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT);
				// The structural flag must read exactly 1; a wall without the parameter counts as
				// non-structural.
				if (structuralParameter != null && structuralParameter.AsInteger() == 1)
				{
					return true;
				}
			}
			return false;
		}

		public static bool IsValidBeam(Element element)
		{
			// Any family instance in the structural framing category passes, with no check on its
			// shape.
			return element != null
			       && element is FamilyInstance
			       && element.Category.Id.IntOrLong() == (int) BuiltInCategory.OST_StructuralFraming;
		}


		private static bool IsStraightWall(Element element)
		{
			if (element != null && element is Wall)
			{
				var locCurve = (element as Wall).GetLocationCurveCurve();
				// A wall without a location curve fails; any non-cyclic location curve is
				// accepted.
				if (!(locCurve is null) && !locCurve.IsCyclic)
				{
					return true;
				}
			}

			return false;
		}

		public static bool IsValidGrid(Element element)
		{
			// Curved grids are rejected.
			return element != null
			       && element is Grid
			       && element.Category.Id.IntOrLong() == (int) BuiltInCategory.OST_Grids
			       && !((Grid) element).IsCurved;
		}

		/// <summary>
		/// Walls go through IsValidInnerSupportWall, which applies the same tests as IsValidWall in
		/// a different order.
		/// </summary>
		public static bool IsValidInnerSupport(Element e) =>
			e != null && (IsValidInnerSupportWall(e) || IsValidBeam(e) || IsValidGrid(e));
	}
	
	public class SupportWithExcludedSelectionFilter : ISelectionFilter
	{
		private IList<string> _excludedGuids;

		/// <summary>
		/// A null list throws at once, so IsExcluded can always call Contains.
		/// </summary>
		public SupportWithExcludedSelectionFilter(IList<string> excludedGuids)
		{
			if (excludedGuids is null)
			{
				throw new ArgumentNullException("excludedGuids");
			}

			_excludedGuids = excludedGuids;
		}


		/// <summary>
		/// Validity is tested first, so IsExcluded is reached only for non-null elements.
		/// </summary>
		public bool AllowElement(Element element)
		{
			return (SupportSelectionUtils.IsValidWall(element) || SupportSelectionUtils.IsValidBeam(element) ||
			        SupportSelectionUtils.IsValidGrid(element))
			       && !IsExcluded(element);
		}

		private bool IsExcluded(Element element)
		{
			// Exact, case-sensitive string match on UniqueId.
			return _excludedGuids.Contains(element.UniqueId);
		}

		public bool AllowReference(Reference reference, XYZ position)
		{
			// Every reference passes, so filtering happens only at element level.
			return true;
		}
	}
}
