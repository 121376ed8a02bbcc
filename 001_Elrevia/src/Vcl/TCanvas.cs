/*
 * Wraps a GDI device context behind a drawing surface whose font, pen and brush are selected only
 * when a call needs them. State holds validity bits: RequiredState compares the bits a call asks
 * for with those already held, obtains the handle through the virtual CreateHandle, and selects
 * whichever of font, pen and brush is missing. When one of those three objects changes, its
 * handler clears the bit and selects the stock object, so the next drawing call selects it again.
 * Most drawing methods run in the same order: Changing, RequiredState, the GDI call, Changed.
 * SetHandle swaps device contexts and carries the pen position over, and Lock, TryLock, Unlock and
 * the synchronized event accessors all use the object's own monitor.
 */
using Elrevia.Delphi;
using Elrevia.Vcl;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Elrevia.Vcl;

[TUnitName("Elrevia.Vcl.Graphics")]
public partial class TCanvas : MarshalByRefObject, IDisposable, IPersistentObject
{
    /// <summary>
    /// Device context drawn on, or IntPtr.Zero when there is none; SetHandle sets and clears
    /// csHandleValid in State together with it.
    /// </summary>
    internal IntPtr FHandle;

    /// <summary>
    /// Bit set recording which of handle, font, pen and brush are currently valid in FHandle; it
    /// starts at zero, so the first drawing call selects everything it needs.
    /// </summary>
    internal TCanvasState State;

    internal TFont FFont;

    internal TPen FPen;

    internal TBrush FBrush;

    /// <summary>
    /// Holds the pen position only while the canvas has no handle: SetHandle saves it on release
    /// and replays it with MoveTo on the next handle.
    /// </summary>
    internal TPoint FPenPos;

    /// <summary>
    /// Raster operation that CopyRect passes to StretchBlt; the constructor and the DefaultValue
    /// attribute on CopyMode use the same value.
    /// </summary>
    internal int FCopyMode;

    internal TNotifyEvent FOnChange;

    internal TNotifyEvent FOnChanging;

    /// <summary>
    /// Flags passed to ExtTextOut; bit 0x80 also enables the window-origin test in
    /// GetCanvasOrientation.
    /// </summary>
    internal int FTextFlags;

    protected internal bool Disposed_;

    /// <summary>
    /// Called from RequiredState when csBrushValid is missing; UnrealizeObject runs before the
    /// brush is selected into the device context.
    /// </summary>
    internal void CreateBrush()
    {
        Elrevia.Vcl.Units.Windows.UnrealizeObject(Brush.Handle);
        Elrevia.Vcl.Units.Windows.SelectObject(FHandle, Brush.Handle);
        if (Brush.Style == TBrushStyle.bsSolid)
        {
            Elrevia.Vcl.Units.Windows.SetBkColor(FHandle, (uint)Elrevia.Vcl.Units.Graphics.ColorToRGB(Brush.Color));
            Elrevia.Vcl.Units.Windows.SetBkMode(FHandle, 2);
        }
        else
        {
            // For non-solid styles the background colour is the bitwise complement of the brush
            // colour, e.g. ColorToRGB giving 0x000000FF yields 0xFFFFFF00, and the mode is 1
            // instead of 2.
            Elrevia.Vcl.Units.Windows.SetBkColor(FHandle, ~(uint)Elrevia.Vcl.Units.Graphics.ColorToRGB(Brush.Color));
            Elrevia.Vcl.Units.Windows.SetBkMode(FHandle, 1);
        }
    }

    /// <summary>
    /// Called from RequiredState when csFontValid is missing; selects the font handle and sets the
    /// text colour from Font.Color.
    /// </summary>
    internal void CreateFont()
    {
        Elrevia.Vcl.Units.Windows.SelectObject(FHandle, Font.GetHandle());
        Elrevia.Vcl.Units.Windows.SetTextColor(FHandle, (uint)Elrevia.Vcl.Units.Graphics.ColorToRGB(Font.Color));
    }

    internal void CreatePen()
    {
        // Called from RequiredState when csPenValid is missing; the pen object and its mix mode
        // are both taken from the current Pen each time.
        Elrevia.Vcl.Units.Windows.SelectObject(FHandle, Pen.GetHandle());
        // Pen.Mode is an index into PenModeMap.PenModes, so every mode value must have an entry in that
        // table.
        Elrevia.Vcl.Units.Windows.SetROP2(FHandle, PenModeMap.PenModes[(int)Pen.Mode]);
    }

    /// <summary>
    /// Puts the stock pen, brush and font back into the device context and clears the three
    /// validity bits, so no owned object stays selected in it.
    /// </summary>
    internal void DeselectHandles()
    {
        // Masking the three bits changes State only if at least one of them is set; with State
        // equal to csHandleValid alone the values match and nothing is selected.
        if (FHandle != IntPtr.Zero && (State & ~(TCanvasState.csPenValid | TCanvasState.csBrushValid | TCanvasState.csFontValid)) != State)
        {
            Elrevia.Vcl.Units.Windows.SelectObject(FHandle, Elrevia.Vcl.Units.Graphics.StockPen);
            Elrevia.Vcl.Units.Windows.SelectObject(FHandle, Elrevia.Vcl.Units.Graphics.StockBrush);
            Elrevia.Vcl.Units.Windows.SelectObject(FHandle, Elrevia.Vcl.Units.Graphics.StockFont);
            State &= ~(TCanvasState.csPenValid | TCanvasState.csBrushValid | TCanvasState.csFontValid);
        }
    }

    /// <summary>
    /// Right-to-left only when FTextFlags has bit 0x80 and the window origin has a non-zero X; any
    /// other case gives coLeftToRight.
    /// </summary>
    internal TCanvasOrientation GetCanvasOrientation()
    {
        TCanvasOrientation result = TCanvasOrientation.coLeftToRight;
        if ((FTextFlags & 0x80) != 0)
        {
            TPoint lpPoint = default;
            // Goes through the Handle property, not FHandle, so OnChanging fires and handle, font,
            // pen and brush are all made valid first.
            Elrevia.Vcl.Units.Windows.GetWindowOrgEx(Handle, out lpPoint);
            if (lpPoint.X != 0)
            {
                result = TCanvasOrientation.coRightToLeft;
            }
        }
        return result;
    }

    internal TRect GetClipRect()
    {
        RequiredState(TCanvasState.csHandleValid);
        TRect lpRect = default;
        Elrevia.Vcl.Units.Windows.GetClipBox(FHandle, out lpRect);
        return lpRect;
    }

    [return: THandle]
    internal IntPtr GetHandle()
    {
        // Reading Handle counts as about to change the canvas: OnChanging fires and all four state
        // bits are made valid, so a caller can draw on the returned handle directly with the
        // canvas's font, pen and brush.
        Changing();
        RequiredState(TCanvasState.csHandleValid | TCanvasState.csFontValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
        IntPtr fHandle = FHandle;
        return fHandle;
    }

    internal TPoint GetPenPos()
    {
        // The position comes from the device context, not from FPenPos.
        RequiredState(TCanvasState.csHandleValid);
        TPoint lpPoint = default;
        Elrevia.Vcl.Units.Windows.GetCurrentPositionEx(FHandle, out lpPoint);
        return lpPoint;
    }

    internal TColor GetPixel(int X, int Y)
    {
        RequiredState(TCanvasState.csHandleValid);
        // The GDI value is converted through int to TColor with no colour mapping.
        return (TColor)(int)Elrevia.Vcl.Units.Windows.GetPixel(FHandle, X, Y);
    }

    /// <summary>
    /// Takes Value as the device context. The old one first gets the stock objects back and
    /// hands its pen position on to the new one.
    /// </summary>
    internal void SetHandle([THandle] IntPtr Value)
    {
        // The same handle again, including Zero to Zero, changes nothing.
        if (FHandle == Value)
        {
            return;
        }
        if (FHandle != IntPtr.Zero)
        {
            // Deselecting and reading the pen position have to happen while csHandleValid is still
            // set; clearing it first would send GetPenPos's RequiredState into CreateHandle.
            DeselectHandles();
            FPenPos = GetPenPos();
            FHandle = IntPtr.Zero;
            State &= ~TCanvasState.csHandleValid;
        }
        if (Value != IntPtr.Zero)
        {
            // csHandleValid is set before SetPenPos, so MoveTo's RequiredState finds the handle
            // and does not call CreateHandle.
            FHandle = Value;
            State |= TCanvasState.csHandleValid;
            SetPenPos(FPenPos);
        }
    }

    /// <summary>
    /// A changed font, pen or brush is selected again before the next drawing call; until then
    /// the device context holds the stock object.
    /// </summary>
    internal void FontChanged(object AFont)
    {
        // While the bit is already clear nothing happens, so a run of changes costs a single
        // SelectObject.
        if ((State & TCanvasState.csFontValid) != 0)
        {
            State &= ~TCanvasState.csFontValid;
            Elrevia.Vcl.Units.Windows.SelectObject(FHandle, Elrevia.Vcl.Units.Graphics.StockFont);
        }
    }

    internal void PenChanged(object APen)
    {
        if ((State & TCanvasState.csPenValid) != 0)
        {
            State &= ~TCanvasState.csPenValid;
            Elrevia.Vcl.Units.Windows.SelectObject(FHandle, Elrevia.Vcl.Units.Graphics.StockPen);
        }
    }

    internal void BrushChanged(object ABrush)
    {
        if ((State & TCanvasState.csBrushValid) != 0)
        {
            State &= ~TCanvasState.csBrushValid;
            Elrevia.Vcl.Units.Windows.SelectObject(FHandle, Elrevia.Vcl.Units.Graphics.StockBrush);
        }
    }

    internal void SetBrush(TBrush Value)
    {
        // Copies Value's settings into the owned brush rather than replacing the object, so the
        // OnChange wiring and OwnerLock set in the constructor stay in place; SetFont and SetPen
        // work the same way.
        FBrush.Assign(Value);
    }

    internal void SetFont(TFont Value)
    {
        FFont.Assign(Value);
    }

    internal void SetPen(TPen Value)
    {
        FPen.Assign(Value);
    }

    internal void SetPenPos(TPoint Value)
    {
        // Goes through MoveTo, so the handle is obtained if missing and no change events fire.
        MoveTo(Value.X, Value.Y);
    }

    internal void SetPixel(int X, int Y, TColor Value)
    {
        Changing();
        RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid);
        Elrevia.Vcl.Units.Windows.SetPixel(FHandle, X, Y, (uint)Elrevia.Vcl.Units.Graphics.ColorToRGB(Value));
        Changed();
    }

    protected internal virtual void Changed()
    {
        // Only one handler is held, because the OnChange event accessors replace it rather than
        // combine it.
        if (FOnChange != null)
        {
            FOnChange(this);
        }
    }

    protected internal virtual void Changing()
    {
        if (FOnChanging != null)
        {
            FOnChanging(this);
        }
    }

    /// <summary>
    /// Does nothing here, so a plain canvas gets a handle only through SetHandle; RequiredState
    /// throws if the handle is still zero after this call.
    /// </summary>
    protected internal virtual void CreateHandle()
    {
    }

    protected internal void RequiredState(TCanvasState ReqState)
    {
        // Only the missing bits are handled, e.g. State = handle|font and ReqState =
        // handle|pen|brush gives NeededState = pen|brush, so only CreatePen and CreateBrush run.
        TCanvasState NeededState = (TCanvasState)((uint)ReqState & ~(uint)State);
        if (NeededState != 0)
        {
            // The handle comes first because CreateFont, CreatePen and CreateBrush all select into
            // FHandle.
            if ((NeededState & TCanvasState.csHandleValid) != 0)
            {
                CreateHandle();
                if (FHandle == IntPtr.Zero)
                {
                    throw EInvalidOperation.CreateRes(EInvalidOperation.OperationErrorKind.Instance, Elrevia.Delphi.Units.System.LoadResourceString(typeof(Elrevia.Vcl.Units.Consts), "Elrevia.Vcl.Consts:SNoCanvasHandle"));
                }
            }
            if ((NeededState & TCanvasState.csFontValid) != 0)
            {
                CreateFont();
            }
            if ((NeededState & TCanvasState.csPenValid) != 0)
            {
                CreatePen();
            }
            if ((NeededState & TCanvasState.csBrushValid) != 0)
            {
                CreateBrush();
            }
            // The bits are added only after every step has succeeded; if the handle check throws,
            // State is unchanged.
            State |= NeededState;
        }
    }

    public TCanvas()
    {
        // Each of font, pen and brush gets its change handler, which invalidates its State bit,
        // and this canvas as OwnerLock.
        TPersistentHelper.Create(this);
        FFont = new TFont();
        FFont.set_OnChange(FontChanged);
        FFont.OwnerLock = this;
        FPen = new TPen();
        FPen.set_OnChange(PenChanged);
        FPen.OwnerLock = this;
        FBrush = new TBrush();
        FBrush.set_OnChange(BrushChanged);
        FBrush.OwnerLock = this;
        FCopyMode = 13369376;
        State = (TCanvasState)0;
        // Registers the canvas in the shared Graphics.CanvasList; Dispose removes it.
        Elrevia.Vcl.Units.Graphics.CanvasList.Add(this);
    }

    public virtual void Dispose()
    {
        // Disposed_ makes a second call do nothing.
        if (!Disposed_)
        {
            Elrevia.Vcl.Units.Graphics.CanvasList.Remove(this);
            // SetHandle(Zero) puts the stock objects back and saves the pen position; the device
            // context itself is not deleted here.
            SetHandle(IntPtr.Zero);
            Disposed_ = true;
        }
    }

    public void Arc(int X1, int Y1, int X2, int Y2, int X3, int Y3, int X4, int Y4)
    {
        Changing();
        RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
        Elrevia.Vcl.Units.Windows.Arc(FHandle, X1, Y1, X2, Y2, X3, Y3, X4, Y4);
        Changed();
    }

    /// <summary>
    /// Copies Source of Bitmap to Dest, using a mask in which Color marks the pixels to drop. A
    /// null Bitmap returns early without events or locking.
    /// </summary>
    public void BrushCopy([In] TRect Dest, TBitmap Bitmap, [In] TRect Source, TColor Color)
    {
        if (Bitmap == null)
        {
            return;
        }
        // Locks this canvas, then the bitmap's canvas, and releases them in reverse order through
        // the nested finally blocks.
        Lock();
        try
        {
            Changing();
            RequiredState(TCanvasState.csHandleValid | TCanvasState.csBrushValid);
            Bitmap.Canvas.Lock();
            try
            {
                int DstW = Dest.Right - Dest.Left;
                int DstH = Dest.Bottom - Dest.Top;
                int SrcW = Source.Right - Source.Left;
                int SrcH = Source.Bottom - Source.Top;
                TBitmap MaskBitmap;
                IntPtr MaskDC;
                IntPtr hBitmap;
                // If Color is already the bitmap's transparent colour, its existing mask handle is
                // selected into a new memory DC; otherwise a copy of the bitmap is masked on Color
                // and its canvas DC is used.
                if (Bitmap.TransparentColor == Color)
                {
                    MaskBitmap = null;
                    hBitmap = Bitmap.MaskHandle;
                    MaskDC = Elrevia.Vcl.Units.Windows.CreateCompatibleDC(IntPtr.Zero);
                    // SelectObject returns the object previously in MaskDC; it is kept in hBitmap
                    // so the finally block can put it back before DeleteDC.
                    hBitmap = Elrevia.Vcl.Units.Windows.SelectObject(MaskDC, hBitmap);
                }
                else
                {
                    MaskBitmap = new TBitmap();
                    MaskBitmap.Assign(Bitmap);
                    MaskBitmap.Mask(Color);
                    MaskBitmap.Canvas.RequiredState(TCanvasState.csHandleValid);
                    MaskDC = MaskBitmap.Canvas.FHandle;
                    // hBitmap is zero on this branch, so the finally block only frees MaskBitmap,
                    // which owns MaskDC.
                    hBitmap = IntPtr.Zero;
                }
                try
                {
                    Bitmap.Canvas.RequiredState(TCanvasState.csHandleValid);
                    // A clear brush uses TransparentStretchBlt with the mask DC; any other brush
                    // uses two StretchBlt passes.
                    if (Brush.Style == TBrushStyle.bsClear)
                    {
                        Elrevia.Vcl.Units.Graphics.TransparentStretchBlt(FHandle, Dest.Left, Dest.Top, DstW, DstH, Bitmap.Canvas.FHandle, Source.Left, Source.Top, SrcW, SrcH, MaskDC, Source.Left, Source.Top);
                    }
                    else
                    {
                        Elrevia.Vcl.Units.Windows.StretchBlt(FHandle, Dest.Left, Dest.Top, DstW, DstH, Bitmap.Canvas.FHandle, Source.Left, Source.Top, SrcW, SrcH, 13369376u);
                        // The mask pass needs text colour 0 and background 16777215; the previous
                        // values are saved and restored right after it.
                        uint OldTextColor = Elrevia.Vcl.Units.Windows.SetTextColor(FHandle, 0u);
                        uint OldBkColor = Elrevia.Vcl.Units.Windows.SetBkColor(FHandle, 16777215u);
                        Elrevia.Vcl.Units.Windows.StretchBlt(FHandle, Dest.Left, Dest.Top, DstW, DstH, MaskDC, Source.Left, Source.Top, SrcW, SrcH, 14812998u);
                        Elrevia.Vcl.Units.Windows.SetTextColor(FHandle, OldTextColor);
                        Elrevia.Vcl.Units.Windows.SetBkColor(FHandle, OldBkColor);
                    }
                }
                finally
                {
                    if (MaskBitmap != null)
                    {
                        MaskBitmap.Free();
                    }
                    else
                    {
                        if (hBitmap != IntPtr.Zero)
                        {
                            Elrevia.Vcl.Units.Windows.SelectObject(MaskDC, hBitmap);
                        }
                        Elrevia.Vcl.Units.Windows.DeleteDC(MaskDC);
                    }
                }
            }
            finally
            {
                Bitmap.Canvas.Unlock();
            }
            Changed();
        }
        finally
        {
            Unlock();
        }
    }

    public void Chord(int X1, int Y1, int X2, int Y2, int X3, int Y3, int X4, int Y4)
    {
        Changing();
        RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
        Elrevia.Vcl.Units.Windows.Chord(FHandle, X1, Y1, X2, Y2, X3, Y3, X4, Y4);
        Changed();
    }

    public void CopyRect([In] TRect Dest, TCanvas Canvas, [In] TRect Source)
    {
        Changing();
        RequiredState(TCanvasState.csHandleValid | TCanvasState.csFontValid | TCanvasState.csBrushValid);
        // The source canvas only needs a handle and a brush; both sizes are right minus left and
        // bottom minus top, so Dest and Source may differ and the copy is stretched.
        Canvas.RequiredState(TCanvasState.csHandleValid | TCanvasState.csBrushValid);
        Elrevia.Vcl.Units.Windows.StretchBlt(FHandle, Dest.Left, Dest.Top, Dest.Right - Dest.Left, Dest.Bottom - Dest.Top, Canvas.FHandle, Source.Left, Source.Top, Source.Right - Source.Left, Source.Bottom - Source.Top, (uint)CopyMode);
        Changed();
    }

    public void Draw(int X, int Y, TGraphic Graphic)
    {
        // A null or empty graphic draws nothing and fires no events.
        if (Graphic != null && !Graphic.Empty)
        {
            Changing();
            RequiredState(TCanvasState.csHandleValid);
            Elrevia.Vcl.Units.Windows.SetBkColor(FHandle, (uint)Elrevia.Vcl.Units.Graphics.ColorToRGB(FBrush.Color));
            Elrevia.Vcl.Units.Windows.SetTextColor(FHandle, (uint)Elrevia.Vcl.Units.Graphics.ColorToRGB(FFont.Color));
            // The target rectangle is the graphic's own size at X, Y, e.g. X=5, Y=8 and a 20×10
            // graphic give (5, 8, 25, 18).
            Graphic.Draw(this, Elrevia.Vcl.Units.Types.Rect(X, Y, X + Graphic.Width, Y + Graphic.Height));
            Changed();
        }
    }

    public void Draw(int X, int Y, TGraphic Graphic, byte Opacity)
    {
        if (Graphic != null && !Graphic.Empty)
        {
            Changing();
            RequiredState(TCanvasState.csHandleValid);
            Elrevia.Vcl.Units.Windows.SetBkColor(FHandle, (uint)Elrevia.Vcl.Units.Graphics.ColorToRGB(FBrush.Color));
            Elrevia.Vcl.Units.Windows.SetTextColor(FHandle, (uint)Elrevia.Vcl.Units.Graphics.ColorToRGB(FFont.Color));
            // Same as Draw above, but hands Opacity to DrawTransparent.
            Graphic.DrawTransparent(this, Elrevia.Vcl.Units.Types.Rect(X, Y, X + Graphic.Width, Y + Graphic.Height), Opacity);
            Changed();
        }
    }

    public void DrawFocusRect([In] TRect Rect)
    {
        Changing();
        RequiredState(TCanvasState.csHandleValid | TCanvasState.csBrushValid);
        // Rect is passed by reference to the GDI call, which operates on this method's copy.
        Elrevia.Vcl.Units.Windows.DrawFocusRect(FHandle, ref Rect);
        Changed();
    }

    public void Ellipse(int X1, int Y1, int X2, int Y2)
    {
        Changing();
        RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
        Elrevia.Vcl.Units.Windows.Ellipse(FHandle, X1, Y1, X2, Y2);
        Changed();
    }

    public void Ellipse([In] TRect Rect)
    {
        // Forwards the rectangle's edges to the four-coordinate overload.
        Ellipse(Rect.Left, Rect.Top, Rect.Right, Rect.Bottom);
    }

    public void FillRect([In] TRect Rect)
    {
        Changing();
        RequiredState(TCanvasState.csHandleValid | TCanvasState.csBrushValid);
        // The brush handle is passed explicitly, and the brush is also made valid for the device
        // context.
        Elrevia.Vcl.Units.Windows.FillRect(FHandle, ref Rect, Brush.GetHandle());
        Changed();
    }

    /// <summary>
    /// The Color value goes to GDI without ColorToRGB. FillStyle indexes FillStyleMap.FillStyles.
    /// </summary>
    public void FloodFill(int X, int Y, TColor Color, TFillStyle FillStyle)
    {
        Changing();
        RequiredState(TCanvasState.csHandleValid | TCanvasState.csBrushValid);
        Elrevia.Vcl.Units.Windows.ExtFloodFill(FHandle, X, Y, (uint)Color, FillStyleMap.FillStyles[(int)FillStyle]);
        Changed();
    }

    public void FrameRect([In] TRect Rect)
    {
        Changing();
        RequiredState(TCanvasState.csHandleValid | TCanvasState.csBrushValid);
        Elrevia.Vcl.Units.Windows.FrameRect(FHandle, ref Rect, Brush.GetHandle());
        Changed();
    }

    public bool HandleAllocated()
    {
        // Checks only whether a handle is attached; unlike Handle, it never creates one.
        return FHandle != IntPtr.Zero;
    }

    public void LineTo(int X, int Y)
    {
        Changing();
        RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
        Elrevia.Vcl.Units.Windows.LineTo(FHandle, X, Y);
        Changed();
    }

    public void Lock()
    {
        // Uses the object's own monitor, which the MethodImplOptions.Synchronized accessors below
        // also take, so they wait while another thread holds Lock.
        Monitor.Enter(this);
    }

    public void MoveTo(int X, int Y)
    {
        // Needs only the handle and fires no change events.
        RequiredState(TCanvasState.csHandleValid);
        Elrevia.Vcl.Units.Windows.MoveToEx(FHandle, X, Y, IntPtr.Zero);
    }

    public void Pie(int X1, int Y1, int X2, int Y2, int X3, int Y3, int X4, int Y4)
    {
        Changing();
        RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
        Elrevia.Vcl.Units.Windows.Pie(FHandle, X1, Y1, X2, Y2, X3, Y3, X4, Y4);
        Changed();
    }

    public void Polygon([In] params TPoint[] Points)
    {
        Changing();
        RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
        // The point count is the array length, or 0 for a null array; Polyline, PolyBezier and
        // PolyBezierTo compute it the same way.
        Elrevia.Vcl.Units.Windows.Polygon(FHandle, Points, ((Points != null) ? Points.Length : 0) - 1 + 1);
        Changed();
    }

    public void Polyline([In] params TPoint[] Points)
    {
        Changing();
        RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
        Elrevia.Vcl.Units.Windows.Polyline(FHandle, Points, ((Points != null) ? Points.Length : 0) - 1 + 1);
        Changed();
    }

    public void PolyBezier([In] params TPoint[] Points)
    {
        Changing();
        RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
        Elrevia.Vcl.Units.Windows.PolyBezier(FHandle, Points, (uint)(((Points != null) ? Points.Length : 0) - 1 + 1));
        Changed();
    }

    public void PolyBezierTo([In] params TPoint[] Points)
    {
        Changing();
        RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
        Elrevia.Vcl.Units.Windows.PolyBezierTo(FHandle, Points, (uint)(((Points != null) ? Points.Length : 0) - 1 + 1));
        Changed();
    }

    public void Rectangle(int X1, int Y1, int X2, int Y2)
    {
        Changing();
        RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
        Elrevia.Vcl.Units.Windows.Rectangle(FHandle, X1, Y1, X2, Y2);
        Changed();
    }

    public void Rectangle([In] TRect Rect)
    {
        // Forwards the edges; RoundRect and Ellipse have TRect overloads of the same kind.
        Rectangle(Rect.Left, Rect.Top, Rect.Right, Rect.Bottom);
    }

    public void Refresh()
    {
        // Only deselects the stock-replaced objects; the next drawing call selects font, pen and
        // brush again.
        DeselectHandles();
    }

    public void RoundRect(int X1, int Y1, int X2, int Y2, int X3, int Y3)
    {
        Changing();
        RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
        Elrevia.Vcl.Units.Windows.RoundRect(FHandle, X1, Y1, X2, Y2, X3, Y3);
        Changed();
    }

    public void RoundRect([In] TRect Rect, int CX, int CY)
    {
        RoundRect(Rect.Left, Rect.Top, Rect.Right, Rect.Bottom, CX, CY);
    }

    public void StretchDraw([In] TRect Rect, TGraphic Graphic)
    {
        // Only null is checked here, not Graphic.Empty, and the graphic is scaled into Rect.
        if (Graphic != null)
        {
            Changing();
            RequiredState(TCanvasState.csHandleValid | TCanvasState.csFontValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
            Graphic.Draw(this, Rect);
            Changed();
        }
    }

    public TSize TextExtent([In] string Text)
    {
        // Needs the font valid so the measurement uses the canvas font; null text is measured with
        // length 0.
        RequiredState(TCanvasState.csHandleValid | TCanvasState.csFontValid);
        TSize lpSize = default;
        lpSize.cx = 0;
        lpSize.cy = 0;
        Elrevia.Vcl.Units.Windows.GetTextExtentPoint32(FHandle, Text, (Text != null) ? Text.Length : 0, out lpSize);
        return lpSize;
    }

    public int TextHeight([In] string Text)
    {
        int cy = TextExtent(Text).cy;
        return cy;
    }

    public void TextOut(int X, int Y, [In] string Text)
    {
        Changing();
        RequiredState(TCanvasState.csHandleValid | TCanvasState.csFontValid | TCanvasState.csBrushValid);
        // In right-to-left orientation X is shifted by the text width plus one, e.g. X=10 and
        // width 40 give 51.
        if (CanvasOrientation == TCanvasOrientation.coRightToLeft)
        {
            X += TextWidth(Text) + 1;
        }
        Elrevia.Vcl.Units.Windows.ExtTextOut(FHandle, X, Y, FTextFlags, IntPtr.Zero, Text, (Text != null) ? Text.Length : 0, null);
        // Leaves the pen position at the end of the text, e.g. 51 + 40 = 91 in the case above.
        MoveTo(X + TextWidth(Text), Y);
        Changed();
    }

    /// <summary>
    /// Text sent to DrawTextEx. Each bit set in TextFormat, from tfBottom up to the one before 18,
    /// is mapped through TextFormatMap.cTextFormats and the results are combined. Unlike the other drawing
    /// calls, this one raises no change events.
    /// </summary>
    public void TextRect(ref TRect Rect, ref string Text, [DefaultParameterValue((TTextFormat)0)] TTextFormat TextFormat)
    {
        TTextFormats Format = TTextFormats.tfBottom;
        int Flags = 0;
        do
        {
            // The check that Format is below 32 keeps the shift inside the 32 bits of the mask.
            if ((uint)Format < 32u && ((uint)TextFormat & (1u << (int)Format)) != 0)
            {
                Flags |= TextFormatMap.cTextFormats[(int)Format];
            }
        }
        while (++Format != (TTextFormats)18);
        if ((TextFormat & TTextFormat.tfModifyString) != 0)
        {
            string value = Text;
            // The buffer gets four spare characters beyond the text so DrawTextEx can write the
            // changed string back; Text is then replaced with what the buffer holds.
            StringBuilder buffer = new StringBuilder(value, ((Text != null) ? Text.Length : 0) + 4);
            Elrevia.Vcl.Units.Windows.DrawTextEx(Handle, buffer, (Text != null) ? Text.Length : 0, ref Rect, (uint)Flags, IntPtr.Zero);
            Text = buffer.ToString();
        }
        else
        {
            // Both branches draw through the Handle property, so font, pen and brush are all
            // selected first.
            Elrevia.Vcl.Units.Windows.DrawTextEx(Handle, Text, (Text != null) ? Text.Length : 0, ref Rect, (uint)Flags, IntPtr.Zero);
        }
    }

    public void TextRect(TRect Rect, int X, int Y, [In] string Text)
    {
        Changing();
        RequiredState(TCanvasState.csHandleValid | TCanvasState.csFontValid | TCanvasState.csBrushValid);
        // Options always includes bit 4 and the canvas's FTextFlags; bit 2 is added unless the
        // brush is clear.
        int Options = 4 | FTextFlags;
        if (Brush.Style != TBrushStyle.bsClear)
        {
            Options |= 2;
        }
        // The right-to-left shift matches TextOut, but unlike TextOut the pen position is not
        // moved afterwards.
        if ((FTextFlags & 0x80) != 0 && CanvasOrientation == TCanvasOrientation.coRightToLeft)
        {
            X += TextWidth(Text) + 1;
        }
        Elrevia.Vcl.Units.Windows.ExtTextOut(FHandle, X, Y, Options, ref Rect, Text, (Text != null) ? Text.Length : 0, null);
        Changed();
    }

    public int TextWidth([In] string Text)
    {
        int cx = TextExtent(Text).cx;
        return cx;
    }

    public bool TryLock()
    {
        // Returns false at once instead of waiting when another thread holds the monitor; a true
        // result must be matched by Unlock.
        bool result = Monitor.TryEnter(this);
        return result;
    }

    public void Unlock()
    {
        // Must be called by the thread that called Lock or got true from TryLock, once for each of
        // those calls.
        Monitor.Exit(this);
    }

    [Browsable(false)]
    public TRect ClipRect => GetClipRect();

    [THandle]
    [Browsable(false)]
    public IntPtr Handle
    {
        [return: THandle]
        get
        {
            // Fires OnChanging and validates all four state bits each time it is read.
            IntPtr handle = GetHandle();
            return handle;
        }
        [param: THandle]
        set => SetHandle(value);
    }

    [Browsable(false)]
    public TCanvasOrientation CanvasOrientation => GetCanvasOrientation();

    [Browsable(false)]
    public TPoint PenPos
    {
        get
        {
            // Reads the position from the device context, creating the handle if needed.
            TPoint penPos = GetPenPos();
            return penPos;
        }
        set => SetPenPos(value);
    }

    [Browsable(false)]
    [IndexerName("Pixels")]
    public TColor this[int X, int Y]
    {
        get
        {
            // Backs the Pixels indexer; writes go through SetPixel and fire both change events.
            TColor pixel = GetPixel(X, Y);
            return pixel;
        }
        set => SetPixel(X, Y, value);
    }

    [Browsable(false)]
    public int TextFlags
    {
        get
        {
            int fTextFlags = FTextFlags;
            return fTextFlags;
        }
        set
        {
            // Stored as given; it takes effect on the next TextOut or TextRect call.
            FTextFlags = value;
        }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnChange()
    {
        TNotifyEvent fOnChange = FOnChange;
        return fOnChange;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnChange(TNotifyEvent Value)
    {
        FOnChange = Value;
    }

    [Browsable(false)]
    public event TNotifyEvent OnChange
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            // Adding a handler replaces any earlier one instead of combining with it.
            set_OnChange(value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            // Removing clears the handler whatever value is passed.
            set_OnChange(null);
        }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnChanging()
    {
        TNotifyEvent fOnChanging = FOnChanging;
        return fOnChanging;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnChanging(TNotifyEvent Value)
    {
        FOnChanging = Value;
    }

    [Browsable(false)]
    public event TNotifyEvent OnChanging
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            // OnChanging follows the same rules: adding replaces the handler and removing clears
            // it.
            set_OnChanging(value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            set_OnChanging(null);
        }
    }

    [Browsable(true)]
    public TBrush Brush
    {
        get
        {
            TBrush fBrush = FBrush;
            return fBrush;
        }
        // Assigning copies settings into the existing brush; the getter always returns the object
        // made in the constructor.
        set => SetBrush(value);
    }

    [Browsable(true)]
    [DefaultValue(13369376)]
    public int CopyMode
    {
        get
        {
            int fCopyMode = FCopyMode;
            return fCopyMode;
        }
        set
        {
            FCopyMode = value;
        }
    }

    [Browsable(true)]
    public TFont Font
    {
        get
        {
            TFont fFont = FFont;
            return fFont;
        }
        set => SetFont(value);
    }

    [Browsable(true)]
    public TPen Pen
    {
        get
        {
            TPen fPen = FPen;
            return fPen;
        }
        set => SetPen(value);
    }

    protected internal virtual void AssignTo(MarshalByRefObject Dest)
    {
        // The persistence members delegate to TPersistentHelper; each explicit interface method
        // forwards to the virtual one so subclass overrides apply.
        TPersistentHelper.AssignTo(this, Dest);
    }

    void IPersistentObject.AssignTo(MarshalByRefObject Dest)
    {
        AssignTo(Dest);
    }

    protected internal virtual void DefineProperties(TFiler Filer)
    {
        TPersistentHelper.DefineProperties(this, Filer);
    }

    void IPersistentObject.DefineProperties(TFiler Filer)
    {
        DefineProperties(Filer);
    }

    protected internal virtual MarshalByRefObject GetOwner()
    {
        return TPersistentHelper.GetOwner(this);
    }

    MarshalByRefObject IPersistentObject.GetOwner()
    {
        MarshalByRefObject owner = GetOwner();
        return owner;
    }

    public virtual void Assign(MarshalByRefObject Source)
    {
        TPersistentHelper.Assign(this, Source);
    }

    public virtual string GetNamePath()
    {
        return TPersistentHelper.GetNamePath(this);
    }

    public virtual IDesignerNotify GetRootDesigner()
    {
        return TPersistentHelper.GetRootDesigner(this);
    }

    public void Free()
    {
        // Delegates to TObjectHelper.Free.
        TObjectHelper.Free(this);
    }

    [return: TAliasType(typeof(TClass))]
    public TClass ClassType()
    {
        TClass result = TObjectHelper.ClassType(this);
        return result;
    }

    [TMethod(4u)]
    public static string ClassName(CanvasClass Self)
    {
        // These static members take the class reference as Self and delegate to TObjectHelper.
        string result = TObjectHelper.ClassName(Self);
        return result;
    }

    [TMethod(4u)]
    public static bool ClassNameIs(CanvasClass Self, [In] string Name)
    {
        bool result = TObjectHelper.ClassNameIs(Self, Name);
        return result;
    }

    [return: TAliasType(typeof(TClass))]
    [TMethod(4u)]
    public static TClass ClassParent(CanvasClass Self)
    {
        TClass result = TObjectHelper.ClassParent(Self);
        return result;
    }

    [TMethod(4u)]
    public static Type ClassInfo(CanvasClass Self)
    {
        Type result = TObjectHelper.ClassInfo(Self);
        return result;
    }

    [TMethod(4u)]
    public static bool InheritsFrom(CanvasClass Self, TClass AClass)
    {
        bool result = TObjectHelper.InheritsFrom(Self, AClass);
        return result;
    }

    [TMethod(4u)]
    public static MemberInfo MethodAddress(CanvasClass Self, [In] string AName)
    {
        MemberInfo result = TObjectHelper.MethodAddress(Self, AName);
        return result;
    }

    [TMethod(4u)]
    public static string MethodName(CanvasClass Self, MemberInfo ACode)
    {
        string result = TObjectHelper.MethodName(Self, ACode);
        return result;
    }

    public object FieldAddress([In] string AName)
    {
        object result = TObjectHelper.FieldAddress(this, AName);
        return result;
    }

    public void Dispatch(ref object Message)
    {
        TObjectHelper.Dispatch(this, ref Message);
    }

    static TCanvas()
    {
        // Makes sure Graphics' static members, such as CanvasList and the stock objects used here,
        // are initialised before any canvas is built.
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Graphics).TypeHandle);
    }
}
