using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Draws with visual styles when the system has them; without uxtheme.dll, or with styles
	/// off, ThemesEnabled is false and nothing here draws.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Themes")]
	public class TThemeServices
	{
		internal bool FThemesAvailable;
		internal IntPtr[] FThemeData = new IntPtr[(int)TThemedElement.teWindow + 1];

		public TThemeServices()
		{
			IntPtr Library = Windows.LoadLibrary("uxtheme.dll");
			FThemesAvailable = Library != IntPtr.Zero;
			if (FThemesAvailable)
				Windows.FreeLibrary(Library);
		}

		public bool ThemesAvailable
		{
			get { return FThemesAvailable; }
		}

		/// <summary>
		/// Asked each time, so switching styles on or off in the system takes effect at once.
		/// </summary>
		public bool ThemesEnabled
		{
			get { return FThemesAvailable && UxTheme.IsAppThemed() && UxTheme.IsThemeActive(); }
		}

		/// <summary>
		/// The element's theme data, opened on first use; zero while themes are off.
		/// </summary>
		[IndexerName("Theme")]
		public IntPtr this[TThemedElement Element]
		{
			get
			{
				if (FThemeData[(int)Element] == IntPtr.Zero && ThemesEnabled)
					FThemeData[(int)Element] = UxTheme.OpenThemeData(IntPtr.Zero, Themes.ThemeDataNames(Element));
				return FThemeData[(int)Element];
			}
		}

		/// <summary>
		/// Buttons are toolbar part 1 (hot is state 2), separators part 5 (normal is state 1).
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedToolBar Detail)
		{
			bool Hot = Detail == TThemedToolBar.ttbButtonHot;
			return new TThemedElementDetails { Element = TThemedElement.teToolBar, Part = Hot ? 1 : 5, State = Hot ? 2 : 1 };
		}

		/// <summary>
		/// The tab body, the one tab detail, is tab part 10, which has no states.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedTab Detail)
		{
			return new TThemedElementDetails { Element = TThemedElement.teTab, Part = 10 };
		}

		public void DrawElement([THandle] IntPtr DC, TThemedElementDetails Details, TRect R)
		{
			if (ThemesEnabled)
				UxTheme.DrawThemeBackground(this[Details.Element], DC, Details.Part, Details.State, ref R, IntPtr.Zero);
		}

		public void DrawEdge([THandle] IntPtr DC, TThemedElementDetails Details, TRect R, uint Edge, uint Flags)
		{
			if (ThemesEnabled)
				UxTheme.DrawThemeEdge(this[Details.Element], DC, Details.Part, Details.State, ref R, Edge, Flags, IntPtr.Zero);
		}

		/// <summary>
		/// Paints Window's parent under Window into Target. No details (zero) means no element to
		/// ask about transparency.
		/// </summary>
		public void DrawParentBackground([THandle] IntPtr Window, [THandle] IntPtr Target, IntPtr Details, bool OnlyIfTransparent)
		{
			if (ThemesEnabled)
				UxTheme.DrawThemeParentBackground(Window, Target, IntPtr.Zero);
		}

		public void DrawParentBackground([THandle] IntPtr Window, [THandle] IntPtr Target, TThemedElementDetails Details, bool OnlyIfTransparent)
		{
			if (ThemesEnabled && (!OnlyIfTransparent || UxTheme.IsThemeBackgroundPartiallyTransparent(this[Details.Element], Details.Part, Details.State)))
				UxTheme.DrawThemeParentBackground(Window, Target, IntPtr.Zero);
		}

		[CLSCompliant(false)]
		[ComVisible(false)]
		public class ThemeServicesClass : ComponentClassRef
		{
			public static ThemeServicesClass Instance;

			public ThemeServicesClass()
			{
				FInstanceTypeHandle = typeof(TThemeServices).TypeHandle;
			}

			static ThemeServicesClass()
			{
				Instance = new ThemeServicesClass();
				RuntimeHelpers.RunClassConstructor(typeof(TThemeServices).TypeHandle);
			}

			public virtual object CreateInstance()
			{
				return new TThemeServices();
			}
		}
	}
}
