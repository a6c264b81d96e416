/*
 * Serializes any object to a JSON string with LitJson.
 */
using LitJson;

public static class jJSON
{
    public static string ToJSON<T>(T data)
    {
        return JsonMapper.ToJson(data);
    }
}
