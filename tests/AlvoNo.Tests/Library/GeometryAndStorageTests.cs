using System.Collections.Generic;
using AlvoNo.BimCore.Services.ElementProviders;
using AlvoNo.ElementExtentions.StorageClasses;
using AlvoNo.Geometry;
using AlvoNo.Utilities.ColorUtilities;
using Autodesk.Revit.DB;
using Xunit;

namespace AlvoNo.Tests.Library
{
    public class GeometryAndStorageTests
    {
        [Fact]
        public void LineComparer_MatchesLinesWithTheSameEndsInTheSameOrder()
        {
            var comparer = new LineComparer();
            var a = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(10, 0, 0));
            var b = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(10, 0, 0));
            var reversed = Line.CreateBound(new XYZ(10, 0, 0), new XYZ(0, 0, 0));

            Assert.True(comparer.Equals(a, b));
            Assert.Equal(comparer.GetHashCode(a), comparer.GetHashCode(b));
            Assert.False(comparer.Equals(a, reversed));
            Assert.Single(new HashSet<Line>(new[] { a, b }, comparer));
        }

        [Fact]
        public void ColorRGB_ConvertsHslToRgb()
        {
            System.Drawing.Color red = ColorRGB.FromHSL(0, 1, 0.5);
            Assert.Equal(System.Drawing.Color.FromArgb(255, 255, 0, 0), red);

            var grey = ColorRGB.FromHSL(1.0, 1, 0.5);
            Assert.Equal(new byte[] { 128, 128, 128 }, new[] { grey.R, grey.G, grey.B });
        }

        [Fact]
        public void InsertedElementData_DeleteRemovesOnlyTheFirstItemOfTheInsertedElement()
        {
            var doc = new Document();
            var host = new Element(doc);
            var inserted = new Element(doc);
            var data = new InsertedElementData();
            data.AddItem(host, inserted);
            data.AddItem(host, inserted);
            data.Items = null;
            data.AddItem(host, inserted);
            data.AddItem(inserted, host);

            data.Delete(inserted);

            Assert.Single(data.Items);
            Assert.Same(host, data.Items[0].InsertedElement);
        }

        [Fact]
        public void ElementsProviderOfType_GivesTheDocumentsElementsOfTheClass()
        {
            var doc = new Document();
            var symbol = new FamilySymbol(doc);
            new Element(doc);

            Assert.Equal(new[] { symbol }, new ElementsProviderOfType(typeof(FamilySymbol)).Provide(doc));
        }
    }
}
