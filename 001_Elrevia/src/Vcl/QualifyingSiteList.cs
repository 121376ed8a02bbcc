using Elrevia.Vcl.Units;
using System;
using System.Collections.Generic;

namespace Elrevia.Vcl
{
    /// <summary>
    /// The dock sites that would take the dragged control at the mouse position; the one on top
    /// wins (GetTopSite).
    /// </summary>
    internal class QualifyingSiteList
    {
        private readonly List<TWinControl> FSites = new List<TWinControl>();

        internal int Count
        {
            get { return FSites.Count; }
        }

        internal void AddSite(TWinControl Site)
        {
            FSites.Add(Site);
        }

        internal void Clear()
        {
            FSites.Clear();
        }

        /// <summary>
        /// The site whose top-level window is highest in the z order; among sites in that
        /// window, the most deeply nested one, since it lies over the others.
        /// </summary>
        internal TWinControl GetTopSite()
        {
            for (IntPtr W = Windows.GetTopWindow(IntPtr.Zero); W != IntPtr.Zero; W = Windows.GetWindow(W, 2))
            {
                TWinControl LBest = null;
                int LBestDepth = -1;
                foreach (TWinControl Site in FSites)
                {
                    int LDepth = 0;
                    TWinControl LRoot = Site;
                    while (LRoot.Parent != null)
                    {
                        LRoot = LRoot.Parent;
                        LDepth++;
                    }
                    if (LRoot.HandleAllocated() && LRoot.WindowHandle == W && LDepth > LBestDepth)
                    {
                        LBest = Site;
                        LBestDepth = LDepth;
                    }
                }
                if (LBest != null)
                    return LBest;
            }
            return FSites.Count > 0 ? FSites[0] : null;
        }

        internal void Free()
        {
            FSites.Clear();
        }
    }
}
