using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using ResourceLoading;

namespace Example
{
    // A form whose captions come from its embedded resources, in the culture given on the command line.
    public class GreetingForm : Form
    {
        private Label greeting = new Label { Name = "greeting" };

        public GreetingForm()
        {
            Controls.Add(greeting);
        }

        public static void Main(string[] args)
        {
            CultureInfo culture = new CultureInfo(args.Length > 0 ? args[0] : "de-DE");
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            GreetingForm form = new GreetingForm();
            ControlResourceLoader.load_resources(form);
            Console.WriteLine(form.Text + ": " + form.greeting.Text);
        }
    }
}
