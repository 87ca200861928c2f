/*
 * Contract for storing and reading a value by preference name and tag, and for deleting by
 * preference name alone.
 */
using Driver.Core;

namespace Driver.Core
{
    public interface IKeyStoreManager
    {
        bool InsertKeyValue(string sharedPreference, string tagKey);
        string GetValue(string sharedPreference, string tagKey); 
        bool DeleteKey(string sharedPreference);
    }
}
