// Stand-in for the maker's ACL.Sys library (not served by any registry): only what Transcript.cs calls.
using Newtonsoft.Json;

namespace ACL.Sys;

public static class JsonHelper
{
    //throws on a missing file or one that is not JSON
    public static T Load<T>(string file) => JsonConvert.DeserializeObject<T>(File.ReadAllText(file));
}
