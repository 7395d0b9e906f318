using System.Collections.Generic;
using System.Reflection;

namespace SpinnakerNET
{
    // a C# class which will enumerate a list of Camera objects
    [DefaultMember("Item")]
    public class ManagedCameraList : List<IManagedCamera>
    {
    }
}
