/*
 * Two-way conversion between a model of type T and a Newtonsoft JObject.
 */
using Newtonsoft.Json.Linq;

namespace MelreNex.Core.Shared.Managers.Converters
{
    public interface IJObjectConverter<T>
    {
        JObject ToJson(T model);

        T FromJson(JObject json);
    }
}
