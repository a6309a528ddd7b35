using PelteDex.AxisWareHouse.Services;
using PelteDex.ZalbeNo;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using Newtonsoft.Json;
using PelteDex.RenraBex.UI.Forms;
using PelteDex.RenraBex.Pages;
using PelteDex.RenraBex.Pages.Common;
using DevExpress.Utils.Gesture;

using PelteDex.ApplicationTelemetry;
using System.Drawing.Imaging;
using PelteDex.RenraBex.Pages.Diagnostics;
using DevExpress.XtraEditors.Mask;
using PelteDex.RenraBex.Utils.Database;
using PelteDex.ZalbeNo.DataProcessing;
using System.Collections.Concurrent;
using log4net;

namespace PelteDex.RenraBex

{   
    /// <summary>
    /// The flag can be both read and set, so one party can request cancellation while the other
    /// polls for it.
    /// </summary>
    public interface ILocked
    {
        bool IsCanceled { get; set; }
    }
}
