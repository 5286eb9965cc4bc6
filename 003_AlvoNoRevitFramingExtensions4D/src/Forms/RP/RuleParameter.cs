namespace AlvoNo.Revit.FramingExtensions4D.Forms.RP
{
    /// <summary>
    /// One parameter of a rule-parameter tab.
    /// </summary>
    public class RuleParameter
    {
        public object ValueObject { get; set; }
    }
}
