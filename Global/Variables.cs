using System;

namespace Global
{
	/// <summary>
	/// Summary description for Variables
	/// </summary>
	public static class Variables
	{
		// Application variables
		public static string			ParentApp							= String.Empty;
		/// <summary>
		/// Minus one means no maximum four-week period has been set yet.
		/// </summary>
		public static int				MaxMogelijkePeriode4Weken			= -1;
	}
}
