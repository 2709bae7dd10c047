// Stand-in for the Active Directory module's ADPropertyValueCollection, which only Windows has:
// a collection of a property's values, so that a script can make one and the library classify it.
using System.Collections;

namespace Microsoft.ActiveDirectory.Management
{
    public class ADPropertyValueCollection : CollectionBase
    {
        public ADPropertyValueCollection()
        {
        }

        public int Add(object value)
        {
            return List.Add(value);
        }
    }
}
