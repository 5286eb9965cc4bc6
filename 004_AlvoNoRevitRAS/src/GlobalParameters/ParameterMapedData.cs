using Autodesk.Revit.DB;
using AlvoNo.ElementUtils;

namespace AlvoNo.Revit.RAS.GlobalParameters
{
    /// <summary>
    /// This classs represents a parameter mapped data.
    /// </summary>
    public class ParameterMapedData
    {
        #region properties
        /// <summary>
        /// Build in parameter.
        /// </summary>
        public BuiltInParameter builtInParameter = (BuiltInParameter)(-1);
        /// <summary>
        /// Name on the parameter.
        /// </summary>
        public string Name = string.Empty;
        /// <summary>
        /// Tooltip name on the parameter..
        /// </summary>
        public string ToolTipName = string.Empty;
        #endregion
        #region constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        internal ParameterMapedData()
        {
        }
        /// <summary>
        /// Constructor with name anf tooltip name including parameters.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="tooltipName"></param>
        internal ParameterMapedData(string name, string tooltipName)
        {
            try
            {
                // IsDefined matches case-sensitively, while Parse ignores case. So only exact enum
                // names are turned into a built-in parameter.
                if ((!string.IsNullOrWhiteSpace(tooltipName)) && (System.Enum.IsDefined(typeof(BuiltInParameter), tooltipName)))
                {
                    builtInParameter = (BuiltInParameter)System.Enum.Parse(typeof(BuiltInParameter), tooltipName, true);
                }
            }
            catch
            {
                // The value -1 marks "no built-in parameter", and the lookup below checks for it.
                builtInParameter = (BuiltInParameter)(-1);
            }
            Name = name;
            ToolTipName = tooltipName;
        }
        #endregion

        #region GetParameterByMappingData
        /// <summary>
        /// Get parameter by mapping data.
        /// </summary>
        /// <param name="element">Element.</param>
        /// <returns>Parameter.</returns>
        internal Parameter GetParameterByMappingData(Element element)
        {
            Parameter parameter = null;
            try
            {
                // The lookup order is the built-in parameter, then Name, then ToolTipName. Each
                // step runs only when the previous one found nothing.
                if ((long)builtInParameter != -1)
                {
                    parameter = element.GetParameter(builtInParameter);
                }
                if (parameter == null)
                {
                    parameter = element.GetParameter(Name);
                }
                if (parameter == null)
                {
                    parameter = element.GetParameter(ToolTipName);
                }
            }
            catch 
            {
                parameter = null;
            }
            return parameter;
        }
        #endregion
    }
}
