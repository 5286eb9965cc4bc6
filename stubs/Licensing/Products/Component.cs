// Stand-in for the licence service's Ac.Products.Component: an installed component's metadata,
// read from the settings file (see PackageSettings). It grants nothing.
namespace Ac.Products
{
    public class Component
    {
        public Component(string displayName, ParameterList parameters)
        {
            DisplayName = displayName;
            Parameters = parameters;
            Definition = new ComponentDefinition(parameters.GetValue("Id"), parameters.GetValue("Name"));
        }

        public string DisplayName { get; }
        public ParameterList Parameters { get; }
        public ComponentDefinition Definition { get; }
    }
}
