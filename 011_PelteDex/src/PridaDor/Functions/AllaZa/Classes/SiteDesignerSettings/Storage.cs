/*
 * Holds a single retention time value, serialized under the name retentionTime because the
 * property has no JsonProperty attribute.
 */
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Storage
    {
        #region private backing fields
        private double _retentionTime;
        #endregion


        #region constructor

        #endregion

        #region Public Properties
        public double retentionTime { get => _retentionTime; set => _retentionTime = value; }
        #endregion
    }
}
