using System;
using System.Runtime.InteropServices;

namespace Spinnaker
{
  /// <summary>
  /// Unmanaged pointer to a Spinnaker Interface object.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 16)]
  [CLSCompliant(false)]
  public unsafe struct InterfacePtr
  {
      /// <summary>
      /// Size forces the struct to 16 bytes although this field holds only 8. Native calls receive
      /// just the address, so storage must span all 16.
      /// </summary>
      private long m_nativeData;

      //
      // Copies the native interface pointer from the source into the target.
      //
      public static void CopyFrom(InterfacePtr* target, InterfacePtr* source)
      {
          NativeMethods.CopyInterfacePtr(target, source);
      }

      //
      // Destroys the native interface pointer.
      //
      public static void Destroy(InterfacePtr* target)
      {
          NativeMethods.DestroyInterfacePtr(target);
      }
  };
}
