/*
 * Exposes the assembly that holds this code through one static method.
 */
using System.Reflection;

namespace Melviria
{
    public static class VersionInfo_PrintPreview
    {
        public static Assembly GetInfo()
        {
            return Assembly.GetExecutingAssembly();
        }
    }
}
