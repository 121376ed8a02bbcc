using System;
using System.Globalization;
using System.Text;
namespace Elrevia.Vcl.Units
{
	[Elrevia.Delphi.TUnitName("Elrevia.Vcl.SysUtils")]
	public sealed class SysUtils
	{
		public static readonly TSysLocale SysLocale = InitSysLocale();
		/// <summary>
		/// The platform and version the system reports, as Windows numbers them: 2 is the NT line,
		/// and 6.0 is Vista.
		/// </summary>
		public static readonly int Win32Platform = (int)Environment.OSVersion.Platform;
		public static readonly int Win32MajorVersion = Environment.OSVersion.Version.Major;
		public static readonly int Win32MinorVersion = Environment.OSVersion.Version.Minor;

		private static TSysLocale InitSysLocale()
		{
			System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InstalledUICulture;
			TSysLocale result;
			// The double-byte code pages are those of Japanese, Simplified Chinese, Korean and
			// Traditional Chinese.
			int codePage = culture.TextInfo.ANSICodePage;
			result.FarEast = codePage == 932 || codePage == 936 || codePage == 949 || codePage == 950;
			result.MiddleEast = culture.TextInfo.IsRightToLeft;
			return result;
		}

		public static bool CheckWin32Version(int AMajor, int AMinor)
		{
			return Win32MajorVersion > AMajor || (Win32MajorVersion == AMajor && Win32MinorVersion >= AMinor);
		}

		/// <summary>
		/// The file's version as major in the high word and minor in the low word; uint.MaxValue
		/// when the file is not found. A bare name is looked for in the system folder.
		/// </summary>
		public static uint GetFileVersion(string AFileName)
		{
			string path = System.IO.Path.IsPathRooted(AFileName) ? AFileName : System.IO.Path.Combine(Environment.SystemDirectory, AFileName);
			if (!System.IO.File.Exists(path))
				return uint.MaxValue;
			System.Diagnostics.FileVersionInfo info = System.Diagnostics.FileVersionInfo.GetVersionInfo(path);
			return (uint)(info.FileMajorPart << 16 | info.FileMinorPart);
		}

		/// <summary>
		/// Throws the calling thread's last Win32 error, with its code and the system's text for it.
		/// </summary>
		public static void RaiseLastOSError()
		{
			throw new System.ComponentModel.Win32Exception(System.Runtime.InteropServices.Marshal.GetLastWin32Error());
		}

		/// <summary>
		/// Clears the reference before freeing, so nothing reached during the free sees the object
		/// through it.
		/// </summary>
		public static void FreeAndNil(ref object Obj)
		{
			object temp = Obj;
			Obj = null;
			Elrevia.Delphi.TObjectHelper.Free(temp);
		}

		/// <summary>
		/// Ignores case by character code, whatever the culture: negative, zero or positive.
		/// </summary>
		public static int CompareText(string S1, string S2)
		{
			return string.Compare(S1, S2, StringComparison.OrdinalIgnoreCase);
		}

		public static int CompareText(string S1, string S2, TLocaleOptions LocaleOptions)
		{
			return LocaleOptions == TLocaleOptions.loUserLocale ? string.Compare(S1, S2, true, System.Globalization.CultureInfo.CurrentCulture) : CompareText(S1, S2);
		}

		public static int WideCompareText(string S1, string S2)
		{
			return string.Compare(S1, S2, true, System.Globalization.CultureInfo.CurrentCulture);
		}

		public static string UpperCase(string S, TLocaleOptions LocaleOptions)
		{
			return LocaleOptions == TLocaleOptions.loUserLocale ? S.ToUpper(System.Globalization.CultureInfo.CurrentCulture) : S.ToUpperInvariant();
		}

		/// <summary>
		/// At least Digits hex digits; a negative Value shows its 32-bit two's complement.
		/// </summary>
		public static string IntToHex(int Value, int Digits)
		{
			return Value.ToString("X" + Digits);
		}

		/// <summary>
		/// Decimal, spaces around allowed; anything else throws FormatException.
		/// </summary>
		public static int StrToInt(string S)
		{
			return int.Parse(S.Trim(), NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Fills each "%[.prec]type" of AFormat from Args in turn: d (integer), x (hex, at least prec
		/// digits; an int shows its 32-bit two's complement) or s.
		/// </summary>
		public static string Format(string AFormat, object[] Args)
		{
			StringBuilder result = new StringBuilder();
			int next = 0;
			for (int i = 0; i < AFormat.Length; i++)
			{
				if (AFormat[i] != '%')
				{
					result.Append(AFormat[i]);
					continue;
				}
				int start = ++i;
				if (AFormat[i] == '.')
					while (char.IsDigit(AFormat[++i]))
						;
				int prec = i > start ? int.Parse(AFormat.Substring(start + 1, i - start - 1)) : 0;
				object arg = Args[next++];
				switch (char.ToLowerInvariant(AFormat[i]))
				{
					case 'd':
						result.Append(Convert.ToInt64(arg));
						break;
					case 'x':
						result.Append(arg is int ? ((int)arg).ToString("X" + prec) : Convert.ToInt64(arg).ToString("X" + prec));
						break;
					case 's':
						result.Append(Convert.ToString(arg));
						break;
					default:
						throw new FormatException("Format '" + AFormat + "' invalid or incompatible with argument");
				}
			}
			return result.ToString();
		}
	}
}
