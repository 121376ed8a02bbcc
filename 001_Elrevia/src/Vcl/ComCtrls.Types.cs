namespace Elrevia {
	namespace Vcl {
		/// <summary>
		/// Ordinals index ComCtrls.ButtonStyles, so the order must match that table.
		/// </summary>
		public enum TToolButtonStyle : byte {
			tbsButton,
			tbsCheck,
			tbsDropDown,
			tbsSeparator,
			tbsDivider,
			tbsTextButton
		}
		public enum TViewStyle : byte {
			vsIcon,
			vsSmallIcon,
			vsList,
			vsReport
		}
	}
}
