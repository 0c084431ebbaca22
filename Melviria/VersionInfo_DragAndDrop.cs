/*
 * Returns the assembly containing this code, for reading its metadata.
 */
using System.Reflection;

namespace Melviria
{
    public static class VersionInfo_DragAndDrop
    {
        public static Assembly GetInfo()
        {
            return Assembly.GetExecutingAssembly();
        }
    }
}
