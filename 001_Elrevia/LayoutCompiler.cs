/*
 * Execute handles layouts one at a time. Tokenize turns the text into a flat token list.
 * WriteComponent and its helpers then walk that list through the shared tokens, pos and w fields,
 * writing tagged bytes to a memory stream, and the bytes are stored Base64 encoded as one resx
 * data entry. After all layouts, each culture's entries are wrapped in resx headers, written to
 * OutputDir when changed, and returned as Resources items with resource name and culture metadata.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;

// The build step behind Layouts.targets: reads the text layouts (object/inherited blocks of
// "Name = value" lines) and writes them as the binary component stream that TReader reads, one
// _VCLForms resource set per culture, each layout under its root class name in upper case.
public class CompileLayouts : Task
{
    [Required] public ITaskItem[] Layouts { get; set; }
    [Required] public string OutputDir { get; set; }
    [Output] public ITaskItem[] Resources { get; set; }

    /// <summary>
    /// Parser state shared by WriteComponent, SkipComponent, WriteProperty and WriteValue. Execute
    /// resets all three for each layout before the first WriteComponent call, and pos always points
    /// at the next unread token.
    /// </summary>
    List<string> tokens;
    int pos;
    BinaryWriter w;

    public override bool Execute()
    {
        Directory.CreateDirectory(OutputDir);
        // SortedDictionary keeps the culture sets in key order, so the resx files and Resources
        // items come out in the same order on every build.
        var sets = new SortedDictionary<string, StringBuilder>();
        foreach (ITaskItem layout in Layouts)
        {
            // GetMetadata gives an empty string when no Culture is set, so such layouts land in
            // the neutral set.
            string culture = layout.GetMetadata("Culture");
            tokens = Tokenize(File.ReadAllText(layout.ItemSpec));
            pos = 0;
            var stream = new MemoryStream();
            w = new BinaryWriter(stream);
            // A four-byte signature comes before the root component.
            w.Write(Encoding.ASCII.GetBytes("TPF0"));
            // Tokens 0 to 3 are kind, name, ':' and class, so for 'object MainForm: TMainForm'
            // this is TMainForm, stored under TMAINFORM.
            string rootClass = tokens[3];
            WriteComponent();
            if (!sets.ContainsKey(culture))
                sets[culture] = new StringBuilder();
            // Base64 text holds no XML markup characters, so the payload needs no escaping.
            sets[culture].AppendFormat("  <data name=\"{0}\" type=\"System.Byte[], mscorlib\"><value>{1}</value></data>\n",
                rootClass.ToUpperInvariant(), Convert.ToBase64String(stream.ToArray()));
        }
        var resources = new List<ITaskItem>();
        foreach (var set in sets)
        {
            // Culture 'de' gives _VCLForms.de.resx and logical name _VCLForms.de.resources; the
            // empty culture gives _VCLForms.resx.
            string suffix = set.Key == "" ? "" : "." + set.Key;
            string path = Path.Combine(OutputDir, "_VCLForms" + suffix + ".resx");
            string text = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<root>\n"
                + "  <resheader name=\"resmimetype\"><value>text/microsoft-resx</value></resheader>\n"
                + "  <resheader name=\"version\"><value>2.0</value></resheader>\n"
                + "  <resheader name=\"reader\"><value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>\n"
                + "  <resheader name=\"writer\"><value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>\n"
                + set.Value + "</root>\n";
            // Rewriting only on change keeps the file's timestamp, so build steps that depend on
            // it are not redone.
            if (!File.Exists(path) || File.ReadAllText(path) != text)
                File.WriteAllText(path, text);
            var item = new TaskItem(path);
            item.SetMetadata("LogicalName", "_VCLForms" + suffix + ".resources");
            // Only culture-specific sets get WithCulture true and a Culture value.
            item.SetMetadata("WithCulture", set.Key == "" ? "false" : "true");
            if (set.Key != "")
                item.SetMetadata("Culture", set.Key);
            item.SetMetadata("Type", "Resx");
            resources.Add(item);
        }
        Resources = resources.ToArray();
        return true;
    }

    /// <summary>
    /// Yields three token kinds: a string literal as one token marked by a leading quote; words
    /// made of letters, digits, '_' and '-', with '.' allowed after the first character; and single
    /// punctuation characters. Whitespace only separates. Example: Font.Height = -11 gives
    /// Font.Height, =, -11, and Caption = 'It''s'#65 gives Caption, =, 'It'sA.
    /// </summary>
    static List<string> Tokenize(string s)
    {
        var list = new List<string>();
        for (int i = 0; i < s.Length;)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            int start = i;
            if (c == '\'' || c == '#')
            {
                // A string is quoted runs and #code characters side by side, joined across lines by '+'.
                var sb = new StringBuilder();
                while (i < s.Length && (s[i] == '\'' || s[i] == '#'))
                {
                    if (s[i] == '#')
                    {
                        // #n adds the character with code n; digits are read until a non-digit.
                        int j = ++i;
                        while (i < s.Length && char.IsDigit(s[i])) i++;
                        sb.Append((char)int.Parse(s.Substring(j, i - j)));
                        continue;
                    }
                    for (i++; ; i++)
                    {
                        // A doubled quote inside a run stands for one quote character.
                        if (s[i] == '\'' && i + 1 < s.Length && s[i + 1] == '\'') { sb.Append('\''); i++; }
                        else if (s[i] == '\'') { i++; break; }
                        else sb.Append(s[i]);
                    }
                }
                // The leading quote marks the token as a string for WriteValue; the text after it
                // is already decoded.
                list.Add("'" + sb);
            }
            else if (char.IsLetterOrDigit(c) || c == '_' || c == '-')
            {
                while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '.' || s[i] == '-')) i++;
                list.Add(s.Substring(start, i - start));
            }
            else { list.Add(c.ToString()); i++; }
        }
        return list;
    }

    /// <summary>
    /// Returns the current token and advances; every consumer goes through this or pos directly, so
    /// both must stay in step.
    /// </summary>
    string Next() { return tokens[pos++]; }

    void ShortString(string s)
    {
        byte[] b = Encoding.ASCII.GetBytes(s);
        // One length byte, then the ASCII bytes. Used for class, component and property names, set
        // elements and identifiers.
        w.Write((byte)b.Length);
        w.Write(b);
    }

    /// <summary>
    /// Expects pos on 'object' or 'inherited'. Child blocks are skipped at first and their start
    /// positions noted, so the stream holds all of this component's properties, then a 0, then
    /// every child in text order, then a final 0. pos is left just after this block's 'end'.
    /// </summary>
    void WriteComponent()
    {
        string kind = Next();
        string name = Next();
        Next(); // ':'
        string cls = Next();
        if (kind == "inherited")
            w.Write((byte)0xF1);
        ShortString(cls);
        ShortString(name);
        var children = new List<int>();
        while (tokens[pos] != "end")
        {
            if (tokens[pos] == "object" || tokens[pos] == "inherited")
            {
                children.Add(pos);
                SkipComponent();
                continue;
            }
            WriteProperty();
        }
        // This is the index of this block's 'end', saved because writing the children moves pos.
        int end = pos;
        w.Write((byte)0);
        foreach (int child in children)
        {
            pos = child;
            WriteComponent();
        }
        w.Write((byte)0);
        pos = end + 1;
    }

    /// <summary>
    /// Starts at a child's 'object' or 'inherited'. Nested collection items also close with 'end',
    /// so they count toward depth too; pos ends just after the matching 'end'.
    /// </summary>
    void SkipComponent()
    {
        int depth = 0;
        do
        {
            string t = Next();
            if (t == "object" || t == "inherited" || t == "item") depth++;
            else if (t == "end") depth--;
        } while (depth > 0);
    }

    void WriteProperty()
    {
        // The property name comes first, then the '=' is discarded, then the value is written.
        ShortString(Next());
        Next(); // '='
        WriteValue();
    }

    void WriteValue()
    {
        string t = Next();
        // 'A' + 'B' across lines becomes one string AB; each continuation's quote marker is
        // dropped.
        while (t.StartsWith("'") && pos < tokens.Count && tokens[pos] == "+")
        {
            pos++;
            t += Next().Substring(1);
        }
        int n;
        if (t.StartsWith("'"))
        {
            string s = t.Substring(1);
            byte[] utf8 = Encoding.UTF8.GetBytes(s);
            // The short form needs every char to be one UTF-8 byte and a length that fits in one
            // byte. 'OK' gives 6, 2 and then two bytes. 'é' has 2 bytes for 1 char, so it takes
            // the 20 form with a four-byte length.
            if (utf8.Length == s.Length && s.Length < 256)
            {
                w.Write((byte)6);
                w.Write((byte)utf8.Length);
            }
            else
            {
                w.Write((byte)20);
                w.Write(utf8.Length);
            }
            w.Write(utf8);
        }
        else if (int.TryParse(t, out n))
        {
            // Uses the smallest width that holds n: 100 takes tag 2 and one byte, 1000 tag 3 and
            // two bytes, 100000 tag 4 and four bytes.
            if (n >= sbyte.MinValue && n <= sbyte.MaxValue) { w.Write((byte)2); w.Write((sbyte)n); }
            else if (n >= short.MinValue && n <= short.MaxValue) { w.Write((byte)3); w.Write((short)n); }
            else { w.Write((byte)4); w.Write(n); }
        }
        else if (t == "[")
        {
            w.Write((byte)11);
            // Elements are written as short strings with commas skipped, ended by 0; [a, b] gives
            // 11, a, b, 0.
            for (string e = Next(); e != "]"; e = Next())
                if (e != ",") ShortString(e);
            w.Write((byte)0);
        }
        else if (t == "<")
        {
            w.Write((byte)14);
            // Each item is tag 1, its properties, then 0. Next consumes 'item' on each pass and
            // finally the closing '>', after which a 0 ends the list.
            while (Next() == "item")
            {
                w.Write((byte)1);
                while (tokens[pos] != "end") WriteProperty();
                // Skips the item's 'end'.
                pos++;
                w.Write((byte)0);
            }
            w.Write((byte)0);
        }
        else if (t == "(")
        {
            w.Write((byte)1);
            while (tokens[pos] != ")") WriteValue();
            pos++;
            w.Write((byte)0);
        }
        else if (t == "True") w.Write((byte)9);
        else if (t == "False") w.Write((byte)8);
        else if (t == "nil") w.Write((byte)13);
        else { w.Write((byte)7); ShortString(t); }
    }
}
