/*
 * Initializes and titles the application, creates the main form and then the about form, stores
 * each in its static field, and then runs the application.
 */
namespace CultureInfo.Units {
  using System;
  using Elrevia.Vcl;
  using Elrevia.Vcl.Units;

  public sealed class CultureInfo {
    [STAThread]
    public static void Main() {
      Forms.Application.Initialize();
      Forms.Application.Title = "CultureInfo";
      TApplication application = Forms.Application;
      // CreateForm fills a ref object, so the field passes through a local and is cast back with
      // as, which stores null if the result is not a TMainForm.
      object mainForm = global::Main.Units.Main.MainForm;
      application.CreateForm(global::Main.TMainForm.MainFormFactory.Instance, ref mainForm);
      global::Main.Units.Main.MainForm = mainForm as global::Main.TMainForm;
      object aboutForm = global::About.Units.About.AboutForm;
      application.CreateForm(global::About.TAboutForm.AboutWindowKind.Instance, ref aboutForm);
      global::About.Units.About.AboutForm = aboutForm as global::About.TAboutForm;
      Forms.Application.Run();
    }
  }
}
