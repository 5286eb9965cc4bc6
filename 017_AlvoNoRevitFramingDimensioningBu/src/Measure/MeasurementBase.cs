/*
 * Holds the data for one Revit dimension: a measure line, the references it spans, extra
 * references keyed by string, a direction, and a category that marks sloped structural framing.
 * The constructor starts it with empty reference collections and a zero direction.
 */
using Autodesk.Revit.DB;
using AlvoNo.Geometry.Extensions;
using AlvoNo.Revit.FramingDimensioning.BusinessLogic.Measure.Enums;
using System.Collections.Generic;


namespace AlvoNo.Revit.FramingDimensioning.BusinessLogic.Measure 
{
    public class MeasurementBase 
    {
        public XYZ RealMeasurementDirectionInSlopedStrFraming { get; set; }

        public XYZ PerpendicularToRealMeasurementDirectionInSlopedStrFraming { get; set; }

        public bool FlipDimension { get; set; }

        public virtual Line MeasureLine { get; set; }

        public virtual ReferenceArray References { get; set; }

        public virtual Dictionary<string, Reference> DuplicateReferences { get; set; }

        public virtual XYZ Direction { get; set; }

        public MeasurementCategory MeasurementCategoryType { get; set; }

        public string Tag { get; set; }

        public MeasurementBase() {
            // Initialize assigns virtual properties, so a subclass's overriding setters run here,
            // before its own constructor body.
            Initialize();
        }

        private void Initialize() 
        {
            References = new ReferenceArray();
            DuplicateReferences = new Dictionary<string, Reference>();
            Direction = XYZ.Zero;
        }

        public virtual void MoveTo(XYZ point) {
            // Replaces MeasureLine with the line the geometry extension returns for the point,
            // instead of changing it in place.
            MeasureLine = MeasureLine.MoveTo(point);
        }

        public bool IsSlopedStrFraming() {
            // Only the Sloped category returns true.
            return MeasurementCategoryType == MeasurementCategory.Sloped;
        }
    }
}
