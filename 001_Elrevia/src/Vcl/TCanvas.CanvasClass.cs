namespace Elrevia.Vcl {
    using Elrevia.Delphi;
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    public partial class TCanvas {
        
        /// <summary>
        /// Class reference for TCanvas. It points the base at TCanvas's type handle and creates
        /// instances through CreateInstance.
        /// </summary>
        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class CanvasClass : Elrevia.Delphi.TClass {
            
            public static TCanvas.CanvasClass Instance;
            
            public CanvasClass() : 
                    base() {
                this.FInstanceTypeHandle = typeof(TCanvas).TypeHandle;
            }
            
            /// <summary>
            /// Sets up the shared Instance and then makes sure TCanvas's static setup has run.
            /// </summary>
            static CanvasClass() {
                TCanvas.CanvasClass.Instance = new TCanvas.CanvasClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCanvas).TypeHandle);
            }
            
            public virtual object CreateInstance() {
                object result = new TCanvas();
                return result;
            }
        }
    }
}
