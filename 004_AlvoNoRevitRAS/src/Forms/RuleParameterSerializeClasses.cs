/*
 * Stores named rule parameter sets and a default rule name in classes with public fields and
 * parameterless constructors, the shape that XmlSerializer can write and read.
 */
using AlvoNo.Revit.RAS.Classes.Area;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AlvoNo.Revit.RAS.Forms
{
    public class RulesPaerametersSerializationEntity
    {
        public RuleParameterSet rulesParameters;
        public string name;

        public RulesPaerametersSerializationEntity()
        {
            // Starts non-null so a new entry can be filled in right away.
            rulesParameters = new RuleParameterSet();
        }

    }
    public class RulesParametrsSerializationInfo
    {
        public List<RulesPaerametersSerializationEntity> rules;
        public string defaultRuleName;

        public RulesParametrsSerializationInfo()
        {
            // Starts as an empty list rather than null, so rules can be added at once.
            rules = new List<RulesPaerametersSerializationEntity>();
        }
    }

    public static class PreselectedRulesXML
    {
        /// <summary>
        /// A bare file name with no directory part.
        /// </summary>
        public static string xmlFileName = "RuleList.xml";
    }
}
