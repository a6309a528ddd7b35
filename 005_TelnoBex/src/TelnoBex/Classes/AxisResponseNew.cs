/*
 * Builds a product list from a JSON object whose first top-level value is itself an object of
 * products keyed by some identifier; the keys are dropped and each value becomes a ProductNew.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace TelnoBex.Classes
{
    [System.Serializable]
    public class AxisResponseNew
    {
        private List<ProductNew> _products = new List<ProductNew>();
        public AxisResponseNew(string jsonstring)
        {

            var topLevel = JsonConvert.DeserializeObject<Dictionary<string, object>>(jsonstring);
            // An empty object "{}" skips parsing and leaves Products as the empty list created by
            // the field initializer.
            if (topLevel.Count>0)
            {
                var values = topLevel.Values;
                
                // Only this first value is read; any other top-level entries are ignored.
                var first = values.First();
                var productEntries = JsonConvert.DeserializeObject<Dictionary<string, object>>(first.ToString());
                foreach (KeyValuePair<string, object> kvp in productEntries)
                {
                    // Each value is written back to JSON text and parsed again, so
                    // {"x":{"p1":{...},"p2":{...}}} yields two products.
                    var product = JsonConvert.DeserializeObject<ProductNew>(kvp.Value.ToString());
                    
                    Products.Add(product);
                }
            }
            

        }

        /// <summary>
        /// Gets or sets the products.
        /// </summary>
        /// <value>The products.</value>
        [JsonProperty("products")]
        public List<ProductNew> Products { get => _products; set => _products = value; }
    }

   
}
