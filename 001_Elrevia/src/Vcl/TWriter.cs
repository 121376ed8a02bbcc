/*
 * Writes a component tree to the stream as tagged values. A component is written as its class name
 * and Name, then its state, through IComponentCore or IComponentProtected when it has one.
 * Otherwise WriteData writes what DefineProperties offers, a list end, then each child that
 * GetChildren hands to WriteComponent, which recurses, and a second list end. A property is its
 * name followed by whatever its writer callback puts out.
 */
using System;
using System.ComponentModel;
using System.Text;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// Writes components in the format TReader reads. A component's own values go out through
	/// its DefineProperties; its children are those its GetChildren lists.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public class TWriter : TFiler
	{
		public TWriter(TStream Stream, int BufSize) : base(Stream, BufSize)
		{
		}

		public void WriteData(Component Instance)
		{
			TComponentHelper.DoDefineProperties(Instance, this);
			// This vaNull ends the properties; the one after the children ends the child list, so
			// the two lists stay apart.
			WriteListEnd();
			IComponentCore Core = Instance as IComponentCore;
			IComponentProtected Prot = Instance as IComponentProtected;
			// GetChildren gets FRoot and calls WriteComponent once for each child it chooses.
			TGetChildProc Proc = WriteComponent;
			if (Core != null)
				Core.GetChildren(Proc, FRoot);
			else if (Prot != null)
				Prot.GetChildren(Proc, FRoot);
			WriteListEnd();
		}

		public void WriteComponent(Component Component)
		{
			WriteStr(Component.GetType().Name);
			WriteStr(TComponentHelper.get_Name(Component));
			IComponentCore Core = Component as IComponentCore;
			IComponentProtected Prot = Component as IComponentProtected;
			if (Core != null)
				Core.WriteState(this);
			else if (Prot != null)
				Prot.WriteState(this);
			else
				WriteData(Component);
		}

		public override void DefineProperty(string Name, TReaderProc ReadData, TWriterProc WriteData, bool HasData)
		{
			// With no data or no writer, nothing is written, not even the name.
			if (HasData && WriteData != null)
			{
				WriteStr(Name);
				WriteData(this);
			}
		}

		public override void DefineBinaryProperty(string Name, TStreamProc ReadData, TStreamProc WriteData, bool HasData)
		{
			if (HasData && WriteData != null)
			{
				// Writing into memory first gives the size, which goes out as four bytes in the
				// machine's byte order before the data.
				TMemoryStream Data = new TMemoryStream();
				WriteData(Data);
				WriteStr(Name);
				WriteValue(TValueType.vaBinary);
				Write(BitConverter.GetBytes((int)Data.Size));
				Write(Data.Memory, (int)Data.Size);
			}
		}

		public void WriteBoolean(bool Value)
		{
			WriteValue(Value ? TValueType.vaTrue : TValueType.vaFalse);
		}

		/// <summary>
		/// In the smallest of vaInt8, vaInt16 and vaInt32 that holds the value.
		/// </summary>
		public void WriteInteger(int Value)
		{
			// Example: 100 gives vaInt8 and one byte, 1000 gives vaInt16 and two, and 100000 gives
			// vaInt32 and four; negative values use the same ranges.
			if (Value >= sbyte.MinValue && Value <= sbyte.MaxValue)
			{
				WriteValue(TValueType.vaInt8);
				Write(new byte[] { (byte)(sbyte)Value });
			}
			else if (Value >= short.MinValue && Value <= short.MaxValue)
			{
				WriteValue(TValueType.vaInt16);
				Write(BitConverter.GetBytes((short)Value));
			}
			else
			{
				WriteValue(TValueType.vaInt32);
				Write(BitConverter.GetBytes(Value));
			}
		}

		public void WriteListEnd()
		{
			WriteValue(TValueType.vaNull);
		}

		public void WriteStr(string Value)
		{
			// The length byte counts UTF-8 bytes, not characters: "é" is one character but two
			// bytes.
			byte[] Bytes = Encoding.UTF8.GetBytes(Value);
			Write(new byte[] { (byte)Bytes.Length });
			Write(Bytes);
		}

		internal void WriteValue(TValueType Value)
		{
			Write(new byte[] { (byte)Value });
		}

		internal void Write(byte[] Buffer, int Count = -1)
		{
			// A negative Count, the default, writes the whole buffer.
			FStream.Write(Buffer, 0, Count < 0 ? Buffer.Length : Count);
		}
	}
}
