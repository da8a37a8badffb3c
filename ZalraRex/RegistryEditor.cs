using System;
using Microsoft.Win32;

namespace ZalraRex
{
	/// <summary>
	/// Static helpers rooted at HKEY_LOCAL_MACHINE. Writing there usually requires administrator
	/// rights.
	/// </summary>
	public class RegistryEditor
	{
		#region Write Registry Keys
		/// <summary>
		/// Writes a key to the registry with int type properties
		/// </summary>
		/// <param name="path">Registry location under local machine to write the Key for this machine</param>
		/// <param name="key">Actual name of the registry key to write</param>
		/// <param name="value">Value to assign the key</param>
		public static void WriteKey(string path, string key, int value)
		{
			RegistryKey rk;

			try
			{
				rk = GetKey(path);
				// Stored as a 32-bit DWORD.
				rk.SetValue(key, value, RegistryValueKind.DWord);
				rk.Close();
			}
			catch (Exception ex)
			{
				throw new TraceException(typeof(RegistryEditor), "System", "Error writing registry key: " + key + ".  Details: " + ex.Message);
			}
		}

		/// <summary>
		/// Writes a key to the registry with the string type
		/// </summary>
		/// <param name="path">Registry location under local machine to write the Key for this machine</param>
		/// <param name="key">Actual name of the registry key to write</param>
		/// <param name="value">Value to assign the key</param>
		public static void WriteKey(string path, string key, string value)
		{
			RegistryKey rk;

			try
			{
				rk = GetKey(path);
				rk.SetValue(key, value, RegistryValueKind.String);
				rk.Close();
			}
			catch (Exception ex)
			{
				throw new TraceException(typeof(RegistryEditor), "System", "Error writing registry key: " + key + ".  Details: " + ex.Message);
			}
		}
		#endregion

		#region Reading Registry Keys
		/// <summary>
		/// A missing value is written with defaultValue and read back, so reading can create both
		/// key and value. A string value such as "42" converts to 42.
		/// </summary>
		public static void ReadKey(string path, string key, ref int value, int defaultValue)
		{
			RegistryKey rk = GetKey(path);
			object o = rk.GetValue(key);
			if (o == null)
			{
				rk.SetValue(key, defaultValue);
				o = rk.GetValue(key);
			}
			rk.Close();
			try
			{
				value = Convert.ToInt32(o);
			}
			catch (Exception ex)
			{
				throw new TraceException(typeof(RegistryEditor), "System", "Error reading registry key: " + key + ".  Details: " + ex.Message);
			}
		}

		/// <summary>
		/// Same create-on-read rule. Values of any kind are returned through ToString.
		/// </summary>
		public static void ReadKey(string path, string key, ref string value, string defaultValue)
		{
			RegistryKey rk = GetKey(path);
			object o = rk.GetValue(key);

			if (o == null)
			{
				rk.SetValue(key, defaultValue);
				o = rk.GetValue(key);
			}
			rk.Close();

			if (o != null)
			{
				value = o.ToString();
				return;
			}
			else
			{
				throw new TraceException(typeof(RegistryEditor), "System", "Error reading registry key: " + key);
			}
		}
		#endregion

		#region Get Registry Key Interface
		/// <summary>
		/// CreateSubKey opens the path, or creates it when missing, with read-write access, so even
		/// reads can create keys.
		/// </summary>
		private static RegistryKey GetKey(string key)
		{
			RegistryKey HKLM = Registry.LocalMachine;
			RegistryKey rk = null;

			try
			{
				rk = HKLM.CreateSubKey(key, RegistryKeyPermissionCheck.ReadWriteSubTree);
			}
			catch (Exception ex)
			{
				throw new TraceException(typeof(RegistryEditor), "System", "Error reading registry key: " + ex.Message);
			}
			HKLM.Close();
			return rk;
		}
		#endregion
	}
}
