#region Using directives

using System;
using System.IO;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

#endregion

namespace Selriro.ZalsaVik.Deploy
{
	/// <summary>
	/// INI File Wrapper
	/// </summary>
	public class INIHelper
	{
		/// <summary>
		/// Retrieves information from an INI file
		/// </summary>
		[DllImport( "KERNEL32.DLL" )]
		protected internal static extern int GetPrivateProfileString( string lpAppName, string
			lpKeyName,string lpDefault,StringBuilder lpReturnedString,int nSize,string lpFileName );


		/// <summary>
		/// Returns an INT value from an INI file
		/// </summary>
		[DllImport("KERNEL32.DLL")]
		protected internal static extern int GetPrivateProfileInt(string lpAppName, string lpKeyName,
			int iDefault, string lpFileName);

		/// <summary>
		/// Returns an String value from an INI file
		/// </summary>
		static public string GetINIString(string filename, string section, string key, string vivstrDefault)
		{
			// Values longer than 255 characters come back cut short, since the buffer holds 256
			// including the terminating null.
			StringBuilder vioTemp = new StringBuilder(0x100);
			const string liDelimiter = "";
            // The empty default makes the API return 0 for a missing key, and also for a key
            // present with an empty value, so both yield the caller's default.
            int vil = GetPrivateProfileString (section, key, liDelimiter, vioTemp, vioTemp.Capacity, filename) ;
            if (vil != 0) return vioTemp.ToString();
            else return vivstrDefault;
		}
	}
}
