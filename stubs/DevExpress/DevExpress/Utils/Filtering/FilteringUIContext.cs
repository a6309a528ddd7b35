// Stand-in for DevExpress.Utils.Filtering.FilteringUIContext: lists the filterable fields of a model type (raising the field
// events) and asks handlers for each field's lookup values.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils.Filtering
{
    public class FilteringUIContext : Component
    {
        public FilteringUIContext() { }
        public FilteringUIContext(IContainer container) { container?.Add(this); }

        public Control Control { get; set; }
        public Type ModelType { get; set; }
        public object Client { get; set; }
        public bool AllowGenerateEmptyLayout { get; set; }
        public string ViewModelTypeName { get; set; }

        public event FilteringUIFieldRetrievingEventHandler FieldRetrieving;
        public event FilteringUIFieldRetrievedEventHandler FieldRetrieved;
        public event FilteringUICustomizeTemplateEventHandler CustomizeTemplate;
        public event FilteringUIPrepareTemplateEventHandler PrepareTemplate;
        public event QueryLookupDataEventHandler QueryLookupData;

        /// <summary>The public properties of ModelType that handlers do not cancel.</summary>
        public IList<string> RetrieveFields()
        {
            var result = new List<string>();
            if (ModelType == null) return result;
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(ModelType))
            {
                var e = new FilteringUIFieldRetrievingEventArgs(pd.Name, pd.PropertyType);
                FieldRetrieving?.Invoke(this, e);
                if (e.Cancel) continue;
                result.Add(pd.Name);
                FieldRetrieved?.Invoke(this, new FilteringUIFieldRetrievedEventArgs(pd.Name, pd.PropertyType));
            }
            return result;
        }

        /// <summary>The lookup values handlers supply for a field.</summary>
        public LookupDataResult GetLookupData(string propertyPath)
        {
            var e = new QueryLookupDataEventArgs(propertyPath);
            QueryLookupData?.Invoke(this, e);
            return e.Result;
        }

        public void OnPrepareTemplate(string propertyPath, Control template) => PrepareTemplate?.Invoke(this, new FilteringUIPrepareTemplateEventArgs(propertyPath, template));
        public void OnCustomizeTemplate(string propertyPath, Control template) => CustomizeTemplate?.Invoke(this, new FilteringUICustomizeTemplateEventArgs(propertyPath, template));
    }
}
