/*
 * Reads and writes keys in the INI file named by path through the Win32 profile-string calls,
 * adding int and bool overloads over the string ones. Typed reads pass their default down as text
 * and fall back to it when the stored text cannot be parsed, so they never throw on bad values.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DraneTro.Command
{
	internal class IniFile
	{
		/// <summary>
		/// Must be set before any read or write, because every call goes to this file.
		/// </summary>
		public string path;

		[DllImport("kernel32")]
		private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

		[DllImport("kernel32")]
		private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

		public long WriteValue(string Section, string Key, string Value)
		{
			return IniFile.WritePrivateProfileString(Section, Key, Value, this.path);
		}

		public long WriteValue(string Section, string Key, int Value)
		{
			return this.WriteValue(Section, Key, Value.ToString());
		}

		public long WriteValue(string Section, string Key, bool Value)
		{
			// Writes the same two strings that the bool reader checks first, so a written flag
			// reads back unchanged.
			return this.WriteValue(Section, Key, (!Value) ? X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(3246) : X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(3166));
		}

		public string ReadValue(string Section, string Key, string defulat)
		{
			// Values longer than 255 characters come back cut short, since the 256-character
			// buffer includes the terminator.
			StringBuilder stringBuilder = new StringBuilder(256);
			int num = IniFile.GetPrivateProfileString(Section, Key, defulat, stringBuilder, 256, this.path);
			return stringBuilder.ToString();
		}

		public int ReadValue(string Section, string Key, int defulat)
		{
			int num = 0;
			string s = this.ReadValue(Section, Key, defulat.ToString());
			// For example, a stored "12" gives 12, while "abc" or an empty value returns defulat.
			if (!int.TryParse(s, out num))
			{
				return defulat;
			}
			return num;
		}

		public bool ReadValue(string Section, string Key, bool defulat)
		{
			string text = this.ReadValue(Section, Key, defulat.ToString());
			if (text.Trim() == X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(3166) || text.Trim().ToLower() == X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(61788))
			{
				return true;
			}
			if (text.Trim() == X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(3246) || text.Trim().ToLower() == X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(45576))
			{
				return false;
			}
			// Any other text, such as a number, yields defulat.
			return defulat;
		}
	}
}
