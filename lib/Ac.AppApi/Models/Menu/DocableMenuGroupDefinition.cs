using System;

namespace Ac.AppApi.Models.Menu
{
    [Serializable]
    public class DocableMenuGroupDefinition
    {
        public string Text { get; set; }
    }
}
