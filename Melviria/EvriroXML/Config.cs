using System.Configuration;

namespace Melviria.EvriroXML
{
	public static class Config
	{ //configuration access
		/// <summary>
		/// Opened once per process; every read and write shares this object and its file.
		/// </summary>
		private static Configuration _Configuration = ConfigurationManager.OpenExeConfiguration( ConfigurationUserLevel.None );
		private static AppSettingsSection _AppSettings = _Configuration.AppSettings;

		public static string AppSettings( string keyName )
		{ //return
			// A missing key makes the indexer give null, so reading Value throws and the empty
			// string comes back.
			try { return _AppSettings.Settings[keyName].Value; }
			catch { return ""; }
		}

		public static bool AppSettings( string keyName, string value )
		{ //set the value back
			try
			{
				_AppSettings.Settings[keyName].Value = value;
				_Configuration.Save( ConfigurationSaveMode.Modified );
				// Without the refresh, later ConfigurationManager reads keep the cached section
				// and miss the saved value.
				ConfigurationManager.RefreshSection( "appSettings" );
				return true;
			}
			catch { return false; }
		}

		public static bool AppSettings( string keyName, string value, bool createKey )
		{ //attempt to set. if error, try to create it and then set. wait for save completion.
			try
			{ //figure it exists:
				_AppSettings.Settings[keyName].Value = value;
				_Configuration.Save( ConfigurationSaveMode.Modified );
				ConfigurationManager.RefreshSection( "appSettings" );
				return true;
			}
			catch
			{ //event that it doesnt - create and try again.
				// A missing key throws above; only then is it added.
				if ( !createKey ) { return false; } //not being created?
				try
				{ //create it here.
					_AppSettings.Settings.Add( keyName, value );
					_Configuration.Save( ConfigurationSaveMode.Modified );
					ConfigurationManager.RefreshSection( "appSettings" );
					return true;
				}
				catch { return false; }
			}
		}
	}
}
