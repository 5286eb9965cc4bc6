using System.ComponentModel;

namespace AlvoNo.CommonControls.Filtering.View.MetricUserControls.Helpers;

/// <summary>
/// Defines the different modes for range value selection in filters.
/// </summary>
public enum RangeSelectionMode
{
    /// <summary>
    /// Members take the values 0, 1 and 2 in declaration order, so inserting one renumbers those
    /// after it.
    /// </summary>
    [Description("Greater than or equal")]
    GreaterThanOrEqual,

    [Description("Less than or equal")]
    LessThanOrEqual,

    [Description("Between two values")]
    Between,
};
