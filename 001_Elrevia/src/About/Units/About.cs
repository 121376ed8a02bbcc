/*
 * Holds the static AboutForm field for this unit; the static constructor calls InitializeAbout,
 * whose body is empty, before the class is first used.
 */
#pragma warning disable 168
#pragma warning disable 169
#pragma warning disable 414
#pragma warning disable 649
#pragma warning disable 108
#pragma warning disable 109

using Elrevia.Vcl.Units;

namespace About.Units
{
  public sealed class About
  {
    public static TAboutForm AboutForm;

    static About()
    {
      InitializeAbout();
    }

    public static void InitializeAbout()
    {
    }

    private sealed class AboutFormHolder
    {
      private TAboutForm TAboutForm;
    }
  }
}
