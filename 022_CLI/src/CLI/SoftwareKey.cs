using System;
using System.IO;
using System.Security;
using Microsoft.Win32;

namespace CLI;

/// <summary>
/// Carries no state; the constructor does nothing.
/// </summary>
public class SoftwareKey
{
	public static string KeyRegDataElectreTerra = "Software\\EvveVo\\ElectreTerra";

	public static string KeySerial = "Serial";

	public unsafe SoftwareKey()
	{
	}

	/// <summary>
	/// The key algorithm is not part of this library, so no key is valid.
	/// </summary>
	public static bool CheckProKey(string serial)
	{
		return false;
	}

	/// <summary>
	/// Only a valid key carries an expiry date, so none reads as expired.
	/// </summary>
	public static bool IsExpired(string serial)
	{
		return false;
	}

	/// <summary>
	/// The serial stored for the machine, else for the user; empty when none is stored or the
	/// registry cannot be read.
	/// </summary>
	public static string GetSerial(string key, string name)
	{
		foreach (RegistryKey root in Roots())
		{
			try
			{
				using RegistryKey subKey = root.OpenSubKey(key);
				if (subKey?.GetValue(name) is string serial)
				{
					return serial;
				}
			}
			catch (Exception e) when (e is SecurityException or UnauthorizedAccessException or IOException)
			{
			}
		}
		return "";
	}

	/// <summary>
	/// Stores the serial for the machine (returns 0), else for the user (1); -1 when neither can
	/// be written.
	/// </summary>
	public static int SetSerial(string serial, string key, string name)
	{
		int result = 0;
		foreach (RegistryKey root in Roots())
		{
			try
			{
				using RegistryKey subKey = root.CreateSubKey(key);
				subKey.SetValue(name, serial);
				return result;
			}
			catch (Exception e) when (e is SecurityException or UnauthorizedAccessException or IOException)
			{
				result++;
			}
		}
		return -1;
	}

	private static RegistryKey[] Roots()
	{
		return OperatingSystem.IsWindows() ? new[] { Registry.LocalMachine, Registry.CurrentUser } : Array.Empty<RegistryKey>();
	}
}
