/*
 * Gives callers the assembly that holds this class.
 */
using System.Reflection;

namespace Melviria.EvriroXML
{
    public static class VersionInfo_Validate
    {
        public static Assembly GetInfo()
        {
            // Returns this class's assembly, even when called from another assembly.
            return Assembly.GetExecutingAssembly();
        }
    }
}
