using System;
using System.ComponentModel;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Everything a component keeps as a component: name, owner, tag, state, the components it
	/// owns and those to tell when it goes. It is the component's Site, so there is one per
	/// component and it lives as long as the component.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class TComponentSite : ISite
	{
		internal Component FComponent;
		internal Component FOwner;
		internal string FName = "";
		internal object FTag;
		internal TComponentState FComponentState;
		internal TComponentStyle FComponentStyle = TComponentStyle.csInheritable;
		internal TList FComponents = new TList();
		internal TList FFreeNotifies = new TList();

		public TComponentSite(Component AComponent)
		{
			FComponent = AComponent;
		}

		IComponent ISite.Component
		{
			get { return FComponent; }
		}

		/// <summary>
		/// Ownership goes through Owner, not a container, so disposing asks no container.
		/// </summary>
		public IContainer Container
		{
			get { return null; }
		}

		public bool DesignMode
		{
			get { return (FComponentState & TComponentState.csDesigning) != 0; }
		}

		public string Name
		{
			get { return FName; }
			set { TComponentHelper.SetName(FComponent, value); }
		}

		public object GetService(Type ServiceType)
		{
			return ServiceType.IsInstanceOfType(FComponent) ? FComponent : null;
		}
	}
}
