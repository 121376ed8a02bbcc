/*
 * Provides the entry point of each TThread's runtime thread. ThreadProc runs Execute unless the
 * thread is already terminated, and stores any exception Execute throws. It then runs the thread's
 * termination steps, marks the thread finished and wakes the main thread. Last, it frees the
 * thread object when FreeOnTerminate is set.
 */
namespace Elrevia.Vcl {
    using Elrevia.Delphi;
    using Elrevia.Vcl.Units;
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    internal class ThreadRunner {
        
        public TThread FThread;
        
        public ThreadRunner(TThread AThread)
                : 
                base() {
            this.FThread = AThread;
        }
        
        /// <summary>
        /// The order of the finally steps matters: FFinished is set before Free. If freeing reaches
        /// TThread.Dispose, that method then sees a finished thread and does not wait on the thread
        /// it is running on.
        /// </summary>
        public void ThreadProc() {
            bool FreeThread;
            try {
                // A thread whose Terminate was called before it began running skips Execute and
                // goes straight to the termination steps.
                if (!this.FThread.Terminated) {
                    try {
                        this.Initialize();
                        this.FThread.Execute();
                    }
                    catch (System.Exception E) {
                        Elrevia.Delphi.Units.System.ExceptObject = E;
                        this.FThread.FFatalException = E;
                        Elrevia.Delphi.Units.System.ExceptObject = null;
                    }
                }
            }
            finally {
                // Read before DoTerminate, so an OnTerminate handler that changes FreeOnTerminate
                // does not change whether this thread frees itself.
                FreeThread = this.FThread.FFreeOnTerminate;
                this.FThread.DoTerminate();
                this.FThread.FFinished = true;
                // Wakes a main thread waiting in WaitFor on SyncEvent, so it retries Join without
                // waiting out the 500 ms.
                Elrevia.Vcl.Units.Classes.SignalSyncEvent();
                if (FreeThread) {
                    this.FThread.Free();
                }
            }
        }
        
        /// <summary>
        /// Empty hook run on the new thread just before Execute.
        /// </summary>
        public virtual void Initialize() {
        }
        
        public void Free() {
            TObjectHelper.Free(this);
        }
        
        [return: Elrevia.Delphi.TAliasType(typeof(Elrevia.Delphi.TClass))]
        public Elrevia.Delphi.TClass ClassType() {
            return TObjectHelper.@ClassType(this);
        }
        
        [TMethod(TMethodImplementationFlags.ecCdecl)]
        public static string ClassName(ThreadRunner.RunnerMetaClass Self) {
            return TObjectHelper.ClassName(Self);
        }
        
        [TMethod(TMethodImplementationFlags.ecCdecl)]
        public static bool ClassNameIs(ThreadRunner.RunnerMetaClass Self, [In()] string Name) {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        
        [TMethod(TMethodImplementationFlags.ecCdecl)]
        [return: Elrevia.Delphi.TAliasType(typeof(Elrevia.Delphi.TClass))]
        public static Elrevia.Delphi.TClass ClassParent(ThreadRunner.RunnerMetaClass Self) {
            return TObjectHelper.ClassParent(Self);
        }
        
        [TMethod(TMethodImplementationFlags.ecCdecl)]
        public static Type ClassInfo(ThreadRunner.RunnerMetaClass Self) {
            return TObjectHelper.ClassInfo(Self);
        }
        
        [TMethod(TMethodImplementationFlags.ecCdecl)]
        public static bool InheritsFrom(ThreadRunner.RunnerMetaClass Self, Elrevia.Delphi.TClass AClass) {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        [TMethod(TMethodImplementationFlags.ecCdecl)]
        public static MemberInfo MethodAddress(ThreadRunner.RunnerMetaClass Self, [In()] string AName) {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        
        [TMethod(TMethodImplementationFlags.ecCdecl)]
        public static string MethodName(ThreadRunner.RunnerMetaClass Self, MemberInfo ACode) {
            return TObjectHelper.MethodName(Self, ACode);
        }
        
        public object FieldAddress([In()] string AName) {
            return TObjectHelper.FieldAddress(this, AName);
        }
        
        public void Dispatch(ref object Message) {
            TObjectHelper.Dispatch(this, ref Message);
        }
        
        static ThreadRunner() {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Classes).TypeHandle);
        }

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class RunnerMetaClass : Elrevia.Delphi.TClass {

            public static Elrevia.Vcl.ThreadRunner.RunnerMetaClass Instance;

            public RunnerMetaClass() : 
                    base() {
                this.FInstanceTypeHandle = typeof(ThreadRunner).TypeHandle;
            }

            static RunnerMetaClass() {
                Elrevia.Vcl.ThreadRunner.RunnerMetaClass.Instance = new Elrevia.Vcl.ThreadRunner.RunnerMetaClass();
                RuntimeHelpers.RunClassConstructor(typeof(ThreadRunner).TypeHandle);
            }
            
            /// <summary>
            /// Creates a runner bound to the given thread.
            /// </summary>
            public virtual object Create(TThread AThread) {
                return new ThreadRunner(AThread);
            }
        }
    }
}
