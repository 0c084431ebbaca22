/*
 * Exposes the assembly containing this code through one static call.
 */
using System.Reflection;

namespace Melviria.EvriroXML
{
    public static class VersionInfo_DorroDex
    {
        public static Assembly GetInfo()
        {
            return Assembly.GetExecutingAssembly();
        }
    }
}
