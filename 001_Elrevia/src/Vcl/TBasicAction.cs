namespace Elrevia.Vcl
{
    using System;
    using System.ComponentModel;
    using Elrevia.Delphi;
    using Elrevia.Vcl.Units;

    /// <summary>
    /// An action runs OnExecute for whatever client triggered it, and tells each linked client
    /// (FClients holds their TActionLink objects) when one of its properties changes.
    /// </summary>
    [TUnitName("Elrevia.Vcl.Classes")]
    public class TBasicAction : Component, IDisposable
    {
        internal TList FClients;
        internal TNotifyEvent FOnExecute;
        internal TNotifyEvent FOnUpdate;
        protected internal bool Disposed_;

        public TBasicAction(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
            FClients = new TList();
        }

        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                // Links still registered are detached, so no client keeps a freed action.
                while (FClients.Count > 0)
                    (FClients[FClients.Count - 1] as TActionLink).Action = null;
                FClients.Free();
                base.Dispose();
                Disposed_ = true;
            }
        }


        protected internal virtual void Change()
        {
            for (int I = 0; I < FClients.Count; I++)
                (FClients[I] as TActionLink).Change();
        }

        internal void RegisterChanges(TActionLink Value)
        {
            Value.FAction = this;
            FClients.Add(Value);
        }

        internal void UnRegisterChanges(TActionLink Value)
        {
            FClients.Remove(Value);
            Value.FAction = null;
        }

        /// <summary>
        /// True when an OnExecute handler ran.
        /// </summary>
        public virtual bool Execute()
        {
            if (FOnExecute == null)
                return false;
            FOnExecute(this);
            return true;
        }

        /// <summary>
        /// Whether this action acts on Target; the base action handles none, so the target
        /// keeps its own handling.
        /// </summary>
        public virtual bool HandlesTarget(object Target) { return false; }

        public virtual void ExecuteTarget(object Target) { Execute(); }

        public virtual void UpdateTarget(object Target) { Update(); }

        public virtual bool Update()
        {
            if (FOnUpdate == null)
                return false;
            FOnUpdate(this);
            return true;
        }

        public TNotifyEvent get_OnExecute() { return FOnExecute; }

        public virtual void set_OnExecute(TNotifyEvent Value)
        {
            if (!Classes.DelegatesEqual(Value, FOnExecute))
            {
                for (int I = 0; I < FClients.Count; I++)
                    (FClients[I] as TActionLink).SetOnExecute(Value);
                FOnExecute = Value;
                Change();
            }
        }

        public TNotifyEvent get_OnUpdate() { return FOnUpdate; }

        public void set_OnUpdate(TNotifyEvent Value) { FOnUpdate = Value; }
    }
}
