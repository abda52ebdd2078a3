using System;
using System.Collections.Generic;
using System.Linq;

namespace genkhord
{
    public partial class SamplePrompts
    {
        /// <summary>
        /// Refills the stored set before drawing when it holds count or fewer prompts.
        /// </summary>
        public static List<string> GetRandomPrompts(int count)
        {
            // Init only if prompts is null or not enough items
            if (prompts == null || prompts.Count <= count)
            {
                Init();
            }
            // Shuffles by ordering on fresh GUIDs; a count above the stored total returns every
            // prompt, fewer than requested.
            var retval = prompts.OrderBy(x => Guid.NewGuid()).Take(count).ToList();
            // This removes the retreived items from the prompts
            prompts = prompts.Except(retval).ToList();
            return retval;
        }
    }
}
