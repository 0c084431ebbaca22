using System.Reflection;

namespace Melviria.EvriroXML
{
    /// <summary>
    /// This class' only purpose is to return information about the assembly that it is written in. The information
    /// can then be accessed with: <objectname>.VersionInfo.GetInfo().GetName() or
    /// <objectname>.VersionInfo.GetInfo().ImageRuntimeVersion
    /// </summary>
    public static class VersionInfo_SMPWIN
    {
        /// <summary>
        /// Returns the assembly that contains this class, not the assembly of the caller.
        /// </summary>
        public static Assembly GetInfo()
        {
            return Assembly.GetExecutingAssembly();
        }
    }
}
