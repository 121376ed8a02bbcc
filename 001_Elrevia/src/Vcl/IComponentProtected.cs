using System.ComponentModel;

namespace Elrevia.Vcl
{
	/// <summary>
	/// The protected virtual methods of a component that only keeps them protected, so the
	/// reader and TComponentHelper can still reach the override.
	/// </summary>
	public interface IComponentProtected
	{
		void Notification(Component AComponent, TOperation Operation);
		void SetName(string NewName);
		void GetChildren(TGetChildProc Proc, Component Root);
		Component GetChildOwner();
		Component GetChildParent();
		void Loaded();
		void PaletteCreated();
		void ReadState(TReader Reader);
		void SetChildOrder(Component Child, int Order);
		void Updating();
		void Updated();
		void ValidateRename(Component AComponent, string CurName, string NewName);
		void ValidateContainer(Component AComponent);
		void ValidateInsert(Component AComponent);
		void WriteState(TWriter Writer);
	}
}
