/*
 * Keeps icons in two interchangeable forms inside a reference-counted TIconImage: a decoded
 * System.Drawing.Icon and the raw bytes in a memory stream. HandleNeeded decodes the bytes into an
 * icon and ImageNeeded encodes the icon into bytes, each only when its form is missing. NewImage
 * and Assign swap or share whole images, so several TIcon objects can point at one image.
 * PatternList caches 8x8 two-colour bitmaps, keyed by colour pair, under a monitor lock. TBrush
 * keeps its settings in a TBrushData record shared through Graphics.BrushManager: each setter
 * edits a copy and passes it to ChangeResource, and the GDI brush is created on first use of
 * Handle.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.Units;
using Elrevia.Vcl.Units;
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;

namespace Elrevia.Vcl
{
	/// <summary>
	/// An icon graphic whose content lives in FImage; a width or height can be requested only until
	/// that content is decoded.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Graphics")]
	public class TIcon : TGraphic, IDisposable
	{
		/// <summary>
		/// May be the same object as another TIcon's FImage after Assign, so it is replaced through
		/// NewImage and never edited for one icon alone.
		/// </summary>
		internal TIconImage FImage;

		/// <summary>
		/// Size to decode at; (0,0) means the stream's default image.
		/// </summary>
		internal TPoint FRequestedSize;

		/// <summary>
		/// Makes Dispose release FImage only once.
		/// </summary>
		protected internal bool Disposed_;

		/// <summary>
		/// Decodes first, so a stream-only icon gains a handle here; an icon with neither form
		/// returns IntPtr.Zero.
		/// </summary>
		[return: THandle]
		internal IntPtr GetHandle()
		{
			HandleNeeded();
			return ((FImage.FIcon == null) ? IntPtr.Zero : FImage.FIcon.Handle);
		}

		/// <summary>
		/// Stream type 0 gives the stock icon, type 1 is decoded, any other value goes to
		/// InvalidIcon.
		/// </summary>
		internal void HandleNeeded()
		{
			TIconImage iconImage = FImage;
			if (iconImage.FIcon == null && iconImage.FMemoryImage != null)
			{
				System.Drawing.Icon icon = null;
				// Decoding must start at the first byte, whatever an earlier read or write left
				// Position at.
				iconImage.FMemoryImage.Position = 0L;
				ushort storedIconType = Graphics.GetStoredIconType(iconImage.FMemoryImage);
				switch (storedIconType)
				{
				case 0:
					icon = System.Drawing.Icon.FromHandle(Graphics.StockIcon);
					break;
				case 1:
					// A size asked for before decoding picks that image of the icon.
					icon = (FRequestedSize.X == 0 && FRequestedSize.Y == 0) ? new System.Drawing.Icon(iconImage.FMemoryImage) : new System.Drawing.Icon(iconImage.FMemoryImage, FRequestedSize.X, FRequestedSize.Y);
					break;
				default:
					Graphics.InvalidIcon();
					break;
				}
				// Caching the size here lets GetWidth and GetHeight answer later without decoding
				// again.
				iconImage.FSize.X = icon.Size.Width;
				iconImage.FSize.Y = icon.Size.Height;
				iconImage.FIcon = icon;
			}
		}

		/// <summary>
		/// Builds the byte form from the decoded icon; an image with no icon, or an icon whose
		/// handle is zero, is rejected.
		/// </summary>
		internal void ImageNeeded()
		{
			TIconImage iconImage = FImage;
			if (iconImage.FMemoryImage == null)
			{
				if (iconImage.FIcon == null || (iconImage.FIcon != null && iconImage.FIcon.Handle == IntPtr.Zero))
				{
					Graphics.InvalidIcon();
				}
				TMemoryStream tMemoryStream = new TMemoryStream();
				try
				{
					// The stock icon is stored as three two-byte zero writes, which HandleNeeded
					// reads back as type 0.
					if (GetHandle() == Graphics.StockIcon)
					{
						tMemoryStream.WriteBuffer((sbyte)0, 2);
						tMemoryStream.WriteBuffer((sbyte)0, 2);
						tMemoryStream.WriteBuffer((sbyte)0, 2);
					}
					else
					{
						iconImage.FIcon.Save(tMemoryStream);
					}
				}
				catch (Exception ex)
				{
					// Records the exception object, frees the half-written stream and rethrows, so
					// FMemoryImage stays null.
					object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
					Elrevia.Delphi.Units.System.ExceptObject = obj;
					tMemoryStream.Free();
					throw;
				}
				iconImage.FMemoryImage = tMemoryStream;
			}
		}

		/// <summary>
		/// A zero handle empties the icon; any other handle is wrapped in a new image, and
		/// listeners are told either way.
		/// </summary>
		internal void SetHandle([THandle] IntPtr Value)
		{
			if (Value == IntPtr.Zero)
			{
				NewImage(null, null);
			}
			else
			{
				NewImage(System.Drawing.Icon.FromHandle(Value), null);
			}
			Changed(this);
		}

		/// <summary>
		/// The new image takes one reference before the old one is released; other icons sharing
		/// the old image keep their own references to it.
		/// </summary>
		internal void NewImage(System.Drawing.Icon NewIcon, TMemoryStream NewImage)
		{
			TIconImage tIconImage = new TIconImage();
			try
			{
				tIconImage.FIcon = NewIcon;
				tIconImage.FMemoryImage = NewImage;
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.Units.System.ExceptObject = obj;
				tIconImage.Free();
				throw;
			}
			tIconImage.Reference();
			FImage.Release();
			FImage = tIconImage;
		}

		/// <summary>
		/// Only Left and Top are passed, with zero width and height and flags 3, so the icon is
		/// drawn at its own size whatever the rectangle's extent.
		/// </summary>
		protected internal override void Draw(TCanvas ACanvas, [In] TRect Rect)
		{
			ACanvas.RequiredState(TCanvasState.csHandleValid);
			Windows.DrawIconEx(ACanvas.FHandle, Rect.Left, Rect.Top, Handle, 0, 0, 0u, IntPtr.Zero, 3u);
		}

		/// <summary>
		/// Empty only when both the decoded icon and the stream are missing.
		/// </summary>
		protected internal override bool GetEmpty()
		{
			TIconImage iconImage = FImage;
			bool result = iconImage.FIcon == null && iconImage.FMemoryImage == null;
			return result;
		}

		/// <summary>
		/// A cached height of 0 means not yet known: a stored stream is decoded to learn it,
		/// otherwise the system's default icon height is returned, as for a new, empty TIcon.
		/// </summary>
		protected internal override int GetHeight()
		{
			int num = FImage.FSize.Y;
			if (num == 0)
			{
				if (FImage.FMemoryImage != null)
				{
					HandleNeeded();
					num = FImage.FSize.Y;
				}
				else
				{
					num = Windows.GetSystemMetrics((short)Windows.SM_CYICON);
				}
			}
			return num;
		}

		/// <summary>
		/// Same rules as GetHeight, using the system's default icon width.
		/// </summary>
		protected internal override int GetWidth()
		{
			int num = FImage.FSize.X;
			if (num == 0)
			{
				if (FImage.FMemoryImage != null)
				{
					HandleNeeded();
					num = FImage.FSize.X;
				}
				else
				{
					num = Windows.GetSystemMetrics((short)Windows.SM_CXICON);
				}
			}
			return num;
		}

		/// <summary>
		/// Before decoding this only stores the wanted height for HandleNeeded; once an icon is
		/// decoded the size cannot change and InvalidOperation is raised.
		/// </summary>
		protected internal override void SetHeight(int Value)
		{
			if (FImage.FIcon == null)
			{
				FRequestedSize.Y = Value;
			}
			else
			{
				Graphics.InvalidOperation(Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SChangeIconSize"));
			}
		}

		/// <summary>
		/// Ignores the value, so FTransparent stays as the constructor set it.
		/// </summary>
		protected internal override void SetTransparent(bool Value)
		{
		}

		protected internal override void SetWidth(int Value)
		{
			if (FImage.FIcon == null)
			{
				FRequestedSize.X = Value;
			}
			else
			{
				Graphics.InvalidOperation(Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SChangeIconSize"));
			}
		}

		/// <summary>
		/// Starts with an empty image that this icon holds one reference to.
		/// </summary>
		public TIcon()
		{
			FTransparent = true;
			FImage = new TIconImage();
			FImage.Reference();
		}

		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				FImage.Release();
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Referencing the source image before releasing our own matters when both are already the
		/// same image, as after an earlier Assign: its count never drops to zero in between. A null
		/// source empties the icon; other types go to the base class.
		/// </summary>
		public override void Assign(MarshalByRefObject Source)
		{
			if (Source == null || Source is TIcon)
			{
				if (Source != null)
				{
					(Source as TIcon).FImage.Reference();
					FImage.Release();
					FImage = (Source as TIcon).FImage;
				}
				else
				{
					NewImage(null, null);
				}
				Changed(this);
			}
			else
			{
				base.Assign(Source);
			}
		}

		/// <summary>
		/// Unlike GetHandle, this never decodes, so a stream-only icon reports false.
		/// </summary>
		public bool HandleAllocated()
		{
			bool result = FImage != null && FImage.FIcon != null && FImage.FIcon.Handle != IntPtr.Zero;
			return result;
		}

		/// <summary>
		/// Icons cannot be read from the clipboard; this always raises InvalidOperation.
		/// </summary>
		[UIPermission(SecurityAction.LinkDemand, Clipboard = UIPermissionClipboard.AllClipboard)]
		public override void LoadFromClipboardFormat(ushort AFormat, [THandle] IntPtr AData, [THandle] IntPtr APalette)
		{
			Graphics.InvalidOperation(Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SIconToClipboard"));
		}

		/// <summary>
		/// Copies from the source's current position to its end, e.g. 800 bytes from a 1000-byte
		/// stream at position 200. Types 0 and 1 are accepted and kept undecoded until a handle or
		/// size is needed. On failure the copy is freed and the old image kept.
		/// </summary>
		public override void LoadFromStream(TStream Stream)
		{
			TMemoryStream tMemoryStream = new TMemoryStream();
			try
			{
				tMemoryStream.SetSize(Stream.Size - Stream.Position);
				Stream.ReadBuffer(tMemoryStream.Memory, (int)tMemoryStream.Size);
				ushort storedIconType = Graphics.GetStoredIconType(tMemoryStream);
				if (storedIconType >= 2)
				{
					Graphics.InvalidIcon();
				}
				NewImage(null, tMemoryStream);
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.Units.System.ExceptObject = obj;
				tMemoryStream.Free();
				throw;
			}
			Changed(this);
		}

		/// <summary>
		/// Returns a CopyIcon duplicate that the caller owns, and frees this icon's decoded form.
		/// </summary>
		[return: THandle]
		public IntPtr ReleaseHandle()
		{
			TIconImage iconImage = FImage;
			// A shared image stays with the other icons; this icon takes a copy and releases that.
			if (iconImage.FRefCount > 1)
			{
				// The private copy carries no stream, so after the release below that image is
				// empty; an unshared image keeps its stream and can be decoded again.
				NewImage(iconImage.FIcon.Clone() as System.Drawing.Icon, null);
				iconImage = FImage;
			}
			IntPtr result = Windows.CopyIcon(iconImage.FIcon.Handle);
			TObjectHelper.Free(iconImage.FIcon);
			iconImage.FIcon = null;
			Changed(this);
			return result;
		}

		public override void SaveToClipboardFormat(ref ushort Format, [THandle] ref IntPtr Data, [THandle] ref IntPtr APalette)
		{
			Graphics.InvalidOperation(Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SIconToClipboard"));
		}

		/// <summary>
		/// ImageNeeded makes sure bytes exist; the whole buffer is written, whatever its Position.
		/// </summary>
		public override void SaveToStream(TStream Stream)
		{
			ImageNeeded();
			TCustomMemoryStream fMemoryImage = FImage.FMemoryImage;
			Stream.WriteBuffer(fMemoryImage.Memory, (int)fMemoryImage.Size);
		}

		/// <summary>
		/// Like SetWidth and SetHeight, this only records a request before decoding.
		/// </summary>
		public override void SetSize(int AWidth, int AHeight)
		{
			if (FImage.FIcon == null)
			{
				FRequestedSize.X = AWidth;
				FRequestedSize.Y = AHeight;
			}
			else
			{
				Graphics.InvalidOperation(Elrevia.Delphi.Units.System.LoadResourceString(typeof(Consts), "Elrevia.Vcl.Consts:SChangeIconSize"));
			}
		}

		/// <summary>
		/// A missing resource, or one that is not an Icon, gives a null icon and so an empty image.
		/// </summary>
		public void LoadFromResourceName([In] string ResName, [In] string BaseName, Assembly ResourceAssembly, [DefaultParameterValue(null)] System.Globalization.CultureInfo Culture)
		{
			System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(BaseName, ResourceAssembly);
			NewImage(resourceManager.GetObject(ResName, Culture) as System.Drawing.Icon, null);
		}

		public void LoadFromResourceName([In] string ResName, [In] string BaseName, Assembly ResourceAssembly, Type ResourceSet, [DefaultParameterValue(null)] System.Globalization.CultureInfo Culture)
		{
			System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(BaseName, ResourceAssembly, ResourceSet);
			NewImage(resourceManager.GetObject(ResName, Culture) as System.Drawing.Icon, null);
		}

		public void LoadFromResourceName([In] string ResName, Type AType, [DefaultParameterValue(null)] System.Globalization.CultureInfo Culture)
		{
			System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(AType);
			NewImage(resourceManager.GetObject(ResName, Culture) as System.Drawing.Icon, null);
		}

		/// <summary>
		/// Goes through SetHandle, so listeners are notified.
		/// </summary>
		public void LoadFromResourceName([THandle] IntPtr Instance, [In] string ResName)
		{
			SetHandle(Windows.LoadIcon(Instance, ResName));
		}

		public void LoadFromResourceID([THandle] IntPtr Instance, int ResID)
		{
			SetHandle(Windows.LoadIcon(Instance, ResID));
		}

		[THandle]
		[Browsable(false)]
		public IntPtr Handle
		{
			[return: THandle]
			get
			{
				IntPtr result = GetHandle();
				return result;
			}
			[param: THandle]
			set
			{
				SetHandle(value);
			}
		}

		/// <summary>
		/// Makes the Graphics unit's static setup run before this class is used.
		/// </summary>
		static TIcon()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
		}

		/// <summary>
		/// Class-reference object for TIcon; NewInstance creates a fresh, empty icon and
		/// FClassParent links it to the TGraphic factory.
		/// </summary>
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class IconFactory : TGraphic.GraphicClass
		{
			public static TIcon.IconFactory Instance2;

			public IconFactory()
			{
				FInstanceTypeHandle = typeof(TIcon).TypeHandle;
				FClassParent = TGraphic.GraphicClass.Instance;
			}

			static IconFactory()
			{
				Instance2 = new TIcon.IconFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TIcon).TypeHandle);
			}

			public override object NewInstance()
			{
				object result = new TIcon();
				return result;
			}
		}
	}
	/// <summary>
	/// The shared payload behind TIcon: decoded icon, raw bytes and the size cached at decode time.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Graphics")]
	public class TIconImage : TSharedImage
	{
		internal TCustomMemoryStream FMemoryImage;

		internal TPoint FSize;

		internal System.Drawing.Icon FIcon;

		/// <summary>
		/// Frees only the decoded icon; the stream stays, so HandleNeeded can rebuild it.
		/// </summary>
		protected internal override void FreeHandle()
		{
			if (FIcon != null)
			{
				object obj = FIcon;
				SysUtils.FreeAndNil(ref obj);
				FIcon = (obj as System.Drawing.Icon);
			}
		}

		/// <summary>
		/// Frees both forms once, then lets the base class finish.
		/// </summary>
		public override void Dispose()
		{
			if (!Disposed_)
			{
				TObjectHelper.Free(FMemoryImage);
				if (FIcon != null)
				{
					TObjectHelper.Free(FIcon);
				}
				base.Dispose();
				Disposed_ = true;
			}
		}

		static TIconImage()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
		}

		[CLSCompliant(false)]
		[ComVisible(false)]
		public class IconImageFactory : TSharedImage.SharedImageFactory
		{
			public static TIconImage.IconImageFactory Instance;

			public IconImageFactory()
			{
				FInstanceTypeHandle = typeof(TIconImage).TypeHandle;
				FClassParent = TSharedImage.SharedImageFactory.Instance;
			}

			static IconImageFactory()
			{
				Instance = new TIconImage.IconImageFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TIconImage).TypeHandle);
			}

			public virtual object CreateInstance()
			{
				object result = new TIconImage();
				return result;
			}
		}
	}
	/// <summary>
	/// Singly linked cache of pattern bitmaps, one per background/foreground colour pair.
	/// </summary>
	internal class PatternList
	{
		internal PatternNode List;

		/// <summary>
		/// Fills an 8x8 bitmap with BkColor, then paints FgColor where column and row parity match,
		/// e.g. (0,0), (1,1) and (2,0) but not (1,0), giving a checkerboard. Dormant is called
		/// before returning; on failure the bitmap is freed and the exception rethrown.
		/// </summary>
		internal TBitmap CreateBitmap(TColor BkColor, TColor FgColor)
		{
			TCanvas tCanvas = null;
			int num2 = 0;
			TBitmap tBitmap = new TBitmap();
			try
			{
				tBitmap.Width = 8;
				tBitmap.Height = 8;
				tCanvas = tBitmap.Canvas;
				tCanvas.Brush.Style = TBrushStyle.bsSolid;
				tCanvas.Brush.Color = BkColor;
				tCanvas.FillRect(Types.Rect(0, 0, tBitmap.Width, tBitmap.Height));
				num2 = 0;
				while (true)
				{
					int num3 = 0;
					while (true)
					{
						if (num2 % 2 == num3 % 2)
						{
							tCanvas[num3, num2] = FgColor;
						}
						if (num3 == 8)
						{
							break;
						}
						num3++;
					}
					if (num2 == 8)
					{
						break;
					}
					num2++;
				}
				tBitmap.Dormant();
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.Units.System.ExceptObject = obj;
				tBitmap.Free();
				throw;
			}
			return tBitmap;
		}

		/// <summary>
		/// Searches the list under the lock; a pair not found gets a new node at the head, and
		/// later calls with that pair return the same node.
		/// </summary>
		public PatternNode AllocPattern(uint BkColor, uint FgColor)
		{
			Lock();
			try
			{
				PatternNode next;
				for (next = List; next != null && (next.BkColorRef != BkColor || next.FgColorRef != FgColor); next = next.Next)
				{
				}
				if (next == null)
				{
					next = new PatternNode();
					next.Next = List;
					next.Bitmap = CreateBitmap((TColor)BkColor, (TColor)FgColor);
					next.BkColorRef = BkColor;
					next.FgColorRef = FgColor;
					List = next;
				}
				return next;
			}
			finally
			{
				Unlock();
			}
		}

		/// <summary>
		/// Locks this list instance; every Lock must be matched by Unlock, as AllocPattern does in
		/// its finally block.
		/// </summary>
		public void Lock()
		{
			Monitor.Enter(this);
		}

		public void Unlock()
		{
			Monitor.Exit(this);
		}

		/// <summary>
		/// These members forward to TObjectHelper with this instance or the given factory.
		/// </summary>
		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(ComponentClassRef))]
		public ComponentClassRef ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		[TMethod(4u)]
		public static string ClassName(PatternList.PatternListFactory Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethod(4u)]
		public static bool ClassNameIs(PatternList.PatternListFactory Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethod(4u)]
		[return: TAliasType(typeof(ComponentClassRef))]
		public static ComponentClassRef ClassParent(PatternList.PatternListFactory Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[TMethod(4u)]
		public static Type ClassInfo(PatternList.PatternListFactory Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethod(4u)]
		public static bool InheritsFrom(PatternList.PatternListFactory Self, ComponentClassRef AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethod(4u)]
		public static MemberInfo MethodAddress(PatternList.PatternListFactory Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethod(4u)]
		public static string MethodName(PatternList.PatternListFactory Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}

		static PatternList()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
		}

		/// <summary>
		/// Class-reference object whose CreateInstance returns an empty list.
		/// </summary>
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class PatternListFactory : ComponentClassRef
		{
			public static PatternList.PatternListFactory Instance;

			public PatternListFactory()
			{
				FInstanceTypeHandle = typeof(PatternList).TypeHandle;
			}

			static PatternListFactory()
			{
				Instance = new PatternList.PatternListFactory();
				RuntimeHelpers.RunClassConstructor(typeof(PatternList).TypeHandle);
			}

			public virtual object CreateInstance()
			{
				object result = new PatternList();
				return result;
			}
		}
	}
	/// <summary>
	/// One cache entry: the two colours it was built for, its bitmap, and the next entry.
	/// </summary>
	internal class PatternNode
	{
		public PatternNode Next;

		public TBitmap Bitmap;

		public uint BkColorRef;

		public uint FgColorRef;

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(ComponentClassRef))]
		public ComponentClassRef ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		[TMethod(4u)]
		public static string ClassName(PatternNode.PatternNodeFactory Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethod(4u)]
		public static bool ClassNameIs(PatternNode.PatternNodeFactory Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethod(4u)]
		[return: TAliasType(typeof(ComponentClassRef))]
		public static ComponentClassRef ClassParent(PatternNode.PatternNodeFactory Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[TMethod(4u)]
		public static Type ClassInfo(PatternNode.PatternNodeFactory Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethod(4u)]
		public static bool InheritsFrom(PatternNode.PatternNodeFactory Self, ComponentClassRef AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethod(4u)]
		public static MemberInfo MethodAddress(PatternNode.PatternNodeFactory Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethod(4u)]
		public static string MethodName(PatternNode.PatternNodeFactory Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}

		static PatternNode()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
		}

		[CLSCompliant(false)]
		[ComVisible(false)]
		public class PatternNodeFactory : ComponentClassRef
		{
			public static PatternNode.PatternNodeFactory Instance;

			public PatternNodeFactory()
			{
				FInstanceTypeHandle = typeof(PatternNode).TypeHandle;
			}

			static PatternNodeFactory()
			{
				Instance = new PatternNode.PatternNodeFactory();
				RuntimeHelpers.RunClassConstructor(typeof(PatternNode).TypeHandle);
			}

			public virtual object CreateInstance()
			{
				object result = new PatternNode();
				return result;
			}
		}
	}
	/// <summary>
	/// A brush whose settings are a TBrushData record in FResource, shared through
	/// Graphics.BrushManager with brushes that have equal settings.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Graphics")]
	public class TBrush : TGraphicsObject, IDisposable
	{
		protected internal bool Disposed_;

		/// <summary>
		/// A copy with Bitmap cleared, so a setter can edit it without touching the record other
		/// brushes share.
		/// </summary>
		internal TBrushData GetBrushData()
		{
			TBrushData tBrushData = ((TBrushData)FResource).Clone();
			tBrushData.Bitmap = null;
			return tBrushData;
		}

		/// <summary>
		/// Hands the record to the brush manager while this brush is locked.
		/// </summary>
		internal void SetBrushData(TBrushData BrushData)
		{
			Lock();
			try
			{
				Graphics.BrushManager.ChangeResource(this, BrushData);
			}
			finally
			{
				Unlock();
			}
		}

		protected internal TBitmap GetBitmap()
		{
			TBitmap bitmap = ((TBrushData)FResource).Bitmap;
			return bitmap;
		}

		/// <summary>
		/// Starts from the default record, so setting a bitmap resets colour and style. If the
		/// record's RefCount is still 0 after the hand-off, it is freed here.
		/// </summary>
		protected internal void SetBitmap(TBitmap Value)
		{
			TBrushData tBrushData = Graphics.DefBrushData();
			tBrushData.Bitmap = Value;
			SetBrushData(tBrushData);
			if (tBrushData.RefCount == 0)
			{
				tBrushData.Free();
			}
		}

		protected internal TColor GetColor()
		{
			TColor color = ((TBrushData)FResource).Color;
			return color;
		}

		/// <summary>
		/// Also runs when the colour is unchanged but the style is bsClear: setting any colour on a
		/// clear brush turns it solid.
		/// </summary>
		protected internal void SetColor(TColor Value)
		{
			if (Value != Color || (Style == TBrushStyle.bsClear && Style != TBrushStyle.bsSolid))
			{
				TBrushData brushData = GetBrushData();
				brushData.Color = Value;
				if (brushData.Style == TBrushStyle.bsClear)
				{
					brushData.Style = TBrushStyle.bsSolid;
				}
				SetBrushData(brushData);
				if (brushData.RefCount == 0)
				{
					brushData.Free();
				}
			}
		}

		/// <summary>
		/// Checks for a handle, locks the brush manager and checks again, so two threads do not
		/// both create one. A bitmap gives style 3 and is switched to a DDB first; bsSolid gives 0
		/// and bsClear 1; any other style gives 2 with hatch index Style minus 2, e.g. a style
		/// value of 4 gives index 2.
		/// </summary>
		[return: THandle]
		protected internal IntPtr GetHandle()
		{
			TBrushData tBrushData = (TBrushData)FResource;
			IntPtr result;
			if (tBrushData.Handle == IntPtr.Zero)
			{
				Graphics.BrushManager.Lock();
				try
				{
					if (tBrushData.Handle == IntPtr.Zero)
					{
						tagLOGBRUSH lpLogBrush = default(tagLOGBRUSH);
						if (tBrushData.Bitmap != null)
						{
							lpLogBrush.lbStyle = 3u;
							tBrushData.Bitmap.HandleType = TBitmapHandleType.bmDDB;
							lpLogBrush.lbHatch = tBrushData.Bitmap.Handle;
						}
						else
						{
							lpLogBrush.lbHatch = IntPtr.Zero;
							switch (tBrushData.Style)
							{
							case TBrushStyle.bsSolid:
								lpLogBrush.lbStyle = 0u;
								break;
							case TBrushStyle.bsClear:
								lpLogBrush.lbStyle = 1u;
								break;
							default:
								lpLogBrush.lbStyle = 2u;
								lpLogBrush.lbHatch = new IntPtr((int)tBrushData.Style - 2);
								break;
							}
						}
						// ColorToRGB turns the TColor into the RGB value stored in the LOGBRUSH.
						lpLogBrush.lbColor = (uint)Graphics.ColorToRGB(tBrushData.Color);
						tBrushData.Handle = Windows.CreateBrushIndirect(ref lpLogBrush);
					}
				}
				finally
				{
					Graphics.BrushManager.Unlock();
				}
			}
			result = tBrushData.Handle;
			return result;
		}

		/// <summary>
		/// Reading Handle for the comparison creates the current brush if none exists yet.
		/// </summary>
		protected internal void SetHandle([THandle] IntPtr Value)
		{
			if (Value != Handle)
			{
				SetBrushData(Graphics.GetHandleBrushData(Value));
			}
		}

		protected internal TBrushStyle GetStyle()
		{
			TBrushStyle style = ((TBrushData)FResource).Style;
			return style;
		}

		/// <summary>
		/// Choosing bsClear forces the colour to clWhite, and the setter also runs for a clear
		/// brush whose colour is not white.
		/// </summary>
		protected internal void SetStyle(TBrushStyle Value)
		{
			if (Value != Style || (Value == TBrushStyle.bsClear && Color != TColor.clWhite))
			{
				TBrushData brushData = GetBrushData();
				brushData.Style = Value;
				if (brushData.Style == TBrushStyle.bsClear)
				{
					brushData.Color = TColor.clWhite;
				}
				SetBrushData(brushData);
				if (brushData.RefCount == 0)
				{
					brushData.Free();
				}
			}
		}

		/// <summary>
		/// Starts out registered with the manager under the default settings.
		/// </summary>
		public TBrush()
		{
			FResource = Graphics.BrushManager.EnterResource(Graphics.DefBrushData());
		}

		/// <summary>
		/// Only marks the object disposed.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Both brushes are locked, so neither record changes while the source's data is passed to
		/// SetBrushData.
		/// </summary>
		public override void Assign(MarshalByRefObject Source)
		{
			if (Source is TBrush)
			{
				Lock();
				try
				{
					TBrush obj = (TBrush)Source;
					obj.Lock();
					try
					{
						SetBrushData((TBrushData)obj.FResource);
					}
					finally
					{
						obj.Unlock();
					}
				}
				finally
				{
					Unlock();
				}
			}
			else
			{
				base.Assign(Source);
			}
		}

		[Browsable(false)]
		public TBitmap Bitmap
		{
			get
			{
				TBitmap result = GetBitmap();
				return result;
			}
			set
			{
				SetBitmap(value);
			}
		}

		[THandle]
		[Browsable(false)]
		public IntPtr Handle
		{
			[return: THandle]
			get
			{
				IntPtr result = GetHandle();
				return result;
			}
			[param: THandle]
			set
			{
				SetHandle(value);
			}
		}

		[DefaultValue(16777215)]
		[Browsable(true)]
		public TColor Color
		{
			get
			{
				TColor result = GetColor();
				return result;
			}
			set
			{
				SetColor(value);
			}
		}

		[DefaultValue((short)0)]
		[Browsable(true)]
		public TBrushStyle Style
		{
			get
			{
				TBrushStyle result = GetStyle();
				return result;
			}
			set
			{
				SetStyle(value);
			}
		}

		static TBrush()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
		}

		/// <summary>
		/// Class-reference object for TBrush, linked through FClassParent to the graphics-object
		/// factory.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class BrushFactory : TGraphicsObject.GraphicsObjectFactory
		{
			public static TBrush.BrushFactory Instance;

			public BrushFactory()
			{
				FInstanceTypeHandle = typeof(TBrush).TypeHandle;
				FClassParent = TGraphicsObject.GraphicsObjectFactory.Instance;
			}

			static BrushFactory()
			{
				Instance = new TBrush.BrushFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TBrush).TypeHandle);
			}

			public virtual object CreateInstance()
			{
				object result = new TBrush();
				return result;
			}
		}
	}
}
