using System.Reflection;

namespace Melviria.EvriroXML
{
    /// <summary>
    /// Deze methode retourneert informatie over de assembly, waaronder versienummer.
    /// </summary>
    public static class VersionInfo_Interface
    {
        /// <summary>
        /// Returns the assembly this code is compiled into, so callers read the add-on's own name
        /// and version rather than those of the host program.
        /// </summary>
        public static Assembly GetInfo()
        {
            return Assembly.GetExecutingAssembly();
        }
    }
}
