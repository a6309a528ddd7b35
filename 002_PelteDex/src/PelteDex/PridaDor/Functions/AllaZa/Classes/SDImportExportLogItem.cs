/*
 * Holds one log entry: its type, message, timestamp and object id as public fields, plus a
 * model-update flag that starts false.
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

        private bool _modelUpdate = false;

        public bool ModelUpdate
        { 
            get => _modelUpdate;
            set => _modelUpdate = value;
        }
    }
}
