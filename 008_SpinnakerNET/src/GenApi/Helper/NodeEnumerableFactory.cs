using System.Collections;
using System.Collections.Generic;

namespace SpinnakerNET.GenApi.Helper
{
    //
    // Summary:
    //     NodeEnumerableFactory serves as a base class for the SpinnakerNET.GenApi::NodeMap.
    //     It provides generic iteration capabilities for a GenICam NodeMap.
    //
    //
    // Remarks:
    //     Enumerators provide sequential access to a collection.
    public abstract class NodeEnumerableFactory : EnumerableFactory, IEnumerable<KeyValuePair<string, INode>>, IEnumerable
    {
        //
        // Summary:
        //     Returns a generic enumerator for this node map.
        //
        //
        // Returns:
        //     A System.Collections.Generic.IEnumerator.KeyValuePair{String,INode} object that
        //     can be used to iterate a particular node map.
        //
        // Remarks:
        //     The derived class defines which elements are enumerated.
        public virtual IEnumerator<KeyValuePair<string, INode>> GetEnumerator()
        {
            // Hides the non-generic GetEnumerator with a generic one; both call DoGetEnumerator.
            return DoGetEnumerator();
        }
    }
}
