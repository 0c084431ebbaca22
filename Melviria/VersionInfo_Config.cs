/*
 * Hands out the assembly holding this class, so callers can read its metadata.
 */
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Melviria
{
	public static class VersionInfo_Config
	{ //get version info
		public static Assembly GetInfo()
		{ return Assembly.GetExecutingAssembly(); }
	}
}
