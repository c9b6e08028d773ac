using System;
using TelmeDor;

namespace GalveNia
{
	/// <summary>
	/// Settings of the panel kept in the registry under Config.RkeyMain\Config.RegistryPathName
	/// (language, serial number of the control), and the notice that the current user or its
	/// permission level changed.
	/// </summary>
	public static class GetSetRegistry
	{
		public delegate void EventUserNameChangeDelegate(string username, int permissions);
		public static event EventUserNameChangeDelegate EventUserNameChange;

		public static void EventUserNameChangeFire(string username, int permissions)
		{
			if (EventUserNameChange != null)
				EventUserNameChange(username, permissions);
		}

		/// <summary>
		/// The serial number of the control in three parts, from the value "SerialNumber"
		/// ("nn.nnn.nn"); all zero when it is not stored.
		/// </summary>
		public static ulong[] GetSerialNumber()
		{
			ulong[] sn = new ulong[3];
			try
			{
				Microsoft.Win32.RegistryKey key = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
				string[] parts = ((string)key.GetValue("SerialNumber", "")).Split('.', '-', ' ');
				key.Close();
				if (parts.Length == 3)
					for (int i = 0; i < 3; i++)
						sn[i] = Convert.ToUInt64(parts[i]);
			}
			catch
			{
				sn = new ulong[3];
			}
			return sn;
		}

		/// <summary>
		/// The language of the panel (one of Config.LanguageStrings), "en-US" when none is stored.
		/// </summary>
		public static string GetLanguage()
		{
			Microsoft.Win32.RegistryKey key = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
			string lang = (string)key.GetValue("Language", "en-US");
			key.Close();
			if (lang == "")
				lang = "en-US";
			return lang;
		}

		public static void SetLanguage(string lang)
		{
			Microsoft.Win32.RegistryKey key = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
			key.SetValue("Language", lang);
			key.Close();
		}
	}
}
