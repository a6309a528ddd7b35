using Newtonsoft.Json;
using System;
namespace TelnoBex.PIAAPI.API
{

    /// <summary>
    /// Cache-update record holding when the cache was refreshed, from which source and at which
    /// version.
    /// </summary>
    public class RedisUpdated
    {
        public DateTime UpdateTime { get; set; }
        public string Source { get; set; }
        public string Version { get; set; }

        /// <summary>
        /// This static method will convert the json to an object
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static RedisUpdated FromJson(string json) => JsonConvert.DeserializeObject<RedisUpdated>(json);
    }
    public static class RedisUpdatedSerialize
    {
        /// <summary>
        /// This method will convert the object to json
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static string ToJson(this RedisUpdated self) => JsonConvert.SerializeObject(self);

    }

   

    
}
