/*
 * Carries a door's lock count to and from JSON, starting at one lock.
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class Door
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _nbrOfLocks = 1;

        public Door()
        {
        }

        /// <summary>
        /// A missing or null nbrOfLocks in JSON leaves the count at 1, and because an int is never
        /// null the key is always written out.
        /// </summary>
        [JsonProperty("nbrOfLocks", NullValueHandling = NullValueHandling.Ignore)]
        public int nbrOfLocks
        {
            get => _nbrOfLocks;
            set => _nbrOfLocks = value;
        }
    }
}
