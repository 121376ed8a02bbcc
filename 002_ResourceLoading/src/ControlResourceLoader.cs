/*
 * Applies the resources embedded with an object's type to the object and to the components held in
 * its fields, the way designer-generated initialisation code would. It finds the culture-specific
 * or neutral resource stream for the type and reads its keys into a table. It then gathers the
 * instance's fields and suspends layout on child containers. Next it applies resources to each
 * field's object under a resolved name, fills list-valued content properties from indexed keys,
 * and finally applies the "$this" entries to the object itself. Layout is resumed in a finally
 * block, and the outer catch discards any exception.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;

namespace ResourceLoading
{
	public class ControlResourceLoader 
	{
        public static void load_resources(object inst) {
            // Declared outside the try so the finally block can see it; while it is still null the
            // resume loop runs zero times, which covers the early returns.
            FieldInfo[] fieldblock = null;
            // Any exception from the work or from the finally block is discarded by the empty
            // catch at the end, so the caller gets no sign of failure.
            try {

                // The matching ResumeLayout(false) is in the finally block; the root gets no
                // PerformLayout call there, only the child containers do.
                if (inst is Control)
                    ((Control) inst).SuspendLayout();

                try {
                    // Load Resource

                    Type t = inst.GetType();
                    MethodInfo mi = null;

                    CultureInfo ci = Thread.CurrentThread.CurrentCulture;
                    // For type App.MainForm under culture de-DE this asks for
                    // "App.MainForm.de-DE.resources" and otherwise falls back to
                    // "App.MainForm.resources".
                    string resname = t.FullName + "."+ci.Name+".resources";
                    Stream strm = t.Assembly.GetManifestResourceStream( resname );
                    if (strm == null)
                        strm = t.Assembly.GetManifestResourceStream( t.FullName + ".resources" );

                    if (strm == null)
                        return;
                        
                    // Kept only for its keys: ContainsKey below decides whether a collection item
                    // has an entry before the manager is asked for it.
                    Hashtable htable = new Hashtable();
                    // The set and its stream are closed once read; the manager below reads its own.
                    using (strm)
                    using (ResourceSet resset = new ResourceSet(strm)) {
                        IDictionaryEnumerator xenum = resset.GetEnumerator();
                        while (xenum.MoveNext())
                            htable.Add( xenum.Key, xenum.Value );
                    }

                    if (htable.Count == 0)
                        return;

                    if (inst is Component) {

                        // Two passes over the hierarchy: the first counts the fields so the array
                        // can be sized exactly, and the second copies them in. Both passes must
                        // use the same flags and stop rule or the indices will not match.
                        int totalc = 0;
                        Type cur = t;

                        while (cur != null) {
                            FieldInfo[] fb = cur.GetFields(BindingFlags.NonPublic |
                                                    BindingFlags.Instance |
                                                    BindingFlags.DeclaredOnly |
                                                    BindingFlags.Public);
                            totalc += fb.Length;
                            cur = cur.BaseType;
                            // The test runs after stepping to the base type, so fields declared on
                            // Component itself are left out, but those of Control and any other
                            // types in between are included.
                            if (cur == typeof(Component))
                                break;
                        }

                        fieldblock = new FieldInfo[totalc];

                        cur = t;
                        totalc = 0;
                        while (cur != null) {
                            FieldInfo[] fb = cur.GetFields(BindingFlags.NonPublic |
                                                    BindingFlags.Instance |
                                                    BindingFlags.DeclaredOnly |
                                                    BindingFlags.Public);
                            for (int fbc=0;fbc<fb.Length;fbc++)
                                fieldblock[totalc++] = fb[fbc];
                            cur = cur.BaseType;
                            if (cur == typeof(Component))
                                break;
                        }
                    } else {
                        // A non-component only contributes the fields its own type declares;
                        // inherited fields are not visited.
                        fieldblock = t.GetFields(BindingFlags.NonPublic |
                                                BindingFlags.Instance |
                                                BindingFlags.DeclaredOnly |
                                                BindingFlags.Public);
                    }

                    // Suspend layouts of all sub dialogs

                    for (int c = 0;c < fieldblock.Length;c++) {
                        FieldInfo fi = fieldblock[c];
                        // Only reference-type fields can hold a Control, so value-type fields are
                        // not read.
                        if (fi.FieldType.IsClass) {
                            object v = fi.GetValue(inst);
                            if (v is Control) {
                                Control vc = (Control) v;
                                // Only controls that have children are suspended, and the resume
                                // loop uses the same test to keep the calls paired.
                                if (vc.Controls.Count > 0)
                                    vc.SuspendLayout();
                            }
                        }
                    }

                    ComponentResourceManager rsrc = new ComponentResourceManager(t);

                    // Apply resources to all fields in the class that are serializable

                    for (int c=0;c < fieldblock.Length;c++) {
                        FieldInfo fi = fieldblock[c];
                        // Fields marked [NonSerialized] are not given resources.
                        if (fi.IsNotSerialized)
                            continue;

                        if (fi.FieldType.IsClass) {

                            object v = fi.GetValue(inst);
                            if (v == null)
                                continue;
 
                            // The "Name" property is read through reflection so that any object
                            // exposing a string Name works, not only controls; a getter that
                            // throws is treated as having no name.
                            PropertyInfo pinfo = v.GetType().GetProperty("Name", typeof(string) );
                            string nm = null;
                            if (pinfo != null)
                                try {
                                    nm = (string) pinfo.GetValue(v, null);
                                }
                                catch {}

                            if (nm == null || nm == "") {

                                // We cannot find the name of the sub-control

                                PropertyInfo[] pi2 = t.GetProperties(BindingFlags.NonPublic |
                                                                     BindingFlags.Instance |
                                                                     BindingFlags.DeclaredOnly |
                                                                     BindingFlags.Public);
                                for (int c2 = 0;c2 < pi2.Length;c2++) {

                                    mi = pi2[c2].GetGetMethod(true);
                                    if (mi == null)
                                        continue;

                                    if (mi.ReturnType != v.GetType())
                                        continue;

                                    if (mi.GetParameters().Length != 0)
                                        continue;

                                    object thisval = mi.Invoke(inst, null);

                                    if (thisval != v)
                                        continue;

                                    nm = pi2[c2].Name;
                                    break;
                                }
                            }

                            // Last resort is the field's own identifier, which is what designer
                            // code normally uses as the resource prefix.
                            if (nm == null || nm == "")
                                nm = fi.Name;

                            if (nm != null && nm != "") {
                                // Sets every property that has a "name.Property" entry in the
                                // manager's resources.
                                rsrc.ApplyResources ( v, nm );

                                PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(v);

                                for (int pdcr=0;pdcr<pdc.Count;pdcr++) {
                                    PropertyDescriptor pdr = pdc[pdcr];

                                    // Only properties serialized as content, such as item
                                    // collections, can take per-item resources.
                                    if (pdr.SerializationVisibility != DesignerSerializationVisibility.Content)
                                        continue;

                                    object collection = pdr.GetValue(v);
                                    if (!(collection is IList))
                                        continue;

                                    for (int clc=0;clc < ((IList) collection).Count;clc++) {
                                        // For a control named listBox1 with property Items, item 0
                                        // uses key "listBox1.Items", item 1 uses "listBox1.Items1"
                                        // and item 2 uses "listBox1.Items2".
                                        string itemresname = nm + '.' + pdr.Name;
                                        if (clc > 0) 
                                            itemresname += clc.ToString();

                                        // Items that have no key keep their current value. A list
                                        // that refuses the assignment is skipped without stopping
                                        // the other items.
                                        if (htable.ContainsKey( itemresname )) {
                                            object itemvalue = rsrc.GetObject( itemresname );
                                            try {
                                                ((IList) collection)[clc] = itemvalue;
                                            } catch {}
                                        }
                                    }
                                }
                            }
                        }//endif
                    }//endfor

                    try {
                        // "$this" is the prefix the Windows Forms designer gives to the root
                        // component's own entries; a failure here is ignored.
                        rsrc.ApplyResources ( inst, "$this" );
                    } catch {}

                } finally {
                    // Resume layouts of all sub dialogs (bottom-up), also when the work above
                    // ended in an exception.

                    for (int c = (fieldblock == null ? 0 : fieldblock.Length)-1;c >= 0;c--) {
                        // Runs in reverse field order, so the last control suspended is the first
                        // resumed; PerformLayout then lays it out once with the new values.
                        FieldInfo fi = fieldblock[c];
                        if (fi.FieldType.IsClass) {
                            object v = fi.GetValue(inst);
                            if (v is Control) {

                                Control vc = (Control) v;
                                if (vc.Controls.Count > 0) {
                                    vc.ResumeLayout(false);
                                    vc.PerformLayout();
                                }
                            }
                        }
                    }

                    // Resume Dialog Layout
                    if (inst is Control)
                        ((Control) inst).ResumeLayout(false);
                }

            } catch {
            }

        }

	}
}
