/*
 * A nested result type that carries two lists together: the replacements and the family symbol
 * selections, exposed so callers can read or swap either list whole.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using TelnoBex.Classes;
using log4net;
using Autodesk.Revit.UI;
using DevExpress.Data;
using DevExpress.XtraBars;
using PelteDex.ZalbeNo.Functions;
using PelteDex.Classes;
using Microsoft.ApplicationInsights.Channel;

namespace PelteDex.ZalbeNo
{
    public partial class ZalbeNo : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        public class ReplacementsAndSymbolNamesResult
        {
            private List<Replacement> replacementList;

            private BindingList<FamilySymbolSelection> symbolList;

            public List<Replacement> Replacements { get => replacementList; set => replacementList = value; }

            /// <summary>
            /// BindingList raises list-change notifications, so a bound grid sees added or removed
            /// items.
            /// </summary>
            public BindingList<FamilySymbolSelection> SymbolList { get => symbolList; set => symbolList = value; }
        }
    }
}
