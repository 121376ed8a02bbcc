/*
 * Builds binary component streams byte by byte and reads them into live components through
 * TReader. A shared BinaryWriter collects each stream, and Read copies it into a TMemoryStream,
 * reads it onto a given root and then empties the writer. Menu writes a one-item menu layout that
 * several tests reuse with small variations. The two test component classes give the reader
 * published fields and handler methods to bind to by name.
 */
using System.IO;
using System.Text;
using Elrevia.Vcl;
using Xunit;

namespace Tests.Library
{
    /// <summary>
    /// Root for menu streams: the reader assigns the child named Item1 to this field and binds
    /// OnClick to ItemClick by name.
    /// </summary>
    public class TReaderTestMenu : TMainMenu
    {
        public TMenuItem Item1;
        public object Clicked;

        public TReaderTestMenu() : base(null) { }

        public void ItemClick(object Sender) { Clicked = Sender; }
    }

    /// <summary>
    /// Root for list streams; ColClick exists only so OnColumnClick can be bound by name.
    /// </summary>
    public class TReaderTestList : TListView
    {
        public TReaderTestList() : base(null) { }

        public void ColClick(object Sender, TListColumn Column) { }
    }

    /// <summary>
    /// The layout reader on streams written here in the binary component form: "TPF0", then each
    /// component as [flags] class, name, properties, an empty name, its children and an empty entry.
    /// </summary>
    public class ReaderTests
    {
        /// <summary>
        /// Every helper appends to this one stream, so a test's layout is the concatenation of its
        /// calls in order.
        /// </summary>
        private readonly BinaryWriter w = new BinaryWriter(new MemoryStream());

        /// <summary>
        /// Strings are written as one length byte followed by ASCII bytes, so a string longer than
        /// 255 bytes would have its length byte wrapped.
        /// </summary>
        private ReaderTests Str(string s) { byte[] b = Encoding.ASCII.GetBytes(s); w.Write((byte)b.Length); w.Write(b); return this; }
        private ReaderTests Byte(int b) { w.Write((byte)b); return this; }
        /// <summary>
        /// Text and Ident write a property name, a tag byte and a string value, and differ only in
        /// the tag byte.
        /// </summary>
        private ReaderTests Text(string name, string value) { Str(name); Byte(6); return Str(value); }
        private ReaderTests Ident(string name, string value) { Str(name); Byte(7); return Str(value); }

        private T Read<T>(T root) where T : System.ComponentModel.Component
        {
            byte[] bytes = ((MemoryStream)w.BaseStream).ToArray();
            TMemoryStream stream = new TMemoryStream();
            stream.Write(bytes, 0, bytes.Length);
            stream.Position = 0;
            new TReader(stream, 4096).ReadRootComponent(root);
            // Clearing the writer here lets the next layout start from an empty stream. If
            // ReadRootComponent throws, this line is never reached.
            w.BaseStream.SetLength(0);
            return root;
        }

        /// <summary>
        /// Writes the header, the root's class and name, and an empty property list, then one child
        /// with its caption, Checked and OnClick, and closes the child's properties, its children
        /// and the root's children.
        /// </summary>
        private ReaderTests Menu(int flags, string caption, string child = "TMenuItem", string property = "Caption")
        {
            w.Write(Encoding.ASCII.GetBytes("TPF0"));
            Str("TReaderTestMenu").Str("Menu").Byte(0);
            // A nonzero flags value adds a prefix byte before the child entry, combining the high
            // nibble with flags; the inherited test passes 1 so the entry updates the existing
            // item.
            if (flags != 0) Byte(0xF0 | flags);
            Str(child).Str("Item1").Text(property, caption);
            Str("Checked").Byte(9).Ident("OnClick", "ItemClick").Byte(0).Byte(0);
            return Byte(0);
        }

        [Fact]
        public void AStreamBecomesAComponentTreeWithItsPropertiesCollectionsAndEvents()
        {
            Menu(0, "One");
            TReaderTestMenu menu = Read(new TReaderTestMenu());
            Assert.Equal(1, menu.Items.Count);
            Assert.Same(menu.Item1, menu.Items[0]);
            Assert.Equal("One", menu.Item1.Caption);
            Assert.True(menu.Item1.Checked);
            menu.Item1.Click();
            Assert.Same(menu.Item1, menu.Clicked);

            // The list layout puts a collection property inside the root. Each column item starts
            // with a lead byte and ends with an empty name, and a zero byte closes the whole
            // collection.
            w.Write(Encoding.ASCII.GetBytes("TPF0"));
            Str("TReaderTestList").Str("List").Ident("ViewStyle", "vsReport");
            // Width is written as a tagged byte value, here 50, which the assertion below reads
            // back as the column width.
            Str("Columns").Byte(14).Byte(1).Text("Caption", "A").Str("Width").Byte(2).Byte(50).Byte(0);
            Byte(1).Text("Caption", "B").Byte(0).Byte(0);
            Ident("OnColumnClick", "ColClick").Byte(0).Byte(0);
            TReaderTestList list = Read(new TReaderTestList());
            Assert.Equal(TViewStyle.vsReport, list.ViewStyle);
            Assert.Equal(2, list.Columns.Count);
            Assert.Equal(new[] { "A", "B" }, new[] { list.Columns[0].Caption, list.Columns[1].Caption });
            Assert.Equal(50, list.Columns[0].Width);
        }

        [Fact]
        public void AnInheritedEntryUpdatesTheComponentOfThatNameInPlace()
        {
            TReaderTestMenu menu = new TReaderTestMenu();
            Menu(0, "One");
            // Reading the same root twice: the second, flagged stream must reuse the item made by
            // the first and not add a second one.
            Read(menu);
            TMenuItem first = menu.Item1;
            Menu(1, "Uno");
            Read(menu);
            Assert.Same(first, menu.Item1);
            Assert.Equal(1, menu.Items.Count);
            Assert.Equal("Uno", first.Caption);
        }

        [Fact]
        public void AnUnknownClassOrPropertyRaises()
        {
            Menu(0, "One", child: "TNoSuchClass");
            Assert.ThrowsAny<EClassNotFound>(() => Read(new TReaderTestMenu()));
            // The failed read above threw before Read could clear the writer, so it is cleared
            // here before the next layout is written.
            w.BaseStream.SetLength(0);
            Menu(0, "One", property: "NoSuchProperty");
            Assert.ThrowsAny<EReadError>(() => Read(new TReaderTestMenu()));
        }
    }
}
