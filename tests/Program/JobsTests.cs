/*
 * Drives the running program through a shared ProgramRun fixture and checks its forms, list, tabs,
 * language menu and About box. The orderer sorts the tests by name, so they run as numbered Job
 * steps on one program instance, and each step relies on the state the earlier ones leave. Actions
 * go through Notify, Command or posted messages and are awaited with Until. Job7 ends the program,
 * so it must stay last.
 */
using System;
using Culture = System.Globalization.CultureInfo;
using CultureTypes = System.Globalization.CultureTypes;
using System.Linq;
using System.Threading;
using Elrevia.Vcl;
using Elrevia.Vcl.Units;
using Xunit;

namespace Tests.Program
{
    [TestCaseOrderer("Tests.Program.ByName", "Tests")]
    public class JobsTests : IClassFixture<ProgramRun>
    {
        private readonly ProgramRun run;
        private global::Main.TMainForm Form { get { return run.MainForm; } }

        public JobsTests(ProgramRun run)
        {
            this.run = run;
        }

        /// <summary>
        /// Column 0 reads the item captions; any other column n reads SubItems[n - 1], so column 2
        /// is the second subitem.
        /// </summary>
        private static string[] Column(TListView list, int column)
        {
            return Enumerable.Range(0, list.Items.Count)
                .Select(i => column == 0 ? list.Items[i].Caption : list.Items[i].SubItems[column - 1]).ToArray();
        }

        /// <summary>
        /// Sign 1 tests ascending and -1 descending, using a case-sensitive culture comparison.
        /// Example: ["a", "b"] with sign -1 gives -1 times a negative compare, which is positive,
        /// so the method returns false. Arrays of zero or one value always return true.
        /// </summary>
        private static bool Ordered(string[] values, int sign)
        {
            for (int i = 1; i < values.Length; i++)
                if (sign * string.Compare(values[i - 1], values[i], false) > 0)
                    return false;
            return true;
        }

        [Fact]
        public void Job1_StartCreatesBothFormsFromTheirLayoutsAndRunsTheLoop()
        {
            Assert.Same(Form, Forms.Application.MainForm);
            Assert.Equal(2, Forms.Screen.FormCount);
            Assert.Equal("Culture Info", Form.Caption);
            Assert.Equal("About", run.AboutForm.Caption);
            Assert.Same(Form.MainMenu, Form.Menu);
            Assert.Equal(new[] { "&File", "&Language", "&About" }, new[] { Form.File1.Caption, Form.Language1.Caption, Form.About1.Caption });
            Assert.Equal(6, Form.ListView1.Columns.Count);
            Assert.Same(Form.TabSheet1, Form.ListView1.Parent);
            Assert.True(run.Thread.IsAlive);
        }

        [Fact]
        public void Job2_TheListHoldsOneRowPerCulture()
        {
            Culture[] cultures = Culture.GetCultures(CultureTypes.AllCultures);
            Assert.Equal(cultures.Length, Form.ListView1.Items.Count);
            // Rows are matched to cultures by index, so the list must hold the cultures in the
            // same order GetCultures returns them.
            int russian = Array.FindIndex(cultures, c => c.Name == "ru-RU");
            TListItem row = Form.ListView1.Items[russian];
            // The caption is expected in the same four-hex-digit form that Job4 checks on the
            // labels.
            Assert.Equal("0419", row.Caption);
            Assert.Equal(new[] { "ru-RU", cultures[russian].EnglishName, "ru", "rus", "RUS" }, Enumerable.Range(0, 5).Select(i => row.SubItems[i]).ToArray());
        }

        [Fact]
        public void Job3_AColumnClickSortsByThatColumnAndASecondClickReverses()
        {
            // Sorting happens on the program's thread, so the result is polled with Until rather
            // than asserted at once.
            run.Notify(Form.TabSheet1, Form.ListView1, -108, 2);
            ProgramRun.Until(() => Ordered(Column(Form.ListView1, 2), 1), "ascending English names");
            // The column must not also read as descending, so the ascending check above cannot
            // pass on a list of equal values.
            Assert.False(Ordered(Column(Form.ListView1, 2), -1));
            run.Notify(Form.TabSheet1, Form.ListView1, -108, 2);
            ProgramRun.Until(() => Ordered(Column(Form.ListView1, 2), -1), "descending English names");
            // Column 1 had not been clicked before, so it starts ascending even though the
            // previous click left column 2 descending.
            run.Notify(Form.TabSheet1, Form.ListView1, -108, 1);
            ProgramRun.Until(() => Ordered(Column(Form.ListView1, 1), 1), "a new column starting ascending");
        }

        [Fact]
        public void Job4_TheLabelsShowTheCurrentCultures()
        {
            Assert.Equal(Culture.CurrentUICulture.LCID.ToString("X4"), Form.UserDefaultLCIDLabel.Caption);
            Assert.Equal(Culture.CurrentUICulture.EnglishName, Form.UICultureNameLabel.Caption);
            Assert.Equal(Culture.CurrentCulture.LCID.ToString("X4"), Form.SystemDefaultLCIDLabel.Caption);
            Assert.Equal(Culture.CurrentCulture.EnglishName, Form.SystemCultureNameLabel.Caption);
            Assert.Equal(Culture.InstalledUICulture.LCID.ToString("X4"), Form.InstalledCultureLCIDLabel.Caption);
            Assert.Equal(Culture.InstalledUICulture.EnglishName, Form.InstalledCultureNameLabel.Caption);
        }

        [Fact]
        public void Job4_Tabs_TheActivePageFollowsTheTabSelection()
        {
            // TabSheet2 is selected first and TabSheet1 last, so the page control ends on the page
            // the later tests expect.
            foreach (TTabSheet page in new[] { Form.TabSheet2, Form.TabSheet1 })
            {
                ProgramRun.PostMessage(Form.PageControl1.Handle, 0x130C, (IntPtr)page.PageIndex, IntPtr.Zero);
                run.Notify(Form, Form.PageControl1, -551, 0);
                ProgramRun.Until(() => Form.PageControl1.ActivePage == page, page.Name + " active");
                Assert.True(page.Visible);
            }
            Assert.False(Form.TabSheet2.Visible);
            Assert.Equal(THitTests.htOnItem, Form.PageControl1.GetHitTestInfoAt(10, 10));

            // Tab 1 of A (hidden), B, C (hidden), D is D.
            TTabSheet c = new TTabSheet(Form) { PageControl = Form.PageControl1 }, d = new TTabSheet(Form) { PageControl = Form.PageControl1 };
            try
            {
                // Hiding TabSheet1 and c leaves TabSheet2 and d as the only visible tabs.
                Form.TabSheet1.TabVisible = c.TabVisible = false;
                Form.PageControl1.set_TabIndex(1);
                Assert.Same(d, Form.PageControl1.ActivePage);
            }
            finally
            {
                // The cleanup restores the first tab's visibility and makes it active again,
                // because later steps read its caption.
                c.Free();
                d.Free();
                Form.TabSheet1.TabVisible = true;
                Form.PageControl1.ActivePage = Form.TabSheet1;
            }
        }

        [Fact]
        public void Job5_TheLanguageMenuTranslatesEveryFormAndMovesTheCheckMark()
        {
            run.Command(Form.miGerman);
            ProgramRun.Until(() => Form.miGerman.Checked, "German checked");
            Assert.Equal("Kulturinformationen", Form.Caption);
            Assert.Equal("&Datei", Form.File1.Caption);
            Assert.Equal("Kulturen", Form.TabSheet1.get_Caption());
            // Translation keeps the column count at six while it replaces the column captions.
            Assert.Equal(6, Form.ListView1.Columns.Count);
            Assert.Equal("Englischer Name", Form.ListView1.Columns[2].Caption);
            Assert.Equal("Info", run.AboutForm.Caption);
            // Both labels change, so selecting a language sets both the UI culture and the
            // formatting culture.
            Assert.Equal("German (Germany)", Form.UICultureNameLabel.Caption);
            Assert.Equal("0407", Form.SystemDefaultLCIDLabel.Caption);
            Assert.False(Form.miEnglish.Checked || Form.miRussian.Checked || Form.miFrench.Checked);

            // Switching back to English restores the state that Job5a and Job5b assert before they
            // act.
            run.Command(Form.miEnglish);
            ProgramRun.Until(() => Form.miEnglish.Checked, "English checked");
            Assert.Equal("Culture Info", Form.Caption);
            Assert.False(Form.miGerman.Checked);
        }

        [Fact]
        public void Job5a_AnUnknownCultureThrowsBeforeAnyFormIsTouched()
        {
            TMenuItem unknown = new TMenuItem(null) { Tag = (Variant)"xx-NOWHERE" };
            // The handler is called directly on the test thread. The assertions after it show that
            // a bad culture name throws before any caption or check mark changes.
            Assert.ThrowsAny<ArgumentException>(() => Form.miLangClick(unknown));
            Assert.Equal("Culture Info", Form.Caption);
            Assert.True(Form.miEnglish.Checked);
        }

        [Fact]
        public void Job5b_ACultureThatMatchesNoItemLeavesNoneChecked_AndAFormWithoutLayoutStaysAsItIs()
        {
            // miLangClick changes the calling thread's cultures, so both are saved here and
            // restored in the finally block.
            Culture culture = Thread.CurrentThread.CurrentCulture, ui = Thread.CurrentThread.CurrentUICulture;
            LayoutlessForm bare = new LayoutlessForm(null);
            bare.Caption = "mine";
            try
            {
                // en-GB is a valid culture with no menu item; the captions stay English, and the
                // form with no layout keeps the caption set in code.
                Form.miLangClick(new TMenuItem(null) { Tag = (Variant)"en-GB" });
                Assert.Equal("Culture Info", Form.Caption);
                Assert.Equal("mine", bare.Caption);
                Assert.False(Form.miEnglish.Checked || Form.miRussian.Checked || Form.miGerman.Checked || Form.miFrench.Checked);
            }
            finally
            {
                bare.Free();
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = ui;
            }
        }

        [Fact]
        public void Job6_AboutIsShownModallyAndClosingItReturnsToTheMainForm()
        {
            run.Command(Form.About1);
            ProgramRun.Until(() => run.AboutForm.Visible, "the About form shown");
            // Closing through a posted message ends the modal loop with mrCancel, and the program
            // thread keeps running.
            ProgramRun.PostMessage(run.AboutForm.Handle, ProgramRun.WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            ProgramRun.Until(() => !run.AboutForm.Visible, "the About form closed");
            Assert.Equal(TModalResult.mrCancel, run.AboutForm.ModalResult);
            Assert.True(run.Thread.IsAlive);
            Assert.True(Form.Visible);
        }

        [Fact]
        public void Job7_ExitClosesTheMainFormAndEndsTheProgram()
        {
            run.Command(Form.Exit1);
            // Exit must end the program loop within twenty seconds; no step may follow this one,
            // because the forms are gone.
            Assert.True(run.Thread.Join(20000));
            Assert.True(Forms.Application.Terminated);
        }
    }

    /// <summary>A form class with no layout of its own in any resources.</summary>
    public class LayoutlessForm : TForm
    {
        public LayoutlessForm(System.ComponentModel.Component AOwner) : base(AOwner) { }
    }
}
