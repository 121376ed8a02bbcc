using System.Reflection;
namespace Elrevia.Delphi
{
	/// <summary>
	/// A method bound to an object: Code is the method, Data the object it is called on.
	/// </summary>
	public struct TMethod
	{
		public MemberInfo Code;
		public object Data;
	}
}
