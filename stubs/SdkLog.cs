// Helper of the SDK stand-ins here: writes the values an SDK call was given as one line.
using System.Collections.Generic;

static class SdkLog
{
    public static string Format<T>(IDictionary<string, T> values)
    {
        List<string> pairs = new List<string>();
        foreach (KeyValuePair<string, T> pair in values)
            pairs.Add(pair.Key + "=" + pair.Value);
        return "{" + string.Join(", ", pairs) + "}";
    }
}
