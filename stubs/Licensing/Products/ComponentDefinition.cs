// Stand-in for the licence service's Ac.Products.ComponentDefinition: a component's id and name.
namespace Ac.Products
{
    public class ComponentDefinition
    {
        public ComponentDefinition(string id, string name) { Id = id; Name = name; }
        public string Id { get; }
        public string Name { get; }
    }
}
