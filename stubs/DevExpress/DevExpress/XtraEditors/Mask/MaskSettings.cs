// Stand-in for DevExpress.XtraEditors.Mask.MaskSettings: the mask manager type and its named options.
using System;
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Mask
{
    public class MaskSettings
    {
        private readonly Dictionary<string, object> options = new Dictionary<string, object>();

        public Type MaskManagerType { get => Get<Type>("MaskManagerType"); set => Set("MaskManagerType", value); }
        public string MaskExpression { get => Get<string>("mask"); set => Set("mask", value); }
        public bool UseMaskAsDisplayFormat { get; set; }

        public void Set(string name, object value) => options[name] = value;
        public T Get<T>(string name) => options.TryGetValue(name, out var v) && v is T t ? t : default(T);
        public object Get(string name) => options.TryGetValue(name, out var v) ? v : null;
        public IEnumerable<string> OptionNames => options.Keys;
    }
}
