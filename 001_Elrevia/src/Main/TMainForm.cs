/*
 * Shows a main window that lists every culture the .NET runtime reports in a sortable list view,
 * displays the current UI, current and installed cultures, and switches the program's language at
 * run time. Each language menu item stores a culture name in its Tag. Clicking one sets both
 * cultures of the current thread and reloads the streamed resources of every open form from the
 * "_VCLForms" resource set, loading ancestor classes before each form's own class. It then
 * refreshes the culture labels and the menu check marks. The column-click and compare handlers
 * share the sort state in FSortColumn and FDescending.
 */
namespace Main
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.Retro;
    using Elrevia.Vcl;
    using Elrevia.Vcl.Units;
    using static Elrevia.Vcl.Units.Forms;


    [TUnitName("Main")]
    public class TMainForm : TForm
    {
        public Elrevia.Vcl.TMainMenu MainMenu;
        public Elrevia.Vcl.TMenuItem Language1;
        public Elrevia.Vcl.TMenuItem About1;
        public Elrevia.Vcl.TMenuItem File1;
        public Elrevia.Vcl.TMenuItem Exit1;
        public Elrevia.Vcl.TPageControl PageControl1;
        public Elrevia.Vcl.TTabSheet TabSheet1;
        public Elrevia.Vcl.TTabSheet TabSheet2;
        public Elrevia.Vcl.TListView ListView1;
        public Elrevia.Vcl.TLabel Label1;
        public Elrevia.Vcl.TLabel UserDefaultLCIDLabel;
        public Elrevia.Vcl.TLabel SystemDefaultLCIDLabel;
        public Elrevia.Vcl.TLabel Label3;
        public Elrevia.Vcl.TLabel Label4;
        public Elrevia.Vcl.TLabel Label2;
        public Elrevia.Vcl.TLabel Label6;
        public Elrevia.Vcl.TLabel Label7;
        public Elrevia.Vcl.TLabel UICultureNameLabel;
        public Elrevia.Vcl.TLabel SystemCultureNameLabel;
        public Elrevia.Vcl.TMenuItem miEnglish;
        public Elrevia.Vcl.TMenuItem miRussian;
        public Elrevia.Vcl.TLabel Label5;
        public Elrevia.Vcl.TLabel Label8;
        public Elrevia.Vcl.TLabel Label9;
        public Elrevia.Vcl.TLabel InstalledCultureNameLabel;
        public Elrevia.Vcl.TLabel InstalledCultureLCIDLabel;
        public Elrevia.Vcl.TMenuItem miGerman;
        public Elrevia.Vcl.TMenuItem miFrench;
        /// <summary>
        /// Column to sort by: 0 sorts on the item Caption (the hex LCID), and any other value n
        /// sorts on SubItems[n - 1].
        /// </summary>
        internal int FSortColumn;
        /// <summary>
        /// Set back to false whenever a different column is clicked, and flipped on each repeated
        /// click of the same column.
        /// </summary>
        internal bool FDescending;


        /// <summary>
        /// Forces the class constructor of Main.Units.Main to run before TMainForm is first used.
        /// </summary>
        static TMainForm()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Main.Units.Main).TypeHandle);
        }
        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class MainFormFactory : Elrevia.Vcl.TForm.FormClassRegistry
        {
            public static TMainForm.MainFormFactory Instance;
            public MainFormFactory()
            {
                FInstanceTypeHandle = typeof(TMainForm).TypeHandle;
                FClassParent = Elrevia.Vcl.TForm.FormClassRegistry.Instance;
            }
            /// <summary>
            /// Creates the single registry entry, then runs TMainForm's static constructor so the
            /// unit setup above also runs.
            /// </summary>
            static MainFormFactory()
            {
                Instance = new TMainForm.MainFormFactory();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TMainForm).TypeHandle);
            }
            public override object CreateInstance(System.ComponentModel.Component AOwner)
            {
                object result = new TMainForm(AOwner);
                return result;
            }
            /// <summary>
            /// Builds the form through the CreateNew-style constructor, passing Dummy and Flags
            /// through unchanged.
            /// </summary>
            public override object CreateInstanceWithDummy(System.ComponentModel.Component AOwner, [System.Runtime.InteropServices.DefaultParameterValue(0)] int Dummy, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.DefaultParameterValue(default(TCustomForm.FormCreateFlags))] TCustomForm.FormCreateFlags Flags)
            {
                object result = new TMainForm(AOwner, Dummy, Flags);
                return result;
            }
        }


        public TMainForm(System.ComponentModel.Component AOwner)
        : base(AOwner)
        {
        }


        [Elrevia.Delphi.TIdentifier("CreateNew")]
        public TMainForm(System.ComponentModel.Component AOwner, [System.Runtime.InteropServices.DefaultParameterValue(0)] int Dummy, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.DefaultParameterValue(default(TCustomForm.FormCreateFlags))] TCustomForm.FormCreateFlags Flags)
        : base(AOwner, Dummy, Flags)
        {
        }


        /// <summary>
        /// Returns false and leaves Instance untouched when no byte array is stored under ResName.
        /// Otherwise it streams those bytes into Instance and returns true.
        /// </summary>
        private static bool ResourceCreate([System.Runtime.InteropServices.In] string ResName, [System.Runtime.InteropServices.In] string BaseName, System.Reflection.Assembly ResourceAssembly, ref System.ComponentModel.Component Instance)
        {
            ResourceLookup lookup = default(ResourceLookup);
            lookup.ResourceAssembly = ResourceAssembly;
            lookup.BaseName = BaseName;
            lookup.ResName = ResName;
            byte[] resData = ReadResourceData(ref lookup);
            bool result = resData != null;
            if (result)
                ReadComponentFromBuffer(ref Instance, resData);
            return result;
        }


        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Assert, SerializationFormatter = true)]
        private static byte[] ReadResourceData([System.Runtime.InteropServices.In] ref ResourceLookup _params)
        {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(_params.BaseName, _params.ResourceAssembly);
            byte[] resData = null;
            if (rm != null)
            {
                try
                {
                    // The key is upper-cased with the invariant locale, so a class named TMainForm
                    // is looked up as "TMAINFORM".
                    resData = rm.GetObject(SysUtils.UpperCase(_params.ResName, TLocaleOptions.loInvariantLocale)) as byte[];
                }
                catch (System.Resources.MissingManifestResourceException e)
                {
                    // A missing resource set is not an error here: resData stays null, so
                    // ResourceCreate returns false. The exception object is recorded and then
                    // cleared.
                    Elrevia.Delphi.Units.System.ExceptObject = e;
                    Elrevia.Delphi.Units.System.ExceptObject = null;
                }
                catch (System.Exception e)
                {
                    // Non-CLS exceptions are unwrapped before being recorded, and the original
                    // exception is then rethrown unchanged.
                    object wrapped = e is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)e).WrappedException : e;
                    Elrevia.Delphi.Units.System.ExceptObject = wrapped;
                    throw;
                }
            }

            return resData;
        }


        [System.Security.Permissions.ReflectionPermission(System.Security.Permissions.SecurityAction.Assert, MemberAccess = true, TypeInformation = true)]
        private static void ReadComponentFromBuffer([System.Runtime.InteropServices.In] ref System.ComponentModel.Component Instance, byte[] Buffer)
        {
            TMemoryStream stream = new TMemoryStream();
            try
            {
                // A null buffer writes zero bytes, so the reader then sees an empty stream.
                stream.Write(Buffer, 0, Buffer != null ? Buffer.Length : 0);
                // Rewinds the stream so the reader starts at the first written byte rather than at
                // the end.
                stream.Position = 0;
                TResReader reader = new TResReader(stream, 4096);
                try
                {
                    // Reads into the existing component, overwriting streamed properties such as
                    // captions instead of creating a new object.
                    reader.ReadRootComponent(Instance);
                }
                finally
                {
                    reader.Free();
                }
            }
            finally
            {
                stream.Free();
            }
        }


        public void About1Click(object Sender)
        {
            About.Units.About.AboutForm.ShowModal();
        }


        public void Exit1Click(object Sender)
        {
            this.Close();
        }


        internal void UpdateControls()
        {
            // IntToHex pads to four digits, so an LCID of 1033 is shown as "0409".
            UserDefaultLCIDLabel.Caption = SysUtils.IntToHex(System.Globalization.CultureInfo.CurrentUICulture.LCID, 4);
            UICultureNameLabel.Caption = System.Globalization.CultureInfo.CurrentUICulture.EnglishName;
            SystemDefaultLCIDLabel.Caption = SysUtils.IntToHex(System.Globalization.CultureInfo.CurrentCulture.LCID, 4);
            SystemCultureNameLabel.Caption = System.Globalization.CultureInfo.CurrentCulture.EnglishName;
            InstalledCultureLCIDLabel.Caption = SysUtils.IntToHex(System.Globalization.CultureInfo.InstalledUICulture.LCID, 4);
            InstalledCultureNameLabel.Caption = System.Globalization.CultureInfo.InstalledUICulture.EnglishName;
        }


        public void FormCreate(object Sender)
        {
            // The null guard makes count zero, leaving the list empty instead of throwing.
            System.Globalization.CultureInfo[] CultureInfoArray = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures);
            int count = CultureInfoArray == null ? 0 : CultureInfoArray.Length;
            for (int I = 0; I < count; I++)
            {
                TListItem Item = ListView1.Items.Add();
                Item.Caption = SysUtils.IntToHex(CultureInfoArray[I].LCID, 4);
                // SubItems are added in a fixed order (Name, EnglishName, two-letter,
                // three-letter, Windows three-letter), so SubItems[k] is column k + 1.
                // ListView1Compare relies on this.
                Item.SubItems.Add(CultureInfoArray[I].Name);
                Item.SubItems.Add(CultureInfoArray[I].EnglishName);
                Item.SubItems.Add(CultureInfoArray[I].TwoLetterISOLanguageName);
                Item.SubItems.Add(CultureInfoArray[I].ThreeLetterISOLanguageName);
                Item.SubItems.Add(CultureInfoArray[I].ThreeLetterWindowsLanguageName);
            }

            UpdateControls();
            // These tag strings are exactly what miLangClick passes to LoadLangModule and what
            // UpdateLangMenuItems compares against.
            miEnglish.Tag = ((Elrevia.Vcl.Variant)("en-US"));
            miRussian.Tag = ((Elrevia.Vcl.Variant)("ru-RU"));
            miGerman.Tag = ((Elrevia.Vcl.Variant)("de-DE"));
            miFrench.Tag = ((Elrevia.Vcl.Variant)("fr-FR"));
            // At startup this checks the menu item that matches the thread's current UI culture,
            // if any.
            UpdateLangMenuItems(System.Globalization.CultureInfo.CurrentUICulture.Name);
        }


        internal void UpdateLangMenuItems([System.Runtime.InteropServices.In] string CultureName)
        {
            string tmp_0 = ((Elrevia.Vcl.Variant)(miEnglish.Tag));
            // CompareText ignores case. If the culture matches none of the four tags (for example
            // "en-GB"), no item is checked.
            miEnglish.Checked = SysUtils.CompareText(CultureName, tmp_0) == 0;
            string tmp_1 = ((Elrevia.Vcl.Variant)(miRussian.Tag));
            miRussian.Checked = SysUtils.CompareText(CultureName, tmp_1) == 0;
            string tmp_2 = ((Elrevia.Vcl.Variant)(miGerman.Tag));
            miGerman.Checked = SysUtils.CompareText(CultureName, tmp_2) == 0;
            string tmp_3 = ((Elrevia.Vcl.Variant)(miFrench.Tag));
            miFrench.Checked = SysUtils.CompareText(CultureName, tmp_3) == 0;
        }


        internal void LoadLangModule([System.Runtime.InteropServices.In] string CultureName)
        {
            // Constructing a CultureInfo from an unknown name throws, leaving both cultures as
            // they were. Only the calling thread is changed.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(CultureName);
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(CultureName);

            // One state value is reused for all forms, and its lForm is replaced on each pass.
            FormLoadState _params = default(FormLoadState);
            int formCount = Elrevia.Vcl.Units.Forms.Screen.FormCount;
            for (int I = 0; I < formCount; I++)
            {
                _params.lForm = Elrevia.Vcl.Units.Forms.Screen.get_Forms(I);
                // The walk starts from the form's actual runtime class, not from TMainForm.
                LoadFormResources(ref _params, TObjectHelper.ClassType(_params.lForm));
            }
        }


        private static void LoadFormResources([System.Runtime.InteropServices.In] ref FormLoadState _params, [TAliasType(typeof(Elrevia.Delphi.ComponentClassRef))] Elrevia.Delphi.ComponentClassRef ClassType)
        {
            // Stops the recursion at Component or at the base registry entry, so the walk never
            // reads resources for those.
            if (object.Equals(ClassType, Elrevia.Delphi.Units.System.TypeHandleToClass(typeof(System.ComponentModel.Component).TypeHandle)) || object.Equals(ClassType, Elrevia.Vcl.TForm.FormClassRegistry.Instance))
                return;
            // The parent class is loaded first, so a descendant's resource overwrites the values
            // its ancestors set.
            LoadFormResources(ref _params, TObjectHelper.ClassParent(ClassType));
            // Resource names are class names looked up in the class's own assembly. A class
            // without a resource leaves the form as it is.
            ResourceCreate(TObjectHelper.ClassName(ClassType), "_VCLForms", TObjectHelper.ClassInfo(ClassType).Assembly, ref _params.lForm);
        }


        public void ListView1Compare(object Sender, TListItem Item1, TListItem Item2, object Data, ref int Compare)
        {
            if (FSortColumn == 0)
            {
                string V1 = Item1.Caption;
                string V2 = Item2.Caption;
                // string.Compare here is case-sensitive and uses the current culture. The order of
                // text columns can therefore change after a language switch.
                Compare = string.Compare(V1, V2, false);
            }
            else
            {
                string V1 = Item1.SubItems[FSortColumn - 1];
                string V2 = Item2.SubItems[FSortColumn - 1];
                Compare = string.Compare(V1, V2, false);
            }

            // Negating the result reverses the order without a separate comparison path.
            if (FDescending)
                Compare = -Compare;
        }


        public void ListView1ColumnClick(object Sender, TListColumn Column)
        {
            // A repeated click on the same column reverses the direction, and a new column starts
            // ascending.
            if (FSortColumn == Column.Index)
                FDescending = !FDescending;
            else
                FDescending = false;
            FSortColumn = Column.Index;
            // AlphaSort invokes ListView1Compare for each pair of items, using the state set just
            // above.
            ListView1.AlphaSort();
        }


        public void miLangClick(object Sender)
        {
            // The four language items share this handler, and the sender's Tag supplies the
            // culture name.
            string CultureName = ((Elrevia.Vcl.Variant)(Elrevia.Vcl.TComponentHelper.get_Tag((System.ComponentModel.Component)Sender)));
            // Cultures are switched before UpdateControls, so the labels show the new values
            // rather than the old ones.
            LoadLangModule(CultureName);
            UpdateControls();
            UpdateLangMenuItems(CultureName);
        }
    }
}
