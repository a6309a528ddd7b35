/*
 * Serializable holder whose GetProducts returns an empty, non-null sequence of ProductNew.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelnoBex.Classes {
    [Serializable]
    public class ProductArray {
        public IEnumerable<ProductNew> GetProducts() {
            return Enumerable.Empty<ProductNew>();
        }
    }
}
