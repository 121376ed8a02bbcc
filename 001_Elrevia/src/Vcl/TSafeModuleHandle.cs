using System;
using Microsoft.Win32.SafeHandles;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl
{
  /// <summary>
  /// Owns a module LoadLibrary returned; Close frees the library once, however often it is called.
  /// </summary>
  public class TSafeModuleHandle : SafeHandleZeroOrMinusOneIsInvalid
  {
    public TSafeModuleHandle(IntPtr Module) : base(true)
    {
      SetHandle(Module);
    }

    protected override bool ReleaseHandle()
    {
      return Windows.FreeLibrary(handle) != 0;
    }
  }
}
