/*
 * Json.NET model of an accessory that holds just a category string under the "category" key, which
 * is left out of the output when null.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner;

public class Accessory
{

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _category;

    [JsonProperty("category", NullValueHandling = NullValueHandling.Ignore)]
    public string Category
    {
        get
        {
            return this._category;
        }
        set
        {
            this._category = value;
        }
    }
}
