using System.Collections.Generic;

namespace genkhord
{
    public partial class SamplePrompts
    {
        /// <summary>
        /// Static, so every SamplePrompts instance shares one list, starting empty.
        /// </summary>
        private static List<string> prompts = new List<string>();
    }
}
