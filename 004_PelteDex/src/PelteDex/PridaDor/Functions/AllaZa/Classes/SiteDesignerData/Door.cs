/*
 * Carries a door's lock count through JSON. The count starts at 1, and a missing or null
 * "nbrOfLocks" leaves that 1 in place.
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class Door
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int numberOfLocks = 1;

        [JsonProperty("nbrOfLocks", NullValueHandling = NullValueHandling.Ignore)]
        public int nbrOfLocks { get => numberOfLocks; set => numberOfLocks = value; }
    }
}
