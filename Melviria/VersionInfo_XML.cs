/*
 * Returns the assembly that contains this code, so callers can read its metadata.
 */
namespace Melviria
{
	public static class VersionInfo_XML
	{
		public static System.Reflection.Assembly GetInfo()
		{
			return System.Reflection.Assembly.GetExecutingAssembly();
		}
	}
}
