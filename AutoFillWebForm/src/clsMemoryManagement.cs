using System;

namespace AutoFillWebForm
{
    public class clsMemoryManagement
    {
        /// <summary>
        /// Frees the memory that is no longer referenced.
        /// </summary>
        public static void FlushMemory()
        {
            GC.Collect();
        }
    }
}
