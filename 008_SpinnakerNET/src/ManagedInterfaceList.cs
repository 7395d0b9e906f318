using System;
using System.Collections.Generic;
using System.Reflection;

namespace SpinnakerNET
{
    // a C# class which will enumerate a list of Interface objects
    [DefaultMember("Item")]
    public class ManagedInterfaceList : List<IManagedInterface>, IManagedInterfaceList
    {
        //
        // Returns size of Interface List object.
        //
        public virtual uint GetSize()
        {
            return (uint)this.Count;
        }

        //
        // Returns the specified Interface.
        //
        public virtual IManagedInterface GetByIndex(uint index)
        {
            try
            {
                // An index past Count, or above int.MaxValue (which the cast turns negative),
                // makes the indexer throw. That surfaces as a SpinnakerException with the same
                // message.
                return this[(int)index];
            }
            catch (Exception ex)
            {
                throw new SpinnakerException(ex.Message, ex.InnerException);
            }
        }
    }
}
