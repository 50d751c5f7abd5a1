/*
 * Collects a per-frame text trace of behavior-tree decisions. Nodes append to the shared builder
 * only while enabled is set. BeginSample clears it, and EndSample returns and clears it.
 */
using System.Text;


namespace BehaviorTree
{
    public static class BTDebugger
    {
        public static bool enabled = false;
        public static StringBuilder frameRecord = new StringBuilder();

        public static void BeginSample()
        {
            frameRecord.Length = 0;
        }

        public static string EndSample()
        {
            if(enabled)
            {
                var rst = frameRecord.ToString();
                frameRecord.Length = 0;

                return rst;
            }
            return string.Empty;
        }
    }
}
