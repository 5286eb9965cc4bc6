// Stand-in for the XAML namespace of Microsoft.Xaml.Behaviors.Wpf: XAML files name its types
// through xmlns:i="http://schemas.microsoft.com/xaml/behaviors".
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]
