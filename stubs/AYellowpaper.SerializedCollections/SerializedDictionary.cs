// Stand-in for the SerializedCollections package (not the real package): a dictionary the inspector
// would show; here it is only a Dictionary.
using System.Collections.Generic;

namespace AYellowpaper.SerializedCollections
{
    public class SerializedDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
