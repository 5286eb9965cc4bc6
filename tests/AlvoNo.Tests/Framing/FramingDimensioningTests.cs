using System.Linq;
using AlvoNo.ElementExtentions;
using AlvoNo.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality;
using AlvoNo.Revit.FramingDimensioning.BusinessLogic.Measure;
using AlvoNo.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using AlvoNo.Revit.FramingDimensioning.BusinessLogic.Measure.Enums;
using AlvoNo.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using AlvoNo.Revit.FramingDimensioning.DataAccess.Repositories;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.Framing
{
    public class FramingDimensioningTests
    {
        [Fact]
        public void ParallelLinesDirectionEqualityComparer_MatchesParallelLinesOfEitherSense()
        {
            var comparer = new ParallelLinesDirectionEqualityComparer();
            var a = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(2, 1, 0));
            var reversedElsewhere = Line.CreateBound(new XYZ(14, 7, 5), new XYZ(10, 5, 5));
            var other = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(0, 1, 0));

            Assert.True(comparer.Equals(a, reversedElsewhere));
            Assert.Equal(comparer.GetHashCode(a), comparer.GetHashCode(reversedElsewhere));
            Assert.False(comparer.Equals(a, other));
        }

        [Fact]
        public void SingleElementMeasurerGeneric_DimensionsALineElementEndToEndWithTheRulesType()
        {
            var doc = new Document();
            var view = new View(doc);
            var dimensionType = new DimensionType(doc);
            var beam = new FamilyInstance(doc, null, Line.CreateBound(new XYZ(0, 0, 0), new XYZ(10, 0, 0)), BuiltInCategory.OST_StructuralFraming);
            var measurer = new SingleElementMeasurerGeneric(new DocumentContainer(new UIDocument(doc)),
                new ElementMeasureRule { DimensionType = dimensionType }, new DimensionTypesRepository(doc), view);

            var dimension = measurer.Measure(beam).Single();

            Assert.Same(dimension, doc.GetElement(dimension.Id));
            Assert.Same(dimensionType, dimension.DimensionType);
            Assert.Same(view, dimension.View);
            // Its two references are the beam's ends, so it measures the beam's length.
            Assert.Equal(new[] { 0.0, 10.0 }, dimension.References.Cast<Reference>().Select(r => r.GlobalPoint.X));
            Assert.Null(measurer.Measure(null));
        }

        [Fact]
        public void MeasurementBase_MovesItsLineAndIsSlopedOnlyByCategory()
        {
            var measurement = new MeasurementBase { MeasureLine = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(3, 0, 0)) };
            Assert.Equal(0, measurement.References.Size);
            Assert.False(measurement.IsSlopedStrFraming());

            measurement.MoveTo(new XYZ(1, 2, 0));
            Assert.True(measurement.MeasureLine.GetEndPoint(0).IsAlmostEqualTo(new XYZ(1, 2, 0)));
            Assert.True(measurement.MeasureLine.GetEndPoint(1).IsAlmostEqualTo(new XYZ(4, 2, 0)));

            measurement.MeasurementCategoryType = MeasurementCategory.Sloped;
            Assert.True(measurement.IsSlopedStrFraming());
        }
    }
}
