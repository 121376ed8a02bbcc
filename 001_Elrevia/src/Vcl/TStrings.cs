using System;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	/// <summary>
	/// A list of strings, each with an object beside it. Descendants keep the storage (Get,
	/// GetCount, Insert, Delete, Clear); everything else is built on those.
	/// </summary>
	[TUnitName("Elrevia.Vcl.Classes")]
	public abstract class TStrings : MarshalByRefObject, IPersistentObject
	{
		internal int FUpdateCount;

		protected internal abstract string Get(int Index);

		protected internal abstract int GetCount();

		public abstract void Clear();

		public abstract void Delete(int Index);

		public abstract void Insert(int Index, string S);

		protected internal virtual object GetObject(int Index)
		{
			return null;
		}

		/// <summary>
		/// A list that keeps no objects ignores them.
		/// </summary>
		protected internal virtual void PutObject(int Index, object AObject)
		{
		}

		protected internal virtual void Put(int Index, string S)
		{
			object TempObject = GetObject(Index);
			Delete(Index);
			InsertObject(Index, S, TempObject);
		}

		/// <summary>
		/// Called with true when the first BeginUpdate starts a batch and with false when the last
		/// EndUpdate ends it.
		/// </summary>
		protected internal virtual void SetUpdateState(bool Updating)
		{
		}

		public int Count
		{
			get { return GetCount(); }
		}

		public string this[int Index]
		{
			get { return Get(Index); }
			set { Put(Index, value); }
		}

		public void set_Strings(int Index, string Value)
		{
			Put(Index, Value);
		}

		public object get_Objects(int Index)
		{
			return GetObject(Index);
		}

		public virtual int Add(string S)
		{
			int Result = GetCount();
			Insert(Result, S);
			return Result;
		}

		public virtual int AddObject(string S, object AObject)
		{
			int Result = Add(S);
			PutObject(Result, AObject);
			return Result;
		}

		public virtual void InsertObject(int Index, string S, object AObject)
		{
			Insert(Index, S);
			PutObject(Index, AObject);
		}

		public virtual void AddStrings(TStrings Strings)
		{
			BeginUpdate();
			try
			{
				for (int I = 0; I < Strings.Count; I++)
					AddObject(Strings[I], Strings.GetObject(I));
			}
			finally
			{
				EndUpdate();
			}
		}

		/// <summary>
		/// The match ignores case, as the list's text compare does.
		/// </summary>
		public virtual int IndexOf(string S)
		{
			for (int I = 0; I < GetCount(); I++)
				if (CompareStrings(Get(I), S) == 0)
					return I;
			return -1;
		}

		protected internal virtual int CompareStrings(string S1, string S2)
		{
			return string.Compare(S1, S2, StringComparison.CurrentCultureIgnoreCase);
		}

		/// <summary>
		/// The line keeps its object as it moves.
		/// </summary>
		public virtual void Move(int CurIndex, int NewIndex)
		{
			if (CurIndex == NewIndex)
				return;
			BeginUpdate();
			try
			{
				string S = Get(CurIndex);
				object O = GetObject(CurIndex);
				Delete(CurIndex);
				InsertObject(NewIndex, S, O);
			}
			finally
			{
				EndUpdate();
			}
		}

		public void BeginUpdate()
		{
			if (FUpdateCount++ == 0)
				SetUpdateState(true);
		}

		public void EndUpdate()
		{
			if (--FUpdateCount == 0)
				SetUpdateState(false);
		}

		/// <summary>
		/// Another TStrings is copied line by line with its objects; any other source is asked to
		/// assign itself.
		/// </summary>
		public virtual void Assign(MarshalByRefObject Source)
		{
			TStrings Strings = Source as TStrings;
			if (Strings == null)
			{
				TPersistentHelper.Assign(this, Source);
				return;
			}
			BeginUpdate();
			try
			{
				Clear();
				AddStrings(Strings);
			}
			finally
			{
				EndUpdate();
			}
		}

		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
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
			return GetOwner();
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
			TObjectHelper.Free(this);
		}
	}
}
