/*
 * Wraps a shared, reference-counted font description so that many font objects can use one
 * resource, and builds the Windows font handle for it only when asked. Every property change goes
 * the same way: the getter reads the current shared resource, and the setter clones it, edits the
 * clone and hands it to the global font manager through SetFontData, which swaps the resource
 * under a lock. Color and pixels-per-inch are kept per object instead of in the shared data.
 * Changes raise Changed, which also reaches an optional notifier. A nested factory creates
 * instances, and the static constructors make sure the graphics unit is initialised before any
 * font is made.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using Elrevia.Delphi;
using Elrevia.Win32;
namespace Elrevia.Vcl
{
    [TUnitName("Elrevia.Vcl.Graphics")]
    public class TFont : TGraphicsObject, System.IDisposable
    {
        /// <summary>
        /// Windows LOGFONT byte values used when building the handle; the charset one is also
        /// compared against the default font charset.
        /// </summary>
        private const byte SHIFTJIS_CHARSET = 128;
        private const byte DEFAULT_QUALITY = 0;
        private const byte OUT_DEFAULT_PRECIS = 0;
        private const byte OUT_TT_ONLY_PRECIS = 7;
        private const byte CLIP_DEFAULT_PRECIS = 0;
        private const byte DEFAULT_PITCH = 0;
        private const byte FIXED_PITCH = 1;
        private const byte VARIABLE_PITCH = 2;

        /// <summary>
        /// Colour lives only on this object, so changing it never touches the shared font resource.
        /// </summary>
        internal TColor FColor;
        /// <summary>
        /// Resolution used to convert between Size in points and Height; Height itself is stored in
        /// the shared resource.
        /// </summary>
        internal Int32 FPixelsPerInch;
        internal IChangeNotifier FNotify;
        protected internal System.Boolean Disposed_;
        /// <summary>
        /// Returns a copy, so a setter can edit it without changing a resource that other fonts may
        /// be sharing.
        /// </summary>
        internal TFontData GetFontData()
        {
            return ((TFontData)FResource).Clone();
        }
        
        /// <summary>
        /// ChangeResource swaps FResource for a resource matching FontData; the object lock keeps
        /// this swap from overlapping other locked work on this font.
        /// </summary>
        internal void SetFontData([In] TFontData FontData)
        {
            Lock();
            try
            {
                Units.Graphics.FontManager.ChangeResource(this, FontData);
            }
            finally
            {
                Unlock();
            }
        }

        /// <summary>
        /// The base notification runs first, and then the optional adapter is told, so outside
        /// listeners hear about colour and font data changes.
        /// </summary>
        protected internal override void Changed()
        {
            base.Changed();
            if (FNotify != null)
            {
                FNotify.Changed();
            }
        }

        [return: THandle()]
        protected internal IntPtr GetHandle()
        {
            // The handle is cached on the shared resource, so every font sharing it also shares
            // one handle.
            var FontData = (TFontData)FResource;
            if (FontData.Handle == IntPtr.Zero)
            {
                Units.Graphics.FontManager.Lock();
                try
                {
                    // The handle is checked again under the manager lock, so two threads that both
                    // saw a zero handle do not each create a font.
                    if (FontData.Handle == IntPtr.Zero)
                    {
                        tagLOGFONT LogFont = default(tagLOGFONT);
                        LogFont.lfHeight = FontData.Height;
                        LogFont.lfWidth = 0;
                        LogFont.lfEscapement = FontData.Orientation;
                        LogFont.lfOrientation = FontData.Orientation;
                        // 700 and 400 are the standard LOGFONT weights for bold and normal; no
                        // other weight can be expressed through Style.
                        if ((FontData.Style & TFontStyles.fsBold) != 0)
                        {
                            LogFont.lfWeight = 700;
                        }
                        else
                        {
                            LogFont.lfWeight = 400;
                        }
                        LogFont.lfItalic = ((FontData.Style & TFontStyles.fsItalic) != 0) ? ((byte)1) : ((byte)0);
                        LogFont.lfUnderline = ((FontData.Style & TFontStyles.fsUnderline) != 0) ? ((byte)1) : ((byte)0);
                        LogFont.lfStrikeOut = ((FontData.Style & TFontStyles.fsStrikeOut) != 0) ? ((byte)1) : ((byte)0);
                        LogFont.lfCharSet = (byte)FontData.Charset;
                        System.String S = FontData.Name;
                        // The name "Default" is matched without regard to case and swapped for the
                        // real face name of the default font data.
                        if (Units.SysUtils.CompareText(S, "Default") == 0)
                        {
                            LogFont.lfFaceName = Units.Graphics.DefFontData.Name;
                        }
                        else
                        {
                            LogFont.lfFaceName = FontData.Name;
                        }
                        // For the default font, when the platform check holds and the default
                        // charset is Shift-JIS, that charset replaces the stored one.
                        if (((Units.SysUtils.Win32Platform == 1) && ((byte)Units.Graphics.GetDefFontCharSet() == SHIFTJIS_CHARSET)) && (Units.Graphics.IsDefaultFont((TFontData)FResource)))
                        {
                            LogFont.lfCharSet = SHIFTJIS_CHARSET;
                        }
                        LogFont.lfQuality = DEFAULT_QUALITY;
                        // Rotated text asks for TrueType-only output precision, because only
                        // outline fonts can be drawn at an angle.
                        if (LogFont.lfOrientation != 0)
                        {
                            LogFont.lfOutPrecision = OUT_TT_ONLY_PRECIS;
                        }
                        else
                        {
                            LogFont.lfOutPrecision = OUT_DEFAULT_PRECIS;
                        }
                        LogFont.lfClipPrecision = CLIP_DEFAULT_PRECIS;
                        switch (FontData.Pitch)
                        {
                            case TFontPitch.fpVariable:
                                LogFont.lfPitchAndFamily = VARIABLE_PITCH;
                                break;
                            case TFontPitch.fpFixed:
                                LogFont.lfPitchAndFamily = FIXED_PITCH;
                                break;
                            default:
                                LogFont.lfPitchAndFamily = DEFAULT_PITCH;
                                break;
                        }
                        FontData.Handle = Units.Windows.CreateFontIndirect(ref LogFont);
                    }
                }
                finally
                {
                    Units.Graphics.FontManager.Unlock();
                }
            }
            return FontData.Handle;
        }
        
        protected internal Int32 GetHeight()
        {
            return ((TFontData)FResource).Height;
        }
        
        [return: TFontName()]
        protected internal System.String GetName()
        {
            return ((TFontData)FResource).Name;
        }
        
        protected internal Int32 GetOrientation()
        {
            return ((TFontData)FResource).Orientation;
        }
        
        protected internal TFontPitch GetPitch()
        {
            return ((TFontData)FResource).Pitch;
        }
        
        /// <summary>
        /// Height is negative for a character height in pixels, so negating the MulDiv result gives
        /// points; for example, Height -16 at 96 pixels per inch gives MulDiv(-16, 72, 96) = -12,
        /// and the result is 12.
        /// </summary>
        protected internal Int32 GetSize()
        {
            return -(Units.Windows.MulDiv(Height, 72, FPixelsPerInch));
        }
        
        protected internal TFontStyles GetStyle()
        {
            return ((TFontData)FResource).Style;
        }
        
        protected internal TFontCharset GetCharset()
        {
            return ((TFontData)FResource).Charset;
        }
        
        protected internal void SetColor([In] TColor Value)
        {
            if (FColor != Value)
            {
                FColor = Value;
                Changed();
            }
        }
        
        /// <summary>
        /// Reading Handle here can create a handle for the current data before the comparison; a
        /// different handle replaces the font data with data derived from that handle.
        /// </summary>
        protected internal void SetHandle([In] [THandle()] IntPtr Value)
        {
            if ((Handle) != (Value))
            {
                SetFontData(Units.Graphics.GetHandleFontData(Value));
            }
        }
        
        /// <summary>
        /// Each of the following setters does nothing when the value is unchanged. Otherwise it
        /// edits a clone and passes it to SetFontData. If the clone's RefCount is still zero after
        /// that, nothing holds it, so it is freed here.
        /// </summary>
        protected internal void SetHeight([In] Int32 Value)
        {
            if (Value != Height)
            {
                TFontData FontData = GetFontData();
                FontData.Height = Value;
                SetFontData(FontData);
                if ((FontData.RefCount) == 0)
                {
                    FontData.Free();
                }
            }
        }
        
        protected internal void SetOrientation([In] Int32 Value)
        {
            if (Value != Orientation)
            {
                TFontData FontData = GetFontData();
                FontData.Orientation = Value;
                SetFontData(FontData);
                if ((FontData.RefCount) == 0)
                {
                    FontData.Free();
                }
            }
        }
        
        protected internal void SetName([In] [TFontName()] System.String Value)
        {
            var Val = Value;
            // An empty name is ignored, so the current face stays in place instead of being
            // replaced with no face.
            if (Elrevia.Delphi.Units.System.StrCompare(Value, "") != 0)
            {
                var FontData = GetFontData();
                FontData.Name = Val;
                SetFontData(FontData);
                if ((FontData.RefCount) == 0)
                {
                    FontData.Free();
                }
            }
        }
        
        protected internal void SetPitch([In] TFontPitch Value)
        {
            if (Value != Pitch)
            {
                TFontData FontData = GetFontData();
                FontData.Pitch = Value;
                SetFontData(FontData);
                if ((FontData.RefCount) == 0)
                {
                    FontData.Free();
                }
            }
        }
        
        /// <summary>
        /// The inverse of GetSize, rounded by MulDiv: 12 points at 96 pixels per inch gives
        /// MulDiv(12, 96, 72) = 16, which is stored as Height -16.
        /// </summary>
        protected internal void SetSize([In] Int32 Value)
        {
            Height = -(Units.Windows.MulDiv(Value, FPixelsPerInch, 72));
        }
        
        protected internal void SetStyle([In] TFontStyles Value)
        {
            if (Value != Style)
            {
                TFontData FontData = GetFontData();
                FontData.Style = Value;
                SetFontData(FontData);
                if ((FontData.RefCount) == 0)
                {
                    FontData.Free();
                }
            }
        }
        
        protected internal void SetCharset([In] TFontCharset Value)
        {
            if (Value != Charset)
            {
                TFontData FontData = GetFontData();
                FontData.Charset = Value;
                SetFontData(FontData);
                if ((FontData.RefCount) == 0)
                {
                    FontData.Free();
                }
            }
        }
        
        /// <summary>
        /// New fonts start on the shared default font resource, with window-text colour and the
        /// screen resolution.
        /// </summary>
        public TFont() : base()
        {
            FResource = Units.Graphics.FontManager.EnterResource(Units.Graphics.DefFontData);
            FColor = TColor.clWindowText;
            FPixelsPerInch = Units.Graphics.ScreenLogPixels;
        }
        
        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                Disposed_ = true;
            }
        }
        
        /// <summary>
        /// Both fonts are locked, this one first and then the source. The source's resource is
        /// adopted directly instead of cloned, so the two end up sharing it.
        /// </summary>
        public override void Assign(System.MarshalByRefObject Source)
        {
            if (Source is TFont)
            {
                Lock();
                try
                {
                    var Font = (TFont)Source;
                    Font.Lock();
                    try
                    {
                        SetFontData((TFontData)Font.FResource);
                        Color = Font.Color;
                        // When resolutions differ, Size is assigned again so the point size stays
                        // the same; source Height -16 at 96 pixels per inch is 12 points, which
                        // becomes Height -20 at 120 pixels per inch.
                        if ((PixelsPerInch != Font.PixelsPerInch))
                        {
                            Size = Font.Size;
                        }
                    }
                    finally
                    {
                        Font.Unlock();
                    }
                }
                finally
                {
                    Unlock();
                }
            }
            else
            {
                // Sources that are not fonts are handled by the base class.
                base.Assign(Source);
            }
        }
        
        [Browsable(false)]
        public IChangeNotifier FontAdapter
        {
            get
            {
                return FNotify;
            }
            set
            {
                FNotify = value;
            }
        }
        
        [Browsable(false)]
        [THandle()]
        public IntPtr Handle
        {
            [return: THandle()]
            get
            {
                return GetHandle();
            }
            [param: In]
            [param: THandle()]
            set
            {
                SetHandle(value);
            }
        }
        
        [Browsable(false)]
        public Int32 PixelsPerInch
        {
            get
            {
                return FPixelsPerInch;
            }
            set
            {
                FPixelsPerInch = value;
            }
        }
        
        [Browsable(true)]
        public TFontCharset Charset
        {
            get
            {
                return GetCharset();
            }
            [param: In]
            set
            {
                SetCharset(value);
            }
        }
        
        [Browsable(true)]
        public TColor Color
        {
            get
            {
                return FColor;
            }
            [param: In]
            set
            {
                SetColor(value);
            }
        }
        
        [Browsable(true)]
        public Int32 Height
        {
            get
            {
                return GetHeight();
            }
            [param: In]
            set
            {
                SetHeight(value);
            }
        }
        
        [TFontName()]
        [Browsable(true)]
        public System.String Name
        {
            [return: TFontName()]
            get
            {
                return GetName();
            }
            [param: In]
            [param: TFontName()]
            set
            {
                SetName(value);
            }
        }
        
        [Browsable(true)]
        [DefaultValue(0)]
        public Int32 Orientation
        {
            get
            {
                return GetOrientation();
            }
            [param: In]
            set
            {
                SetOrientation(value);
            }
        }
        
        [DefaultValue(TFontPitch.fpDefault)]
        [Browsable(true)]
        public TFontPitch Pitch
        {
            get
            {
                return GetPitch();
            }
            [param: In]
            set
            {
                SetPitch(value);
            }
        }
        
        [Browsable(true)]
        public System.Int32 Size
        {
            get
            {
                return GetSize();
            }
            [param: In]
            set
            {
                SetSize(value);
            }
        }
        
        /// <summary>
        /// Always returns false, so Size is reported as not stored and Height holds the value.
        /// </summary>
        public System.Boolean stored_Size()
        {
            return false;
        }
        
        [Browsable(true)]
        public TFontStyles Style
        {
            get
            {
                return GetStyle();
            }
            [param: In]
            set
            {
                SetStyle(value);
            }
        }
        
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class TFontMeta : TGraphicsObject.GraphicsObjectFactory
        {
            public static TFontMeta Instance;
            public TFontMeta() : base()
            {
                FInstanceTypeHandle = typeof(TFont).TypeHandle;
                FClassParent = TGraphicsObject.GraphicsObjectFactory.Instance;
            }
            
            /// <summary>
            /// Creates the single Instance and forces TFont's static constructor to run, so the
            /// graphics unit is ready before any instance is made.
            /// </summary>
            static TFontMeta()
            {
                Instance = new TFontMeta();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFont).TypeHandle);
            }
            
            public virtual System.Object CreateInstance()
            {
                return new TFont();
            }
        }

        /// <summary>
        /// Forces the graphics unit's static setup, which provides FontManager, DefFontData and
        /// ScreenLogPixels, before the constructor uses them.
        /// </summary>
        static TFont()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Graphics).TypeHandle);
        }
    }
}
