/*
 * Reads and writes string values under a fixed two-level subkey of HKEY_CURRENT_USER whose names
 * come from lookups. Every method catches exceptions, prints the message to the console and falls
 * back: writes do nothing, RegistryValueExists returns false and GetRegistryValue returns an empty
 * string. GetRegistryValue checks existence first, so it opens the key twice.
 */
using Microsoft.Win32;
using System;
using System.Data;

public sealed class RegistryHelper
{
	#region Constructor

	public RegistryHelper()
	{
	}

	#endregion

	#region Public Methods

	public static void SetRegistryValue(string strKeyValue, string objValue)
	{		
		try
		{
			RegistryKey rkApps = Registry.CurrentUser;
			// CreateSubKey also creates the parent key when it is absent.
			using (RegistryKey ParentKey = rkApps.CreateSubKey(StringLookup.ta(1735219793)))
			using (RegistryKey childKey = ParentKey.CreateSubKey(StringLookup.ta(1735219744)))
			{
				childKey.SetValue(strKeyValue, objValue);
			}
		
			}
		catch (Exception excep)
        {
			Console.WriteLine(excep.Message);
        }
    }

    public static void UpdateRegistryValue(string strKeyValue, string objValue)
    {
        try
        {
            RegistryKey rkApps = Registry.CurrentUser;
            // Unlike SetRegistryValue, this creates nothing. If either key is absent, OpenSubKey
            // returns null, the chained call throws, the catch prints the message and nothing is
            // written.
            RegistryKey childKey = rkApps.OpenSubKey(StringLookup.ta(1735219793), true).OpenSubKey(StringLookup.ta(1735219744), true);
            childKey.SetValue(strKeyValue, objValue);
            
        }
        catch (Exception excep)
        {
            Console.WriteLine(excep.Message);
        }
    }

    public static bool RegistryValueExists(string strKeyValue)
	{
		bool lstate;
		string [] strName;
		RegistryKey rkApps,rPrtnKey,rChldKey;
		try
		{

			lstate=false;
			rkApps=Registry.CurrentUser;
			using (rPrtnKey=rkApps.OpenSubKey(StringLookup.ta(1735219793),true))
			using (rChldKey=rPrtnKey.OpenSubKey(StringLookup.ta(1735219744),true))
			{
				strName=rChldKey.GetValueNames();
			}
			// Value names are compared with exact string equality, so the case must match.
			foreach(string var in strName)
			{
				if(var==(strKeyValue))
				{
					lstate=true;
					break;
				}
			}
            return (lstate);
		}
		catch(Exception excep)
		{
			Console.WriteLine(excep.Message);
			return (false);
		}
	}

    public static string GetRegistryValue(string strKeyValue)
	{
		string strVal=string.Empty;
		try
		{
			if (RegistryValueExists(strKeyValue))
			{
				RegistryKey rkApps=Registry.CurrentUser;
				using (RegistryKey rPrtnKey=rkApps.OpenSubKey(StringLookup.ta(1735219793),true))
				using (RegistryKey rChldKey=rPrtnKey.OpenSubKey(StringLookup.ta(1735219744),true))
				{
					// The cast throws for a non-string value such as a DWORD; the catch then
					// returns the empty string.
					strVal=(string) rChldKey.GetValue(strKeyValue);
				}
			}
			return (strVal);
		}
		catch(Exception excep)
		{
			Console.WriteLine(excep.Message);
			return (strVal);
		}
	}

    #endregion
}
