/*
 * A picture owns at most one TGraphic in FGraphic and moves it between files, streams, clipboard
 * data and the filer's binary "Data" property. Each path that replaces the graphic follows the
 * same order: build or load a new instance, free the new one and rethrow if that fails, free the
 * old one only once the new one is ready, wire the new one's OnChange and OnProgress to Changed
 * and Progress, then call Changed. Changed reports to both FOnChange and the FNotify adapter. The
 * typed accessors Bitmap, Icon and Metafile go through ForceType, which can swap the current
 * graphic for an empty one of the requested class. The static Register and Unregister methods edit
 * the shared file-format and clipboard-format lists that the load paths search.
 */
namespace Elrevia.Vcl {
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using Elrevia.Delphi;
	
	[Elrevia.Delphi.TUnitName("Elrevia.Vcl.Graphics")]
	public class TPicture : MarshalByRefObject, IStreamPersist, IDisposable, IPersistentObject {
		
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class PictureClass : Elrevia.Delphi.ComponentClassRef {
			public static TPicture.PictureClass Instance = new TPicture.PictureClass();
			
			public PictureClass() : base() {
				this.FInstanceTypeHandle = typeof(TPicture).TypeHandle;
			}
			
			/// <summary>
			/// Forces TPicture's own static constructor, which in turn runs the Graphics unit's
			/// class constructor.
			/// </summary>
			static PictureClass() {
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TPicture).TypeHandle);
			}
			
			public virtual object CreateInstance() {
				object Result = new TPicture();
				return Result;
			}
		}
		
		/// <summary>
		/// The single graphic this picture owns, or null when the picture is empty; it is freed
		/// whenever it is replaced and on Dispose.
		/// </summary>
		internal TGraphic FGraphic;
		
		internal TNotifyEvent FOnChange;
		
		/// <summary>
		/// Set through PictureAdapter; notified by Changed alongside FOnChange.
		/// </summary>
		internal IChangeNotifier FNotify;
		
		internal TProgressEvent FOnProgress;
		
		protected internal bool Disposed_ = false;
		
		public TPicture() : base() {
			TPersistentHelper.Create(this);
			// The results are discarded; the FileFormats and ClipboardFormats lists are read
			// directly elsewhere, by ReadData, LoadFromFile and LoadFromClipboardFormat, while
			// UnregisterGraphicClass allows them to be null.
			Elrevia.Vcl.Units.Graphics.GetFileFormats();
			Elrevia.Vcl.Units.Graphics.GetClipboardFormats();
		}
		
		/// <summary>
		/// Disposed_ makes a second call a no-op, so the graphic is freed at most once.
		/// </summary>
		public virtual void Dispose() {
			if (!this.Disposed_) {
				this.FGraphic.Free();
				this.Disposed_ = true;
			}
		}
		
		/// <summary>
		/// Keeps the current graphic if it is already an instance of GraphicType, subclasses
		/// included; otherwise it is freed and replaced by an empty new instance. A null graphic
		/// also gets replaced, because IsInstanceOfType(null) is false. Example: a picture holding
		/// a TIcon that is asked for its Bitmap loses the icon and ends up holding an empty
		/// TBitmap.
		/// </summary>
		internal void ForceType([Elrevia.Delphi.TAliasType(typeof(TGraphic.GraphicClass))] TGraphic.GraphicClass GraphicType) {
			if (!GraphicType.InstanceType().IsInstanceOfType((object)this.Graphic)) {
				this.FGraphic.Free();
				// Clearing the field before NewInstance means that, if creation throws, the
				// picture does not keep referring to the graphic just freed.
				this.FGraphic = null;
				this.FGraphic = (GraphicType.NewInstance() as TGraphic);
				this.FGraphic.set_OnChange(new TNotifyEvent(this.Changed));
				this.FGraphic.set_OnProgress(new TProgressEvent(this.Progress));
				this.Changed(this);
			}
		}
		
		/// <summary>
		/// Reading the Bitmap can destroy whatever graphic the picture held before; see ForceType.
		/// </summary>
		internal TBitmap GetBitmap() {
			this.ForceType(TBitmap.BitmapClass.Instance);
			TBitmap Result = (this.Graphic as TBitmap);
			return Result;
		}
		
		/// <summary>
		/// Returns 0 for an empty picture; GetWidth follows the same rule.
		/// </summary>
		internal int GetHeight() {
			int Result = 0;
			if (this.FGraphic != null) {
				Result = this.FGraphic.Height;
			}
			return Result;
		}
		
		internal TIcon GetIcon() {
			this.ForceType(TIcon.IconFactory.Instance2);
			TIcon Result = (this.Graphic as TIcon);
			return Result;
		}
		
		internal TMetafile GetMetafile() {
			this.ForceType(TMetafile.MetafileClass.Instance);
			TMetafile Result = (this.Graphic as TMetafile);
			return Result;
		}
		
		internal int GetWidth() {
			int Result = 0;
			if (this.FGraphic != null) {
				Result = this.FGraphic.Width;
			}
			return Result;
		}
		
		/// <summary>
		/// Reads the layout WriteData produces: one length byte, that many bytes of UTF-8 class
		/// name, then the graphic's own data. Because the length is a single byte, a name can be at
		/// most 255 bytes.
		/// </summary>
		internal void ReadData(TStream Stream) {
			TGraphic NewGraphic = null;
			TGraphic.GraphicClass GraphicClass = null;
			string ClassName = null;
			byte[] B = null;
			byte Len = 0;
			Stream.Read(ref Len, 1);
			// Allocates a buffer of exactly Len bytes, which the next Read fills with the name.
			byte[] TempBytes = B;
			int TempLen = (int)Len;
			byte[] TempArray = TempBytes;
			int HighTemp2 = TempLen;
			if (HighTemp2 < 0) HighTemp2 = 0;
			byte[] TempResult = new byte[HighTemp2];
			byte[] TempResult2 = TempResult;
			if (TempLen > 0 && TempArray != null) {
				int TempLenNew = TempArray.Length;
				if (TempLenNew > TempLen) TempLenNew = TempLen;
				if (TempLenNew > 0) {
					System.Array.Copy((System.Array)TempArray, (System.Array)TempResult2, TempLenNew);
				}
			}
			B = TempResult;
			Stream.Read(ref B, (int)Len);
			ClassName = System.Text.Encoding.UTF8.GetString(B);
			// The name is resolved only against the registered file formats, so a graphic class
			// that was never registered or has been unregistered cannot be read back.
			GraphicClass = Elrevia.Vcl.Units.Graphics.FileFormats.FindClassName(ClassName);
			NewGraphic = null;
			if (GraphicClass != null) {
				NewGraphic = (GraphicClass.NewInstance() as TGraphic);
				// If the graphic's own data fails to read, only the new instance is freed and the
				// exception is rethrown; FGraphic is left as it was. A RuntimeWrappedException is
				// unwrapped so ExceptObject holds the value that was actually thrown.
				try {
					NewGraphic.ReadData(Stream);
				} catch(Exception TempErr) {
					object Error = TempErr is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)TempErr).WrappedException : TempErr;
					Elrevia.Delphi.Units.System.ExceptObject = Error;
					NewGraphic.Free();
					throw;
				}
			}
			// When no class matched, NewGraphic is null here: the picture becomes empty and no
			// more bytes are read from the stream.
			this.FGraphic.Free();
			this.FGraphic = NewGraphic;
			if (NewGraphic != null) {
				NewGraphic.set_OnChange(new TNotifyEvent(this.Changed));
				NewGraphic.set_OnProgress(new TProgressEvent(this.Progress));
			}
			this.Changed(this);
		}
		
		internal void SetBitmap(TBitmap Value) {
			this.SetGraphic(Value);
		}
		
		/// <summary>
		/// Never stores the caller's object. It creates a new instance of Value's exact class and
		/// copies Value into it with Assign, so the caller keeps ownership of Value. A null Value
		/// clears the picture.
		/// </summary>
		internal void SetGraphic(TGraphic Value) {
			TGraphic NewGraphic = null;
			if (Value != null) {
				NewGraphic = (Elrevia.Delphi.TObjectHelper.ClassType(Value) as TGraphic.GraphicClass).NewInstance() as TGraphic;
				NewGraphic.Assign(Value);
				NewGraphic.set_OnChange(new TNotifyEvent(this.Changed));
				NewGraphic.set_OnProgress(new TProgressEvent(this.Progress));
			}
			// If freeing the old graphic or the change notification throws, the new copy is freed
			// and the exception is rethrown.
			try {
				this.FGraphic.Free();
				this.FGraphic = NewGraphic;
				this.Changed(this);
			} catch(Exception TempErr2) {
				object Error = TempErr2 is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)TempErr2).WrappedException : TempErr2;
				Elrevia.Delphi.Units.System.ExceptObject = Error;
				NewGraphic.Free();
				throw;
			}
		}
		
		internal void SetIcon(TIcon Value) {
			this.SetGraphic(Value);
		}
		
		internal void SetMetafile(TMetafile Value) {
			this.SetGraphic(Value);
		}
		
		/// <summary>
		/// Mirrors ReadData: a class name of 7 bytes is written as the byte 7, then those 7 bytes,
		/// then the graphic's own data. An empty picture writes a length of 0 and nothing after it.
		/// </summary>
		internal void WriteData(TStream Stream) {
			string ClassName = null;
			int Len = 0;
			if (this.Graphic != null) {
				ClassName = TGraphic.ClassName(TObjectHelper.ClassType(this.Graphic) as TGraphic.GraphicClass);
			} else {
				ClassName = "";
			}
			byte[] B = System.Text.Encoding.UTF8.GetBytes(ClassName);
			if (B != null) {
				Len = B.Length;
			} else {
				Len = 0;
			}
			// Only one byte of Len is written, which matches the one-byte read in ReadData.
			Stream.Write(Len, 1);
			Stream.Write(B, Len);
			if (this.Graphic != null) {
				this.Graphic.WriteData(Stream);
			}
		}
		
		/// <summary>
		/// If the current graphic is an instance of Dest's class, the graphic is assigned straight
		/// into Dest. For example, a picture holding a TBitmap copies that bitmap into a TBitmap
		/// Dest. A null graphic never matches, so it falls through to the default AssignTo
		/// handling.
		/// </summary>
		protected internal virtual void AssignTo(MarshalByRefObject Dest) {
			if (Elrevia.Delphi.TObjectHelper.ClassType(Dest).InstanceType().IsInstanceOfType((object)this.Graphic)) {
				((Elrevia.Delphi.Units.System.bcy(Dest, typeof(TPersistentHelper)) as IPersistentObject)).Assign(this.Graphic);
			} else {
				TPersistentHelper.AssignTo(this, Dest);
			}
		}
		
		void IPersistentObject.AssignTo(MarshalByRefObject Dest) {
			AssignTo(Dest);
		}
		
		/// <summary>
		/// Sender is ignored and the picture itself is always reported, so a change inside the
		/// owned graphic looks like a change of the picture to both listeners.
		/// </summary>
		protected internal virtual void Changed(object Sender) {
			if (this.FOnChange != null) {
				this.FOnChange(this);
			}
			if (this.FNotify != null) {
				this.FNotify.Changed();
			}
		}
		
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Assert, UnmanagedCode=true)]
		protected internal virtual void DefineProperties(TFiler Filer) {
			FilerBox Box = new FilerBox();
			Box.Filer = Filer;
			Box.Filer.DefineBinaryProperty("Data", new TStreamProc(this.ReadData), new TStreamProc(this.WriteData), ShouldWriteData(this, ref Box));
		}
		
		void IPersistentObject.DefineProperties(TFiler Filer) {
			DefineProperties(Filer);
		}
		
		/// <summary>
		/// With no ancestor, data is written only when there is a graphic. With a TPicture
		/// ancestor, it is written only when the two graphics differ, so both null, the same
		/// object, or graphics whose Equals returns true are skipped. Any other ancestor always
		/// causes a write.
		/// </summary>
		private static bool ShouldWriteData([In]TPicture Self, [In]ref FilerBox Box) {
			bool Result = false;
			if (Box.Filer.Ancestor != null) {
				Result = true;
				if (Box.Filer.Ancestor is TPicture) {
					TPicture AncestorPicture = Box.Filer.Ancestor as TPicture;
					if (object.Equals(Self.Graphic, AncestorPicture.Graphic) || Self.Graphic != null && AncestorPicture.Graphic != null && Self.Graphic.Equals(AncestorPicture.Graphic)) {
						Result = false;
					} else {
						Result = true;
					}
				}
			} else {
				Result = Self.Graphic != null;
			}
			return Result;
		}
		
		/// <summary>
		/// Unlike Changed, the original Sender is passed through unchanged.
		/// </summary>
		protected internal virtual void Progress(object Sender, TProgressStage Stage, byte PercentDone, bool RedrawNow, [In]TRect R, [In]string Msg) {
			if (this.FOnProgress != null) {
				this.FOnProgress(Sender, Stage, PercentDone, RedrawNow, R, Msg);
			}
		}
		
		/// <summary>
		/// Goes through the Bitmap property, so the stream is always read as a bitmap and any
		/// non-bitmap graphic is replaced first; SaveToStream likewise swaps a non-bitmap graphic
		/// for an empty bitmap before saving.
		/// </summary>
		protected internal void LoadFromStream(TStream Stream) {
			this.Bitmap.LoadFromStream(Stream);
		}
		
		void IStreamPersist.LoadFromStream(TStream Stream) {
			LoadFromStream(Stream);
		}
		
		protected internal void SaveToStream(TStream Stream) {
			this.Bitmap.SaveToStream(Stream);
		}
		
		void IStreamPersist.SaveToStream(TStream Stream) {
			SaveToStream(Stream);
		}
		
		[Browsable(false)]
		public TBitmap Bitmap {
			get {
				TBitmap Result = GetBitmap();
				return Result;
			}
			set {
				this.SetBitmap(value);
			}
		}
		
		[Browsable(false)]
		public TGraphic Graphic {
			get {
				TGraphic Result = this.FGraphic;
				return Result;
			}
			set {
				this.SetGraphic(value);
			}
		}
		
		[Browsable(false)]
		public IChangeNotifier PictureAdapter {
			get {
				IChangeNotifier Result = this.FNotify;
				return Result;
			}
			set {
				this.FNotify = value;
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnChange() {
			TNotifyEvent Result = this.FOnChange;
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnChange(TNotifyEvent Value) {
			this.FOnChange = Value;
		}
		
		[Browsable(false)]
		public event TNotifyEvent OnChange {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.set_OnChange(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				if (this.FOnChange == value) {
					this.set_OnChange(null);
				}
			}
		}
		
		[Browsable(false)]
		public int Height {
			get {
				int Result = GetHeight();
				return Result;
			}
		}
		
		[Browsable(false)]
		public TIcon Icon {
			get {
				TIcon Result = GetIcon();
				return Result;
			}
			set {
				this.SetIcon(value);
			}
		}
		
		[Browsable(false)]
		public TMetafile Metafile {
			get {
				TMetafile Result = GetMetafile();
				return Result;
			}
			set {
				this.SetMetafile(value);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public TProgressEvent get_OnProgress() {
			TProgressEvent Result = this.FOnProgress;
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnProgress(TProgressEvent Value) {
			this.FOnProgress = Value;
		}
		
		[Browsable(false)]
		public event TProgressEvent OnProgress {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.set_OnProgress(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				if (this.FOnProgress == value) {
					this.set_OnProgress(null);
				}
			}
		}
		
		[Browsable(false)]
		public int Width {
			get {
				int Result = GetWidth();
				return Result;
			}
		}
		
		protected internal virtual MarshalByRefObject GetOwner() {
			return TPersistentHelper.GetOwner(this);
		}
		
		MarshalByRefObject IPersistentObject.GetOwner() {
			return GetOwner();
		}
		
		public virtual string GetNamePath() {
			return TPersistentHelper.GetNamePath(this);
		}
		
		public virtual IDesignerNotify GetRootDesigner() {
			return TPersistentHelper.GetRootDesigner(this);
		}
		
		public void Free() {
			Elrevia.Delphi.TObjectHelper.Free(this);
		}
		
		[return: Elrevia.Delphi.TAliasType(typeof(Elrevia.Delphi.ComponentClassRef))]
		public Elrevia.Delphi.ComponentClassRef ClassType() {
			return Elrevia.Delphi.TObjectHelper.ClassType(this);
		}
		
		[TMethod(4u)]
		public static string ClassName(TPicture.PictureClass Self) {
			return Elrevia.Delphi.TObjectHelper.ClassName(Self);
		}
		
		[TMethod(4u)]
		public static bool ClassNameIs(TPicture.PictureClass Self, string Name) {
			return Elrevia.Delphi.TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[TMethod(4u)]
		[return: Elrevia.Delphi.TAliasType(typeof(Elrevia.Delphi.ComponentClassRef))]
		public static Elrevia.Delphi.ComponentClassRef ClassParent(TPicture.PictureClass Self) {
			return Elrevia.Delphi.TObjectHelper.ClassParent(Self);
		}
		
		[TMethod(4u)]
		public static Type ClassInfo(TPicture.PictureClass Self) {
			return Elrevia.Delphi.TObjectHelper.ClassInfo(Self);
		}
		
		[TMethod(4u)]
		public static bool InheritsFrom(TPicture.PictureClass Self, Elrevia.Delphi.ComponentClassRef AClass) {
			return Elrevia.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		[TMethod(4u)]
		public static System.Reflection.MemberInfo MethodAddress(TPicture.PictureClass Self, string AName) {
			return Elrevia.Delphi.TObjectHelper.MethodAddress(Self, AName);
		}
		
		[TMethod(4u)]
		public static string MethodName(TPicture.PictureClass Self, System.Reflection.MemberInfo ACode) {
			return Elrevia.Delphi.TObjectHelper.MethodName(Self, ACode);
		}
		
		public object FieldAddress(string AName) {
			return Elrevia.Delphi.TObjectHelper.FieldAddress(this, AName);
		}
		
		public void Dispatch(ref object Message) {
			Elrevia.Delphi.TObjectHelper.Dispatch(this, ref Message);
		}
		
		static TPicture() {
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Graphics).TypeHandle);
		}
		
		/// <summary>
		/// Path.GetExtension returns the extension including its leading dot. The adjusted
		/// extension is looked up in the file-format list, and an unmatched one raises
		/// EInvalidGraphic with the extension in the message.
		/// </summary>
		public void LoadFromFile(string Filename) {
			TGraphic NewGraphic = null;
			TGraphic.GraphicClass GraphicClass = null;
			string Ext = System.IO.Path.GetExtension(Filename);
			Elrevia.Delphi.Units.System.bea(ref Ext, 1, 1);
			GraphicClass = Elrevia.Vcl.Units.Graphics.FileFormats.FindExt(Ext);
			if (GraphicClass == null) {
				throw EInvalidGraphic.CreateFmt(EInvalidGraphic.ErrorKind.Generic, Elrevia.Delphi.Units.System.LoadResourceString(typeof(Elrevia.Vcl.Units.Consts), "Elrevia.Vcl.Consts:SUnknownExtension"), new object[] { Ext });
			}
			NewGraphic = GraphicClass.NewInstance() as TGraphic;
			// OnProgress is wired before the load so progress is reported while loading. OnChange
			// is wired only afterwards, so change events raised during loading do not reach the
			// picture. On failure only the new instance is freed, and the current graphic
			// survives.
			try {
				NewGraphic.set_OnProgress(new TProgressEvent(this.Progress));
				NewGraphic.LoadFromFile(Filename);
			} catch(Exception TempErr2) {
				object Error = TempErr2 is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)TempErr2).WrappedException : TempErr2;
				Elrevia.Delphi.Units.System.ExceptObject = Error;
				NewGraphic.Free();
				throw;
			}
			this.FGraphic.Free();
			this.FGraphic = NewGraphic;
			this.FGraphic.set_OnChange(new TNotifyEvent(this.Changed));
			this.Changed(this);
		}
		
		/// <summary>
		/// Does nothing for an empty picture; the work is left to the graphic itself, and no
		/// extension lookup is made here.
		/// </summary>
		public void SaveToFile(string Filename) {
			if (this.FGraphic != null) {
				this.FGraphic.SaveToFile(Filename);
			}
		}
		
		[System.Security.Permissions.UIPermission(System.Security.Permissions.SecurityAction.LinkDemand, Clipboard=System.Security.Permissions.UIPermissionClipboard.AllClipboard)]
		public void LoadFromClipboardFormat(ushort AFormat, [THandle]IntPtr AData, [THandle]IntPtr APalette) {
			TGraphic NewGraphic = null;
			TGraphic.GraphicClass GraphicClass = null;
			// The lookup is by clipboard format number; the rest follows the same pattern as
			// LoadFromFile.
			GraphicClass = Elrevia.Vcl.Units.Graphics.ClipboardFormats.FindFormat(AFormat);
			if (GraphicClass == null) {
				Elrevia.Vcl.Units.Graphics.InvalidGraphic(Elrevia.Delphi.Units.System.LoadResourceString(typeof(Elrevia.Vcl.Units.Consts), "Elrevia.Vcl.Consts:SUnknownClipboardFormat"));
			}
			NewGraphic = GraphicClass.NewInstance() as TGraphic;
			try {
				NewGraphic.set_OnProgress(new TProgressEvent(this.Progress));
				NewGraphic.LoadFromClipboardFormat(AFormat, AData, APalette);
			} catch(Exception TempErr5) {
				object Error = TempErr5 is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)TempErr5).WrappedException : TempErr5;
				Elrevia.Delphi.Units.System.ExceptObject = Error;
				NewGraphic.Free();
				throw;
			}
			this.FGraphic.Free();
			this.FGraphic = NewGraphic;
			this.FGraphic.set_OnChange(new TNotifyEvent(this.Changed));
			this.Changed(this);
		}
		
		/// <summary>
		/// For an empty picture the ref arguments are returned untouched.
		/// </summary>
		public void SaveToClipboardFormat(ref ushort AFormat, [THandle]ref IntPtr AData, [THandle]ref IntPtr APalette) {
			if (this.FGraphic != null) {
				this.FGraphic.SaveToClipboardFormat(ref AFormat, ref AData, ref APalette);
			}
		}
		
		[TMethod(4u)]
		public static bool SupportsClipboardFormat(TPicture.PictureClass Self, ushort AFormat) {
			bool Result = Elrevia.Vcl.Units.Graphics.GetClipboardFormats().FindFormat(AFormat) != null;
			return Result;
		}
		
		/// <summary>
		/// Null clears the picture. A TPicture or TGraphic source is copied through SetGraphic, so
		/// this picture never shares the source's graphic. Other sources go to the default Assign
		/// handling.
		/// </summary>
		public virtual void Assign(MarshalByRefObject Source) {
			if (Source == null) {
				this.SetGraphic(null);
			} else if (Source is TPicture) {
				this.SetGraphic((Source as TPicture).Graphic);
			} else if (Source is TGraphic) {
				this.SetGraphic(Source as TGraphic);
			} else {
				TPersistentHelper.Assign(this, Source);
			}
		}
		
		[TMethod(4u)]
		public static void RegisterFileFormat(TPicture.PictureClass Self, string AExtension, string ADescription, [Elrevia.Delphi.TAliasType(typeof(TGraphic.GraphicClass))]TGraphic.GraphicClass AGraphicClass) {
			Elrevia.Vcl.Units.Graphics.GetFileFormats().Add(AExtension, ADescription, "", AGraphicClass);
		}
		
		[TMethod(4u)]
		public static void RegisterClipboardFormat(TPicture.PictureClass Self, ushort AFormat, [Elrevia.Delphi.TAliasType(typeof(TGraphic.GraphicClass))]TGraphic.GraphicClass AGraphicClass) {
			Elrevia.Vcl.Units.Graphics.GetClipboardFormats().Add(AFormat, AGraphicClass);
		}
		
		[TMethod(4u)]
		public static void UnregisterGraphicClass(TPicture.PictureClass Self, [Elrevia.Delphi.TAliasType(typeof(TGraphic.GraphicClass))]TGraphic.GraphicClass AClass) {
			if (Elrevia.Vcl.Units.Graphics.FileFormats != null) {
				Elrevia.Vcl.Units.Graphics.FileFormats.Remove(AClass);
			}
			if (Elrevia.Vcl.Units.Graphics.ClipboardFormats != null) {
				Elrevia.Vcl.Units.Graphics.ClipboardFormats.Remove(AClass);
			}
		}
		
		[TMethod(4u)]
		public static void RegisterFileFormatRes(TPicture.PictureClass Self, string AExtension, string ADescriptionResID, [Elrevia.Delphi.TAliasType(typeof(TGraphic.GraphicClass))]TGraphic.GraphicClass AGraphicClass) {
			Elrevia.Vcl.Units.Graphics.GetFileFormats().Add(AExtension, "", ADescriptionResID, AGraphicClass);
		}
	}
}
