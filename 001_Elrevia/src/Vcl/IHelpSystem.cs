namespace Elrevia.Vcl
{
    /// <summary>
    /// The help system HelpIntfs.GetHelpSystem hands out; IHelpSystem3 extends it.
    /// </summary>
    public interface IHelpSystem { }

    public interface IHelpSystem2 : IHelpSystem { }
}
