using System.ComponentModel;

namespace AlvoNo.ElementUtils
{
    /// <summary>
    /// Parameters known under several names (languages); the description lists them, separated by ';'.
    /// </summary>
    public enum ParameterName
    {
        [Description("Lenght;Length;lengte")]
        Length,

        [Description("b")]
        Width
    }
}
