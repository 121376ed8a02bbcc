/*
 * Holds the static MainForm field for this unit; the static constructor calls InitializeMain,
 * whose body is empty, before the class is first used.
 */
#pragma warning disable 168
#pragma warning disable 169
#pragma warning disable 414
#pragma warning disable 649
#pragma warning disable 108
#pragma warning disable 109

using About.Units;
using Elrevia.Vcl.Units;

namespace Main.Units
{
  public sealed class Main
  {
    public static TMainForm MainForm;

    static Main()
    {
      InitializeMain();
    }

    public static void InitializeMain()
    {
    }

    private sealed class MainFormHolder
    {
      private TMainForm TMainForm;
    }
  }
}
