using System;

namespace SpinnakerNET
{
    // a C# class which handles an interface event object
    public abstract partial class ManagedSystemEventHandler : ManagedEventHandler, IDisposable
    {
        // Managed class destructor.
        ~ManagedSystemEventHandler() 
        {
          Dispose(false);
        }

        //
        // Destroys the managed event system handler memory.
        //
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // On either path only the event handle is released; no managed fields are cleared on
            // explicit disposal.
            if (disposing)
            {
              DestroyEventHandle();
            }
            else
            {
                DestroyEventHandle();
            }
        }

        //
        // Performs actions when an interface arrives on the bus system. Overloaded by the user.
        //
        protected virtual void OnInterfaceArrival(IManagedInterface interface_)
        {
            // The default does nothing; subclasses override it to react to an arrival.
            // OnInterfaceRemoval below follows the same pattern.
            return;
        }

        //
        // Performs actions when an interface is removed from the bus system. Overloaded by the user.
        //
        protected virtual void OnInterfaceRemoval(IManagedInterface interface_)
        {
            return;
        }

        //
        // Public Implementation
        //

        //
        // Releases the event handler.
        //
        public void Dispose()
        {
          Dispose(true);
          GC.SuppressFinalize(this);
        }
    }
}
