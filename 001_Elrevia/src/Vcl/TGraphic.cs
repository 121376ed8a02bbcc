/*
 * Abstract base for images: subclasses supply drawing, size, emptiness and stream or clipboard
 * encoding, and the base builds file loading and saving, "Data" property streaming, content
 * equality and change notification on top of them. LoadFromFile, SaveToFile, ReadData and
 * WriteData all funnel into the abstract LoadFromStream and SaveToStream. Equals compares two
 * graphics by the bytes WriteData produces, and DefineProperties relies on it to skip writing data
 * that matches an ancestor. State changes route through Changed, which sets FModified and then
 * raises OnChange. The TObject shims forward to TObjectHelper, and the persistence members forward
 * to TPersistentHelper.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;
using System.Reflection;
using Elrevia.Delphi;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl
{

//----------------------------------------------------------------------------------------------------------------------
// TGraphic
//----------------------------------------------------------------------------------------------------------------------

[TUnitName("Elrevia.Vcl.Graphics")]
public abstract class TGraphic : MarshalByRefObject, IStreamPersist, IPersistentObject
{
	/// <summary>
	/// Class reference for TGraphic: its instance type handle is TGraphic's, and the static
	/// constructor creates the shared Instance and then forces TGraphic's own static constructor to
	/// run.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(false)]
	public class GraphicClass : ComponentClassRef
	{
		public static GraphicClass Instance;
		public GraphicClass()
		{
			FInstanceTypeHandle = typeof(TGraphic).TypeHandle;
		}
		static GraphicClass()
		{
			Instance = new GraphicClass();
			RuntimeHelpers.RunClassConstructor(typeof(TGraphic).TypeHandle);
		}
		public virtual object NewInstance()
		{
			object Result = null;
			return Result;
		}
	}

	/// <summary>
	/// Raised by Changed after FModified is set, and read there without the lock the OnChange
	/// accessors take.
	/// </summary>
	internal TNotifyEvent FOnChange;
	internal TProgressEvent FOnProgress;
	/// <summary>
	/// Set to true only through Changed, and cleared only by assigning Modified = false.
	/// </summary>
	internal bool FModified;
	internal bool FTransparent;
	/// <summary>
	/// Only stored and returned by the PaletteModified property; nothing in this class sets it or
	/// raises a change for it.
	/// </summary>
	internal bool FPaletteModified;
	/// <summary>
	/// Subclass contract: Empty, Width and Height wrap these getters and setters, and
	/// DrawTransparent falls back to Draw by default.
	/// </summary>
	protected internal abstract void Draw(TCanvas ACanvas, [In] TRect Rect);
	protected internal abstract bool GetEmpty();
	protected internal abstract int GetHeight();
	protected internal abstract int GetWidth();
	protected internal abstract void SetHeight(int Value);
	protected internal abstract void SetWidth(int Value);
	/// <summary>
	/// Every file and "Data" property load or save in this class ends in these two methods, so
	/// Equals depends on SaveToStream writing identical bytes for identical content.
	/// </summary>
	public abstract void LoadFromStream(TStream Stream);
	public abstract void SaveToStream(TStream Stream);
	public abstract void LoadFromClipboardFormat(ushort AFormat, [THandle] IntPtr AData, [THandle] IntPtr APalette);
	public abstract void SaveToClipboardFormat(ref ushort AFormat, [THandle] ref IntPtr AData, [THandle] ref IntPtr APalette);
	/// <summary>
	/// Asymmetric: true goes through Changed, so OnChange fires even when the graphic is already
	/// modified, while false only clears the flag and raises nothing.
	/// </summary>
	internal void SetModified(bool Value)
	{
		if (Value)
		{
			Changed(this);
		}
		else
		{
			FModified = false;
		}
	}

	//--------------------------------------------------------------------------------------------------------------
	// TGraphic.Create
	//--------------------------------------------------------------------------------------------------------------
	public TGraphic()
	{
		TPersistentHelper.Create(this);
	}

	/// <summary>
	/// Makes the Units.Graphics class constructor run before TGraphic is first used, so that unit's
	/// static setup is done before Equals calls its CompareMem.
	/// </summary>
	static TGraphic()
	{
		RuntimeHelpers.RunClassConstructor(typeof(Units.Graphics).TypeHandle);
	}

	//--------------------------------------------------------------------------------------------------------------
	// TGraphic.Equals
	//--------------------------------------------------------------------------------------------------------------
	public override bool Equals(object Obj)
	{
		bool Result;
		// A TGraphic argument is passed to the protected Equals(TGraphic) overload, which compares
		// content; any other object falls back to base.Equals.
		if (Obj is TGraphic)
			Result = Equals(Obj as TGraphic);
		else
			Result = base.Equals(Obj);
		return Result;
	}

	//--------------------------------------------------------------------------------------------------------------
	// TGraphic.Changed
	//--------------------------------------------------------------------------------------------------------------
	protected internal virtual void Changed(object Sender)
	{
		// The flag is set before the handler runs, so an OnChange handler already sees Modified as
		// true.
		FModified = true;
		if (FOnChange != null)
			FOnChange(this);
	}

	//--------------------------------------------------------------------------------------------------------------
	// TGraphic.DefineProperties
	//--------------------------------------------------------------------------------------------------------------
	private static bool DoWrite([In] TGraphic Self, [In] ref FilerCarrier b)
	{
		// Decides whether "Data" is written. With an ancestor, data is written unless the ancestor
		// is a TGraphic whose content equals this one; with no ancestor, only a non-empty graphic
		// is written, so an empty one stores nothing.
		bool Result;
		if (b.Filer.Ancestor != null)
		{
			if ((b.Filer.Ancestor is TGraphic) && Self.Equals(b.Filer.Ancestor as TGraphic))
				Result = false;
			else
				Result = true;
		}
		else
			Result = !Self.Empty;
		return Result;
	}
	[SecurityPermission(SecurityAction.Assert, UnmanagedCode = true)]
	protected internal virtual void DefineProperties(TFiler Filer)
	{
		FilerCarrier d = new FilerCarrier();
		d.Filer = Filer;
		// DoWrite runs now, while the property is being defined, and its result is the flag
		// telling the filer whether WriteData is needed; ReadData and WriteData map the binary
		// blob onto LoadFromStream and SaveToStream.
		d.Filer.DefineBinaryProperty("Data", new TStreamProc(ReadData), new TStreamProc(WriteData), DoWrite(this, ref d));
	}
	void IPersistentObject.DefineProperties(TFiler Filer)
	{
		DefineProperties(Filer);
	}

	//--------------------------------------------------------------------------------------------------------------
	// TGraphic.DrawTransparent
	//--------------------------------------------------------------------------------------------------------------
	protected internal virtual void DrawTransparent(TCanvas ACanvas, [In] TRect Rect, byte Opacity)
	{
		// The base ignores Opacity and draws opaquely; only an override can honour it.
		Draw(ACanvas, Rect);
	}

	//--------------------------------------------------------------------------------------------------------------
	// TGraphic.Equals
	//--------------------------------------------------------------------------------------------------------------
	protected internal virtual bool Equals(TGraphic Graphic)
	{
		TMemoryStream Local2;
		TMemoryStream Local3 = default;
		// Starts as true only when Graphic is non-null and both objects report the same ClassType.
		bool Result = (Graphic != null) && Equals(ClassType(), Graphic.ClassType());
		// Emptiness is decided before the class check: two empty graphics compare equal even if
		// their classes differ, and an empty graphic never equals a non-empty one.
		if (Empty || Graphic.Empty)
		{
			if (Empty && Graphic.Empty)
				Result = true;
			else
				Result = false;
		}
		else
			if (Result)
			{
				Local2 = new TMemoryStream();
				try
				{
					WriteData(Local2);
					Local3 = new TMemoryStream();
					try
					{
						Graphic.WriteData(Local3);
						// Sizes are compared first so CompareMem only covers bytes both buffers
						// hold; for example, 120 bytes against 124 gives false without any byte
						// comparison.
						if ((Local2.Size == Local3.Size) && Units.Graphics.CompareMem(Local2.Memory, Local3.Memory, (int)Local2.Size))
							Result = true;
						else
							Result = false;
					}
					finally
					{
						// The nested finally blocks free each stream even if WriteData throws, and
						// Local3 is only created after this graphic's data has been written.
						Local3.Free();
					}
				}
				finally
				{
					Local2.Free();
				}
			}
		return Result;
	}
	//--------------------------------------------------------------------------------------------------------------
	// TGraphic.GetPalette
	//--------------------------------------------------------------------------------------------------------------
	[return: THandle]
	protected internal virtual IntPtr GetPalette()
	{
		// Zero means no palette; the base SetPalette ignores any value, so only subclasses that
		// override both keep one.
		IntPtr Result = new IntPtr(0);
		return Result;
	}

	//--------------------------------------------------------------------------------------------------------------
	// TGraphic.GetTransparent
	//--------------------------------------------------------------------------------------------------------------
	protected internal virtual bool GetTransparent()
	{
		bool Result = FTransparent;
		return Result;
	}

	//--------------------------------------------------------------------------------------------------------------
	// TGraphic.LoadFromFile
	//--------------------------------------------------------------------------------------------------------------
	public virtual void LoadFromFile([In] string Filename)
	{
		// fmShareDenyWrite lets other processes read the file during the load but blocks them from
		// writing to it; the stream is freed even if LoadFromStream throws.
		TStream Local2 = new TFileStream(Filename, (ushort)(TFileMode.fmOpenRead | TFileMode.fmShareDenyWrite));
		try
		{
			LoadFromStream(Local2);
		}
		finally
		{
			Local2.Free();
		}
	}

	//--------------------------------------------------------------------------------------------------------------
	// TGraphic.Progress
	//--------------------------------------------------------------------------------------------------------------
	protected internal virtual void Progress(object Sender, TProgressStage Stage, byte PercentDone, bool RedrawNow, [In] TRect R, [In] string Msg)
	{
		// Sender is passed through unchanged rather than replaced by this, and nothing happens
		// when no handler is assigned.
		if (FOnProgress != null)
			FOnProgress(Sender, Stage, PercentDone, RedrawNow, R, Msg);
	}

	//--------------------------------------------------------------------------------------------------------------
	// TGraphic.ReadData
	//--------------------------------------------------------------------------------------------------------------
	protected internal virtual void ReadData(TStream Stream)
	{
		LoadFromStream(Stream);
	}

	//--------------------------------------------------------------------------------------------------------------
	// TGraphic.SaveToFile
	//--------------------------------------------------------------------------------------------------------------
	public virtual void SaveToFile([In] string Filename)
	{
		// fmCreate creates the file or truncates an existing one before SaveToStream writes.
		TStream Local2 = new TFileStream(Filename, (ushort)TFileMode.fmCreate);
		try
		{
			SaveToStream(Local2);
		}
		finally
		{
			Local2.Free();
		}
	}

	//--------------------------------------------------------------------------------------------------------------
	// TGraphic.SetPalette
	//--------------------------------------------------------------------------------------------------------------
	protected internal virtual void SetPalette([THandle] IntPtr Value)
	{
	}

	//--------------------------------------------------------------------------------------------------------------
	// TGraphic.SetSize
	//--------------------------------------------------------------------------------------------------------------
	public virtual void SetSize(int AWidth, int AHeight)
	{
		// Applies Width and then Height as two separate setter calls; an override can resize in
		// one step.
		Width = AWidth;
		Height = AHeight;
	}

	//--------------------------------------------------------------------------------------------------------------
	// TGraphic.SetTransparent
	//--------------------------------------------------------------------------------------------------------------
	protected internal virtual void SetTransparent(bool Value)
	{
		// Only an actual change of value calls Changed, so assigning the current value neither
		// sets Modified nor raises OnChange.
		if (Value != FTransparent)
		{
			FTransparent = Value;
			Changed(this);
		}
	}

	//--------------------------------------------------------------------------------------------------------------
	// TGraphic.WriteData
	//--------------------------------------------------------------------------------------------------------------
	protected internal virtual void WriteData(TStream Stream)
	{
		SaveToStream(Stream);
	}

	//--------------------------------------------------------------------------------------------------------------
	// property accessors
	//--------------------------------------------------------------------------------------------------------------
	[Browsable(false)]
	public bool Empty
	{
		// Equals and DoWrite both depend on this getter, so GetEmpty decides whether data is
		// compared and whether it is streamed.
		get
		{
			bool Result = GetEmpty();
			return Result;
		}
	}

	[Browsable(false)]
	public int Height
	{
		get
		{
			int Result = GetHeight();
			return Result;
		}
		set { SetHeight(value); }
	}

	[Browsable(false)]
	public bool Modified
	{
		// Assigning true raises OnChange through SetModified; assigning false does not.
		get
		{
			bool Result = FModified;
			return Result;
		}
		set { SetModified(value); }
	}

	[Browsable(false)]
	[THandle]
	public IntPtr Palette
	{
		[return: THandle]
		get
		{
			IntPtr Result = GetPalette();
			return Result;
		}
		[param: THandle]
		set { SetPalette(value); }
	}

	[Browsable(false)]
	public bool PaletteModified
	{
		get
		{
			bool Result = FPaletteModified;
			return Result;
		}
		// A plain field write with no Changed call, so setting it does not raise OnChange or mark
		// the graphic as modified.
		set { FPaletteModified = value; }
	}

	[Browsable(false)]
	public TNotifyEvent OnChange
	{
		// Synchronized instance accessors lock on the TGraphic object itself while reading or
		// replacing the handler.
		[MethodImpl(MethodImplOptions.Synchronized)]
		get
		{
			TNotifyEvent Result = FOnChange;
			return Result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set { FOnChange = value; }
	}

	[Browsable(false)]
	public TProgressEvent OnProgress
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		get
		{
			TProgressEvent Result = FOnProgress;
			return Result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set { FOnProgress = value; }
	}

	[Browsable(false)]
	public bool SupportsPartialTransparency
	{
		get
		{
			// GetSupportsPartialTransparency returns false unless a subclass overrides it.
			bool Result = GetSupportsPartialTransparency();
			return Result;
		}
	}

	[Browsable(false)]
	public bool Transparent
	{
		get
		{
			bool Result = GetTransparent();
			return Result;
		}
		set { SetTransparent(value); }
	}

	[Browsable(false)]
	public int Width
	{
		get
		{
			int Result = GetWidth();
			return Result;
		}
		set { SetWidth(value); }
	}

	//--------------------------------------------------------------------------------------------------------------
	// interface implementation
	//--------------------------------------------------------------------------------------------------------------
	protected internal virtual void AssignTo(MarshalByRefObject Dest)
	{
		// Each explicit IPersistentObject member forwards to a virtual method, so an override in a
		// subclass also takes effect when the object is reached through the interface.
		TPersistentHelper.AssignTo(this, Dest);
	}
	void IPersistentObject.AssignTo(MarshalByRefObject Dest)
	{
		AssignTo(Dest);
	}

	protected internal virtual MarshalByRefObject GetOwner()
	{
		return TPersistentHelper.GetOwner(this);
	}
	MarshalByRefObject IPersistentObject.GetOwner()
	{
		return GetOwner();
	}
	protected internal virtual bool GetSupportsPartialTransparency()
	{
		bool Result = false;
		return Result;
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
	/// <summary>
	/// Hides the inherited Free and hands disposal to TObjectHelper.
	/// </summary>
	new public void Free()
	{
		TObjectHelper.Free(this);
	}

	//--------------------------------------------------------------------------------------------------------------
	// TObject shims
	//--------------------------------------------------------------------------------------------------------------
	[return: TAliasType(typeof(ComponentClassRef))]
	new public ComponentClassRef ClassType()
	{
		// Equals(TGraphic) compares the results of this call to decide whether two graphics are of
		// the same class.
		return TObjectHelper.ClassType(this);
	}
	/// <summary>
	/// Class functions take the class reference as an explicit Self argument, because a static C#
	/// method has no class receiver.
	/// </summary>
	[TMethod(MethodKind.mkClassFunction)]
	new public static string ClassName(GraphicClass Self)
	{
		return TObjectHelper.ClassName(Self);
	}
	[TMethod(MethodKind.mkClassFunction)]
	new public static bool ClassNameIs(GraphicClass Self, [In] string Name)
	{
		return TObjectHelper.ClassNameIs(Self, Name);
	}
	[TMethod(MethodKind.mkClassFunction)]
	[return: TAliasType(typeof(ComponentClassRef))]
	new public static ComponentClassRef ClassParent(GraphicClass Self)
	{
		return TObjectHelper.ClassParent(Self);
	}
	[TMethod(MethodKind.mkClassFunction)]
	new public static Type ClassInfo(GraphicClass Self)
	{
		return TObjectHelper.ClassInfo(Self);
	}
	[TMethod(MethodKind.mkClassFunction)]
	new public static bool InheritsFrom(GraphicClass Self, ComponentClassRef AClass)
	{
		return TObjectHelper.InheritsFrom(Self, AClass);
	}
	[TMethod(MethodKind.mkClassFunction)]
	new public static MemberInfo MethodAddress(GraphicClass Self, [In] string AName)
	{
		return TObjectHelper.MethodAddress(Self, AName);
	}
	[TMethod(MethodKind.mkClassFunction)]
	new public static string MethodName(GraphicClass Self, MemberInfo ACode)
	{
		return TObjectHelper.MethodName(Self, ACode);
	}
	new public object FieldAddress([In] string AName)
	{
		return TObjectHelper.FieldAddress(this, AName);
	}
	new public void Dispatch(ref object Message)
	{
		TObjectHelper.Dispatch(this, ref Message);
	}
}


}
