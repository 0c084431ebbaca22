/*
 * Returns the assembly holding this code, so callers can read its metadata.
 */
using System.Reflection;

namespace Melviria.EvriroXML
{
    public static class VersionInfo_Object
    {

        public static Assembly GetInfo()
        {
            return Assembly.GetExecutingAssembly();
        }
    }
}
