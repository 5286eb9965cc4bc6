// Stand-in for the licence service's list of metadata parameters.
using System.Collections.Generic;

namespace Ac.Products
{
    public class ParameterList : List<Parameter>
    {
        /// <summary>The value of the key, or null when the metadata has none.</summary>
        public string GetValue(string key) => Find(p => p.Key == key)?.Value;
    }
}
