// Stand-in for the licence service's Ac.Products.Parameter: one key and value of a package's or
// component's metadata.
namespace Ac.Products
{
    public class Parameter
    {
        public Parameter(string key, string value) { Key = key; Value = value; }
        public string Key { get; }
        public string Value { get; }
    }
}
