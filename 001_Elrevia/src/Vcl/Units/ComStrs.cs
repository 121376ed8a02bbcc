/*
 * Defines resource key strings for tab, owner, page index and common-controls error messages, each
 * tagged with TResourceKeyString; each value is the qualified unit name, a colon and the
 * constant's own name.
 */
using System.Security;
using Elrevia.Delphi;
using Elrevia.Delphi.Units;

namespace Elrevia.Vcl.Units
{
	public sealed class ComStrs
	{

		/// <summary>
		/// Each value is a const, so it is compiled into its callers, and changing one takes effect
		/// there only after those callers are rebuilt.
		/// </summary>
		[TResourceKeyString()]
		public const string sTabFailClear = "Elrevia.Vcl.ComStrs:sTabFailClear";

		[TResourceKeyString()]
		public const string sTabFailDelete = "Elrevia.Vcl.ComStrs:sTabFailDelete";

		[TResourceKeyString()]
		public const string sTabFailRetrieve = "Elrevia.Vcl.ComStrs:sTabFailRetrieve";

		[TResourceKeyString()]
		public const string sTabFailSet = "Elrevia.Vcl.ComStrs:sTabFailSet";

		[TResourceKeyString()]
		public const string sTabMustBeMultiLine = "Elrevia.Vcl.ComStrs:sTabMustBeMultiLine";

		[TResourceKeyString()]
		public const string sInvalidOwner = "Elrevia.Vcl.ComStrs:sInvalidOwner";

		[TResourceKeyString()]
		public const string sPageIndexError = "Elrevia.Vcl.ComStrs:sPageIndexError";

		[TResourceKeyString()]
		public const string sInvalidComCtl32 = "Elrevia.Vcl.ComStrs:sInvalidComCtl32";

	}

}
