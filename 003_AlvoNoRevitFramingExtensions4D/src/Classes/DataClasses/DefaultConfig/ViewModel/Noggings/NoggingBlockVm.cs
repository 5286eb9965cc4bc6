using AlvoNo.Revit.FramingExtensions4D.Forms.RP;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>
    /// The tab of one nogging block; blocks after the first are numbered.
    /// </summary>
    public class NoggingBlockVm : IRuleParameterExtendedProvider
    {
        public string TAG { get; set; }

        public string GroupName { get; set; }

        public StudType StudsType { get; set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// Zero-based position of the block.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Nothing for the first block, else a space and its one-based number.
        /// </summary>
        public string GetIndexString()
        {
            return Index <= 0 ? string.Empty : " " + (Index + 1);
        }
    }
}
