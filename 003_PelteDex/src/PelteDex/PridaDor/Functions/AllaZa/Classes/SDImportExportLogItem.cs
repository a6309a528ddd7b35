/*
 * Holds one import or export log entry: its item type, message, timestamp, object id, and a
 * model-update flag that defaults to false.
 */
using System;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    public class SDImportExportLogItem
    {
        public SDImportExportLogItemType itemType;
        public string message;
        public DateTime timeStamp;
        public long ObjectId;
        public bool ModelUpdate { get {return _modelUpdate;}
            set { _modelUpdate = value; }
        }
        
        private bool _modelUpdate = false;
    }
}
