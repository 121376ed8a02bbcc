using System;

namespace Elrevia.Vcl
{
	/// <summary>
	/// The protected virtual methods of a persistent object, for the same reason as
	/// IComponentProtected.
	/// </summary>
	public interface IPersistentProtected
	{
		void DefineProperties(TFiler Filer);
		MarshalByRefObject GetOwner();
		void AssignTo(MarshalByRefObject Dest);
	}
}
