/*
 * Loads the platform's application icon into one icon, copies it to a second with Assign, and
 * checks that releasing the first handle leaves the copy's handle allocated.
 */
using System.IO;
using Elrevia.Vcl;
using Xunit;

namespace Tests.Library
{
    public class IconTests
    {
        [Fact]
        public void ReleasingTheHandleOfASharedIconLeavesTheOtherIconItsImage()
        {
            MemoryStream ico = new MemoryStream();
            System.Drawing.SystemIcons.Application.Save(ico);
            TMemoryStream stream = new TMemoryStream();
            stream.Write(ico.ToArray(), 0, (int)ico.Length);
            // The copy leaves the position at the end, so it is rewound before LoadFromStream
            // reads.
            stream.Position = 0;
            TIcon a = new TIcon(), b = new TIcon();
            a.LoadFromStream(stream);
            Assert.NotEqual(System.IntPtr.Zero, a.Handle);
            b.Assign(a);
            a.ReleaseHandle();
            Assert.True(b.HandleAllocated());
            Assert.False(a.HandleAllocated());
        }
    }
}
