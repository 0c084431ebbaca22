namespace Melviria {
  /// <summary>
  /// Точка входа в сборку dll
  /// </summary>
  internal static class Start {
    public static void Main() {
      // The empty body means only the constructor and Dispose run, in that order.
      using (new DataAccessLayer()) {
      }
    }
  }
}
namespace Melviria {
	/// <summary>
    /// Информация о текущей сборке
    /// </summary>
    public static class VersionInfo_DataAccessLayer {
        /// <summary>
        /// Получить атрибуты исполняемой сборки
        /// </summary>
        /// <returns></returns>
        public static System.Reflection.Assembly GetInfo() {
            // Returns the assembly containing this code, the library itself, not the calling
            // application's entry assembly.
            return System.Reflection.Assembly.GetExecutingAssembly();
        }
    }
}
