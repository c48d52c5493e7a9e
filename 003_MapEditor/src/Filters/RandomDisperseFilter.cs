using System;
using MapEditor.Document;
using MapEditor.FilterAttributes;

namespace MapEditor.Filters {
    /// <summary>
    /// Registered as a "Distort" filter. Running it changes nothing.
    /// </summary>
    [DescriptionAttribute("Random Disperse", "Distort")]
    internal class RandomDisperseFilter : IFilter {
        public void Filter(IEditContext state) {
        }
    }
}
