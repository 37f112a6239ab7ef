/*
 * Reads one value as text from a read-only subkey of the current user's registry hive.
 */
using Microsoft.Win32;
using System.Drawing.Design;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;


namespace Common
{
	/// <summary>
	/// レジストリを管理する
	/// </summary>
	public class RegistryReader
	{
		public static string Readreg(string path,string key,string def)
        {
            Microsoft.Win32.RegistryKey rk =
                     Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path ,false );
            // A missing subkey gives "", and a missing value gives def.
            if (rk == null) return "";
            string outBox = rk.GetValue(key , def ).ToString();
            rk.Close();
            return outBox ;
        }
	}

}
