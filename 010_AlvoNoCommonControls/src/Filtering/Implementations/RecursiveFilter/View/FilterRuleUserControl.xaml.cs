using System.Windows;
using System.Windows.Controls;

using AlvoNo.BimCore.BimComponentFilters;
using AlvoNo.Common.Extensions;
using AlvoNo.CommonControls.Filtering.Enums;
using AlvoNo.Repository.Model.Elements.ParameterComponent;

namespace AlvoNo.CommonControls.Filtering.Implementations.RecursiveFilter.View;

public partial class FilterRuleUserControl : UserControl
{

    /// <summary>
    /// Sets no DataContext, so bindings resolve against the one inherited from the containing
    /// element.
    /// </summary>
    public FilterRuleUserControl()
    {
        this.InitializeComponent();
    }
}
