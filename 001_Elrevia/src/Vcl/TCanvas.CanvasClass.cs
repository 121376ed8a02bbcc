namespace Elrevia.Vcl {
    using Elrevia.Delphi;
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    public partial class TCanvas {
        
        /// <summary>
        /// Class reference for TCanvas. It points the base at TCanvas's type handle and creates
        /// instances through anz.
        /// </summary>
        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class km : Elrevia.Delphi.h {
            
            public static TCanvas.km ark;
            
            public km() : 
                    base() {
                this.FInstanceTypeHandle = typeof(TCanvas).TypeHandle;
            }
            
            /// <summary>
            /// Sets up the shared instance ark and then makes sure TCanvas's static setup has run.
            /// </summary>
            static km() {
                TCanvas.km.ark = new TCanvas.km();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCanvas).TypeHandle);
            }
            
            public virtual object anz() {
                object result = new TCanvas();
                return result;
            }
        }
    }
}
