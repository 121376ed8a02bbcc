namespace Elrevia.Delphi
{
	/// <summary>
	/// Binds a handler to a message number; TObjectHelper.Dispatch finds the handler through it.
	/// The handler takes its message record by ref.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Method)]
	public class MessageMethodAttribute : System.Attribute
	{
		public readonly int ID;
		public MessageMethodAttribute(int ID)
		{
			this.ID = ID;
		}
		/// <summary>
		/// Message numbers written with a U suffix land here; the bits are kept as they are.
		/// </summary>
		public MessageMethodAttribute(uint ID)
		{
			this.ID = unchecked((int)ID);
		}
	}
}
