/*
 * A single read-write cancellation flag, IsCanceled, which an implementing object exposes so
 * callers can set it and later read it back.
 */
using PelteDex.ZalbeNo;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using Newtonsoft.Json;
using DevExpress.Utils.Gesture;

using System.Drawing.Imaging;
using DevExpress.XtraEditors.Mask;
using System.Collections.Concurrent;
using log4net;

namespace PelteDex.RenraBex

{   
    public interface ILocked
    {
        bool IsCanceled { get; set; }
    }
}
