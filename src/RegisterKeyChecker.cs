using Microsoft.Win32;
using System;

namespace GitElteraLibrary
{
	class RegisterKeyChecker
	{
		/// <summary>
		/// Returns null for an empty path or a missing subkey. The registry view follows the OS
		/// bitness, not this process's bitness.
		/// </summary>
		public static RegistryKey GetRegistryKey(RegistryHive rHive, string keyPath, bool writable = false)
		{
			if (string.IsNullOrEmpty(keyPath))
				return null;

			// Nella versione a 64 bit di regedit ci sono delle chiavi specifiche, 
			// per cui se va eseguito nel regedit di 32 bit va specificato RegistryView.Registry32.
			RegistryKey localKey = RegistryKey.OpenBaseKey(rHive, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
			return localKey.OpenSubKey(keyPath, writable);
		}
	}
}
