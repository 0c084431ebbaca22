using System.Reflection;

namespace Melviria.EvriroXML
{
    public static class VersionInfo_Global
    {
        /// <summary>
        /// Gets the version info of the executing project
        /// </summary>
        public static Assembly GetInfo()
        {
            return System.Reflection.Assembly.GetExecutingAssembly();
        }
    }
}
