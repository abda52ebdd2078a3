// Stand-in for the Windows taskbar's jump list (a host service, not rebuilt here): on Windows the recently
// played files are offered there. This machine has no taskbar, so the list is handed to nothing.
using System.Collections.Generic;

namespace genkhord
{
    public static class JumpListUtil
    {
        public static void UpdateJumpList(List<Detector.BItem> items)
        {
        }
    }
}
