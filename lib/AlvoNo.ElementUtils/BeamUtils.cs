using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class BeamUtils
    {
        /// <summary>
        /// The beam's width: its "b" parameter, read from the instance or else from its type; 0 when neither has it.
        /// </summary>
        public static double GetB(Element beam)
        {
            var parameter = beam.LookupParameter("b")
                ?? beam.Document.GetElement(beam.GetTypeId())?.LookupParameter("b");
            return parameter?.AsDouble() ?? 0;
        }
    }
}
