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

		public static int WideCompareStr(string S1, string S2)
		{
			return string.Compare(S1, S2, false, System.Globalization.CultureInfo.CurrentCulture);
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
		/// Decimal, or hex after $ or 0x; spaces around are allowed. Anything else throws
		/// FormatException.
		/// </summary>
		public static int StrToInt(string S)
		{
			string text = S.Trim();
			bool negative = text.StartsWith("-");
			string digits = negative ? text.Substring(1) : text;
			if (digits.StartsWith("$") || digits.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				int value = unchecked((int)uint.Parse(digits.Substring(digits[0] == '$' ? 1 : 2), NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture));
				return negative ? -value : value;
			}
			return int.Parse(text, NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Fills each "%[index:][-][width][.prec]type" of AFormat from Args: d (integer; prec is the
		/// least digit count), u, x (hex), s (prec cuts the text), f, e, g, n, m (number, currency;
		/// prec is the decimals) and p (pointer). Width pads with spaces, on the right after -. A
		/// width or prec of * is taken from Args. "%%" is a percent sign.
		/// </summary>
		public static string Format(string AFormat, object[] Args)
		{
			StringBuilder result = new StringBuilder();
			int next = 0;
			int i = 0;
			while (i < AFormat.Length)
			{
				char c = AFormat[i++];
				if (c != '%')
				{
					result.Append(c);
					continue;
				}
				if (AFormat[i] == '%')
				{
					result.Append(AFormat[i++]);
					continue;
				}
				int number = FormatNumber(AFormat, ref i, Args, ref next);
				if (AFormat[i] == ':')
				{
					next = number;
					i++;
					number = -1;
				}
				bool left = AFormat[i] == '-';
				if (left)
					i++;
				if (number < 0)
					number = FormatNumber(AFormat, ref i, Args, ref next);
				int prec = -1;
				if (AFormat[i] == '.')
				{
					i++;
					prec = Math.Max(FormatNumber(AFormat, ref i, Args, ref next), 0);
				}
				object arg = Args[next++];
				int digits = Math.Max(prec, 0);
				string text;
				switch (char.ToLowerInvariant(AFormat[i++]))
				{
					case 'd':
						long d = Convert.ToInt64(arg);
						text = (d < 0 ? "-" : "") + Math.Abs(d).ToString().PadLeft(digits, '0');
						break;
					case 'u':
						text = (arg is int ? unchecked((uint)(int)arg) : Convert.ToUInt64(arg)).ToString().PadLeft(digits, '0');
						break;
					case 'x':
						text = (arg is int ? ((int)arg).ToString("X") : Convert.ToInt64(arg).ToString("X")).PadLeft(digits, '0');
						break;
					case 's':
						text = Convert.ToString(arg);
						if (prec >= 0 && text.Length > prec)
							text = text.Substring(0, prec);
						break;
					case 'f':
						text = Convert.ToDouble(arg).ToString("F" + (prec < 0 ? 2 : prec));
						break;
					case 'n':
						text = Convert.ToDouble(arg).ToString("N" + (prec < 0 ? 2 : prec));
						break;
					case 'm':
						text = Convert.ToDouble(arg).ToString("C" + (prec < 0 ? 2 : prec));
						break;
					case 'e':
						text = Convert.ToDouble(arg).ToString("E" + ((prec < 0 ? 15 : Math.Max(prec, 1)) - 1));
						break;
					case 'g':
						text = Convert.ToDouble(arg).ToString("G" + (prec < 0 ? 15 : prec));
						break;
					case 'p':
						text = ((IntPtr)arg).ToInt64().ToString("X8");
						break;
					default:
						throw new FormatException("Format '" + AFormat + "' invalid or incompatible with argument");
				}
				number = Math.Max(number, 0);
				result.Append(left ? text.PadRight(number) : text.PadLeft(number));
			}
			return result.ToString();
		}

		/// <summary>
		/// The digits at AFormat[i], or the next argument for *; -1 when there are none.
		/// </summary>
		private static int FormatNumber(string AFormat, ref int i, object[] Args, ref int next)
		{
			if (AFormat[i] == '*')
			{
				i++;
				return Convert.ToInt32(Args[next++]);
			}
			int start = i;
			while (char.IsDigit(AFormat[i]))
				i++;
			return i > start ? int.Parse(AFormat.Substring(start, i - start)) : -1;
		}
	}
}
