using System.Collections;
using System.Collections.Generic;

namespace SpinnakerNET.GenApi.Helper
{
    //
    // Summary:
    //     EnumerableFactory is a base class that provides iteration capabilities
    //     for a GenICam NodeMap.
    //
    //
    // Remarks:
    //     Enumerators provide sequential access to a collection.
    public abstract class EnumerableFactory : IEnumerable
    {
        public EnumerableFactory()
        {
        }

        //
        // Summary:
        //     Template method for a NodeMap type collection. Returns an enumerator that allows
        //     iteration through the node map.
        //
        //
        // Returns:
        //     An instance of node map enumeration.
        protected abstract IEnumerator<KeyValuePair<string, INode>> DoGetEnumerator();

        //
        // Summary:
        //     Returns an enumerator for this node map.
        //
        //
        // Returns:
        //     A System.Collections.IEnumerator object that can be used to iterate a particular
        //     node map.
        public virtual IEnumerator GetEnumerator()
        {
            // The non-generic enumerator comes from the same template method, so both forms
            // enumerate the same items.
            return DoGetEnumerator();
        }
    }
}
