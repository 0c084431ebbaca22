/*
 * Returns the assembly containing this class, so callers can read its version metadata.
 */
using System.Reflection;

namespace Melviria.EvriroXML
{
    public static class VersionInfo_Declaration
    {
        public static Assembly GetInfo()
        {
            return Assembly.GetExecutingAssembly();
        }

    }
}
