namespace Elrevia.Vcl
{
    /// <summary>
    /// The help system IHelpSystem3 (Delphi/CultureInfo.cs) extends; HelpIntfs, which would hand
    /// one out, is outside the build.
    /// </summary>
    public interface IHelpSystem { }

    public interface IHelpSystem2 : IHelpSystem { }
}
