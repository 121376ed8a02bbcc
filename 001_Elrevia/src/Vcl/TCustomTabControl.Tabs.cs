using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl
{
    public partial class TCustomTabControl
    {
        /// <summary>
        /// Style bits for CreateParams. AlignStyles is indexed by right-to-left reading, then by
        /// tab position; with right-to-left reading, left and right tabs trade sides.
        /// </summary>
        internal static class TabStyleMap
        {
            // TCS_BOTTOM and TCS_RIGHT are both 2; TCS_VERTICAL is 128.
            internal static readonly uint[,] AlignStyles = { { 0, 2, 128, 130 }, { 0, 2, 130, 128 } };
            // Tabs 0, buttons 256, flat buttons 256 | 8.
            internal static readonly uint[] TabStyles = { 0, 256, 264 };
            internal static readonly uint[] RRStyles = { 0, 2048 };
        }

        /// <summary>
        /// Sends the fixed tab size, width in the low word and height in the high word.
        /// </summary>
        internal void UpdateTabSize()
        {
            Windows.SendMessage(Handle, 4905u, IntPtr.Zero, (IntPtr)((ushort)FTabSize.X | (ushort)FTabSize.Y << 16));
            TabsChanged();
        }

        /// <summary>
        /// The tab captions and their objects. The strings are kept here, and every change is
        /// also sent to the native tab control, which only shows them.
        /// </summary>
        internal class TTabStrings : TStrings
        {
            internal TCustomTabControl FTabControl;
            internal List<string> FStrings = new List<string>();
            internal List<object> FObjects = new List<object>();

            internal void SendItem(uint Msg, int Index)
            {
                tagTCITEM Item = default(tagTCITEM);
                Item.mask = 3u;
                Item.iImage = FTabControl.GetImageIndex(Index);
                IntPtr P = Marshal.StringToHGlobalAuto(FStrings[Index]);
                Item.pszText = P;
                try { Messages.SendStructMessage(FTabControl.Handle, Msg, (IntPtr)Index, Item); } finally { Marshal.FreeHGlobal(P); }
            }

            protected internal override string Get(int Index)
            {
                return FStrings[Index];
            }

            protected internal override int GetCount()
            {
                return FStrings.Count;
            }

            protected internal override object GetObject(int Index)
            {
                return FObjects[Index];
            }

            protected internal override void PutObject(int Index, object AObject)
            {
                FObjects[Index] = AObject;
            }

            protected internal override void Put(int Index, string S)
            {
                FStrings[Index] = S;
                SendItem((uint)ComCtrls._TCM_SETITEM, Index);
            }

            public override void Insert(int Index, string S)
            {
                FStrings.Insert(Index, S);
                FObjects.Insert(Index, null);
                SendItem((uint)ComCtrls._TCM_INSERTITEM, Index);
                FTabControl.TabsChanged();
            }

            public override void Delete(int Index)
            {
                FStrings.RemoveAt(Index);
                FObjects.RemoveAt(Index);
                Windows.SendMessage(FTabControl.Handle, 4872u, (IntPtr)Index, IntPtr.Zero);
                FTabControl.TabsChanged();
            }

            public override void Clear()
            {
                FStrings.Clear();
                FObjects.Clear();
                Windows.SendMessage(FTabControl.Handle, 4873u, IntPtr.Zero, IntPtr.Zero);
                FTabControl.TabsChanged();
            }
        }
    }
}
