/*
 * Marked obsolete: the same T-to-JSON pair over a System.Json JsonObject, with lower-case method
 * names.
 */
using System.Json;

namespace MelreNex.Core.Shared.Managers.Converters
{
    [System.Obsolete("Old version of this use IJObjectConverter instead")]
    public interface IJsonObjectConverter<T>
    {
        JsonObject toJson(T model);

        T fromJson(JsonObject json);
    }
}
