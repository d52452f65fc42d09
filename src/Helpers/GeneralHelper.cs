/*
 * Declares an internal helper class holding a static flag and a Setup entry point.
 */
using DXLtoPSTConverter;

namespace Helpers
{
    class GeneralHelper
    {
        private static bool initialized;
        internal static void Setup()
        {
           
        }
      
    }
}
