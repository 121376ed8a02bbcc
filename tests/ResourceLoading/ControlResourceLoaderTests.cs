/*
 * Tests that ControlResourceLoader.load_resources applies culture-specific resources to a form, to
 * its field controls and to ListBox items, and that null input or a form type without resources
 * changes nothing. LocalizedForm and PlainForm are the fixtures. WithCulture switches the thread's
 * cultures around each scenario. LocalizedForm's failing flag makes the Box property throw part
 * way through loading.
 */
using System.Threading;
using System.Windows.Forms;
using ResourceLoading;
using Xunit;

namespace Tests.ResourceLoading
{
    public class LocalizedForm : Form
    {
        public Label title = new Label { Name = "title", Text = "unset" };
        public ListBox choices = new ListBox { Name = "choices" };
        public Panel box = new Panel();
        /// <summary>
        /// When true, Box throws, so the second scenario can check what loading leaves behind after
        /// a failure.
        /// </summary>
        public bool failing;

        // The loader asks the form's properties for the name of the unnamed box.
        public Panel Box { get { if (failing) throw new System.InvalidOperationException(); return null; } }

        public LocalizedForm()
        {
            choices.Items.AddRange(new object[] { "a", "b", "c" });
            box.Controls.Add(new Label());
            Controls.Add(title);
            Controls.Add(choices);
            Controls.Add(box);
        }
    }

    public class PlainForm : Form
    {
        public Label title = new Label { Name = "title", Text = "unset" };
    }

    public class ControlResourceLoaderTests
    {
        /// <summary>
        /// Sets both CurrentCulture and CurrentUICulture to name while action runs, then restores
        /// the previous values in finally. This holds even when an assertion throws, so later tests
        /// on the thread see their usual cultures.
        /// </summary>
        private static void WithCulture(string name, System.Action action)
        {
            System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture, ui = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(name);
            try { action(); }
            finally { Thread.CurrentThread.CurrentCulture = culture; Thread.CurrentThread.CurrentUICulture = ui; }
        }

        [Fact]
        public void AppliesTheCulturesResourcesToTheFormItsFieldsAndTheirListItems()
        {
            WithCulture("fr-FR", () =>
            {
                LocalizedForm form = new LocalizedForm();
                ControlResourceLoader.load_resources(form);
                Assert.Equal("Paramètres", form.Text);
                Assert.Equal("Titre", form.title.Text);
                // Only the first two items are expected to be replaced. The third keeps its
                // original value "c".
                Assert.Equal(new object[] { "Oui", "Non", "c" }, new object[] { form.choices.Items[0], form.choices.Items[1], form.choices.Items[2] });

                // A failure part way leaves no child's layout suspended.
                form = new LocalizedForm { failing = true };
                int layouts = 0;
                form.box.Layout += delegate { layouts++; };
                ControlResourceLoader.load_resources(form);
                Assert.Equal("Titre", form.title.Text);
                // The counter is reset first, so any Layout raised while loading is ignored.
                // Exactly one event from PerformLayout then shows that box's layout is no longer
                // suspended.
                layouts = 0;
                form.box.PerformLayout();
                Assert.Equal(1, layouts);
            });
        }

        [Fact]
        public void NullAndATypeWithoutResourcesLeaveEverythingAsItIs()
        {
            // A null form is expected to return without throwing.
            ControlResourceLoader.load_resources(null);
            PlainForm form = new PlainForm { Text = "mine" };
            // PlainForm is expected to find no resources, so both its own Text and title keep the
            // values set before loading.
            ControlResourceLoader.load_resources(form);
            Assert.Equal("mine", form.Text);
            Assert.Equal("unset", form.title.Text);
        }
    }
}
