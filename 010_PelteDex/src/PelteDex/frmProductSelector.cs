/*
 * Declares the fields of a DevExpress RibbonForm that runs with Revit's external-command data. It
 * has four public string constants, public static configuration and request-method values shared
 * by every instance and every other class, and per-instance references to a catalog product, a
 * token, the Revit command data and two product symbols. Roughly a thousand DevExpress control
 * fields follow. Only the constants carry initializers, so every other field holds null, or its
 * type's default, until something assigns it; reading one earlier throws NullReferenceException.
 * The static fields outlive any single window, so a value left behind by one instance is what the
 * next instance starts with. The control fields fall into layout, accordion, ribbon, backstage,
 * bar-item and editor groups, and the ribbon, backstage, layout, bar-item, page and status-bar set
 * repeats many times.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using PelteDex.Properties;
using TelnoBex;
using TelnoBex.Classes;
using AzureBlobRestAPI;
using DevExpress.Data.Mask;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraDialogs;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonsPanelControl;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraPrinting.Native.Lines;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Model;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DuoVia.FuzzyStrings;
using Microsoft.ApplicationInsights;
using Newtonsoft.Json;
using RestSharp;
using File = System.IO.File;
using Task = System.Threading.Tasks.Task;

#pragma warning disable IDE0051 // Remove unused private members
#pragma warning disable IDE0044 // Add readonly modifier
#pragma warning disable IDE1006 // Naming Styles

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {
        /// <summary>
        /// A public const is copied into every assembly that uses it at compile time, so changing
        /// one of these four strings reaches other assemblies only after they are rebuilt. The ==
        /// operator on C# strings is ordinal and case-sensitive. A stored value of "metric"
        /// therefore does not equal STR_Metric unless the comparing code explicitly ignores case.
        /// </summary>
        public const string STR_Automatic = "Automatic";
        public const string STR_Both = "Both";
        public const string STR_Imperial = "Imperial";
        public const string STR_Metric = "Metric";

        /// <summary>
        /// OfflineConfig and OnlineConfig are two separate static slots. Each is a single reference
        /// shared by all instances of the form and, being public, writable from any class in the
        /// process. Assigning a new Config to either changes what every open and later instance
        /// reads, and both stay null until first assigned.
        /// </summary>
        public static TelnoBex.Classes.Config OfflineConfig;
        public static TelnoBex.Classes.Config OnlineConfig;
        /// <summary>
        /// Like the two configs, this is one static slot for the whole process: the last value
        /// written by any instance is the value every instance sees.
        /// </summary>
        public static Method method;

        /// <summary>
        /// This field belongs to each instance, unlike _lastCatalogProdList, so a newly constructed
        /// form starts with null here whatever an earlier instance held.
        /// </summary>
        private TelnoBex.Classes.ProductNew _curCatalogProd;
        /// <summary>
        /// Written with its full namespace, so the field's type is TelnoBex.Token whatever Token
        /// types the other imported namespaces may contain.
        /// </summary>
        private TelnoBex.Token _curtoken;
        /// <summary>
        /// DebuggerBrowsable(Never) hides the field when the form is expanded in the debugger's
        /// Locals, Autos or Watch windows, but typing the field's name as a watch expression still
        /// shows it. The same attribute is on the four fields below and not on _curCatalogProd or
        /// _curtoken. In the Revit API, ExternalCommandData is the object passed to an external
        /// command's Execute method; it exposes the running UIApplication and the active view.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ExternalCommandData _extData;

        /// <summary>
        /// _insertingSymbol and _lastinsertedSymbol are independent references, and setting one
        /// never changes the other. Code that moves a product from the first to the second has to
        /// assign both, and usually clears the first.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ProductNew _insertingSymbol;

        /// <summary>
        /// Being static, this list is one object for the whole process and survives after any form
        /// instance is closed. A BindingList raises ListChanged on add, remove and item
        /// replacement, so a control bound to it refreshes; if two instances bind to it at once, an
        /// edit made through one shows up in both.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static BindingList<ProductNew> _lastCatalogProdList;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ProductNew _lastinsertedSymbol;

        /// <summary>
        /// A plain string that is null until first set. A == comparison against a new non-null
        /// value is therefore false on first use, so a check that skips work when the value is
        /// unchanged still runs the first time.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _LastLocalScriptEval;

        /// <summary>
        /// A LayoutControl positions each control it hosts through a LayoutControlItem inside a
        /// tree of LayoutControlGroups. To move or resize a hosted control you change its item in
        /// the layout tree; setting the control's Location or Size directly is overridden by the
        /// layout.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// A BindingSource sits between a data object and the controls bound to it, so replacing
        /// its DataSource rebinds all those controls in one step instead of each being rebound
        /// separately.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource1;
        /// <summary>
        /// A GridControl draws its data through a view. WinExplorerView shows each row as a tile or
        /// icon instead of a table row, taking the text, description and image of each tile from
        /// the columns assigned in its ColumnSet.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.WinExplorer.WinExplorerView winExplorerView1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        /// <summary>
        /// Each item of an ImageComboBoxEdit pairs a value, a description and an image index.
        /// EditValue holds the selected item's value, not its description, so code that reads it
        /// compares against values.
        /// </summary>
        private DevExpress.XtraEditors.ImageComboBoxEdit imageComboBoxEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        /// <summary>
        /// An EmptySpaceItem only takes up space in the layout and hosts no control. Removing one
        /// lets neighbouring items grow into the space it held.
        /// </summary>
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        /// <summary>
        /// Once a SearchControl is given a Client such as a grid control, typing into it filters
        /// that client's rows with find-panel criteria. With no client assigned, the text it holds
        /// has no effect on any data.
        /// </summary>
        private DevExpress.XtraEditors.SearchControl searchControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        /// <summary>
        /// A RibbonPage shows RibbonPageGroups, and each group holds links to BarItems. One BarItem
        /// can be linked from several groups, and all its links share the same Caption, Enabled and
        /// Visibility state.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        /// <summary>
        /// A RibbonStatusBar shows links to items of the RibbonControl set in its Ribbon property,
        /// so its items come from that ribbon's Items collection.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage2;
        /// <summary>
        /// An AccordionControlElement of item style can show an AccordionContentContainer below its
        /// header when it is expanded. The three container, element and layout-control groups
        /// declared here follow that pairing: each container hosts its own LayoutControl.
        /// </summary>
        private DevExpress.XtraBars.Navigation.AccordionControl accordionControl1;
        private DevExpress.XtraBars.Navigation.AccordionContentContainer accordionContentContainer1;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElement1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        /// <summary>
        /// A LookUpEdit lists rows from its DataSource. Its EditValue holds the selected row's
        /// ValueMember field rather than the row itself, and it stays null when no row is chosen.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraBars.Navigation.AccordionContentContainer accordionContentContainer2;
        private DevExpress.XtraLayout.LayoutControl layoutControl3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElement2;
        private DevExpress.XtraBars.Navigation.AccordionContentContainer accordionContentContainer3;
        private DevExpress.XtraLayout.LayoutControl layoutControl4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup7;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElement3;
        /// <summary>
        /// A SplitterItem lets the user drag the boundary between the layout items on either side
        /// of it, resizing both at run time.
        /// </summary>
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        /// <summary>
        /// Clicking a SimpleButton raises Click. If its DialogResult is set and the form is shown
        /// modally, the click also closes the form with that result.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        /// <summary>
        /// A BarButtonItem raises ItemClick when pressed. A BarCheckItem also flips its Checked
        /// property on every click, so a handler that reads Checked sees the new state, not the old
        /// one.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarCheckItem barCheckItem1;
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        /// <summary>
        /// A PopupMenu shows its item links only when a call such as ShowPopup opens it at a screen
        /// point; declaring it puts nothing on screen.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        /// <summary>
        /// A BackstageViewControl is the full-window menu that a RibbonControl opens from its
        /// application button. Its tabs are BackstageViewTabItems whose content is a
        /// BackstageViewClientControl, here hosting its own LayoutControl.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl1;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl5;
        /// <summary>
        /// A ButtonEdit is a text box with buttons. Its ButtonClick event reports which button was
        /// pressed through e.Button, so one handler can serve several buttons by checking the
        /// button's index or kind.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit buttonEdit1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem1;
        /// <summary>
        /// FolderBrowserDialog.ShowDialog returns DialogResult.OK only when the user confirms a
        /// folder, and SelectedPath is meaningful only after that result.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        /// <summary>
        /// A LabelControl renders simple HTML tags in its Text only when AllowHtmlString is true;
        /// otherwise the tags appear literally.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        /// <summary>
        /// A CheckEdit's Checked is a bool, while its EditValue can hold other values. If
        /// Properties.AllowGrayed is true, a null EditValue shows the indeterminate state.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraBars.BarButtonItem barButtonItem6;
        private DevExpress.XtraBars.BarStaticItem barStaticItem3;
        private DevExpress.XtraBars.BarButtonItem barButtonItem7;
        private DevExpress.XtraBars.BarButtonItem barButtonItem8;
        private DevExpress.XtraBars.BarButtonItem barButtonItem9;
        private DevExpress.XtraBars.BarButtonItem barButtonItem10;
        private DevExpress.XtraBars.BarButtonItem barButtonItem11;
        private DevExpress.XtraBars.BarButtonItem barButtonItem12;
        private DevExpress.XtraEditors.CheckEdit checkEdit2;
        /// <summary>
        /// A RibbonForm treats just one RibbonControl, the one in its Ribbon property, as its
        /// title-bar ribbon; further RibbonControls are ordinary child controls. From here the same
        /// set of fields repeats under rising numbers: a RibbonControl, a BackstageViewControl with
        /// client controls, a LayoutControl holding a CheckEdit, LabelControl and ButtonEdit, a
        /// BackstageViewTabItem, a run of bar items, then a RibbonPage with three groups and a
        /// status bar.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl2;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl2;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl2;
        private DevExpress.XtraLayout.LayoutControl layoutControl6;
        /// <summary>
        /// Each of these three editors is placed by its own LayoutControlItem inside this set's
        /// LayoutControl, not by coordinates, so their order and size come from the layout tree.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit checkEdit3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem2;
        /// <summary>
        /// A BarItem belongs to the Items collection of a single RibbonControl. The bar items in
        /// this run can therefore be linked into pages of the ribbon declared at the head of this
        /// set, but not into another set's ribbon.
        /// </summary>
        private DevExpress.XtraBars.BarStaticItem barStaticItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem13;
        private DevExpress.XtraBars.BarCheckItem barCheckItem2;
        private DevExpress.XtraBars.BarStaticItem barStaticItem5;
        private DevExpress.XtraBars.BarButtonItem barButtonItem14;
        private DevExpress.XtraBars.BarButtonItem barButtonItem15;
        private DevExpress.XtraBars.BarButtonItem barButtonItem16;
        private DevExpress.XtraBars.BarButtonItem barButtonItem17;
        private DevExpress.XtraBars.BarButtonItem barButtonItem18;
        private DevExpress.XtraBars.BarStaticItem barStaticItem6;
        private DevExpress.XtraBars.BarButtonItem barButtonItem19;
        private DevExpress.XtraBars.BarButtonItem barButtonItem20;
        private DevExpress.XtraBars.BarButtonItem barButtonItem21;
        private DevExpress.XtraBars.BarButtonItem barButtonItem22;
        private DevExpress.XtraBars.BarButtonItem barButtonItem23;
        private DevExpress.XtraBars.BarButtonItem barButtonItem24;
        /// <summary>
        /// A RibbonPage shows its groups left to right in the order they appear in its Groups
        /// collection, so reordering that collection reorders these three groups on screen.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage3;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup4;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup5;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar2;
        /// <summary>
        /// A SimpleLabelItem is a layout item that draws only text, with no control behind it, so
        /// its caption is changed through its Text property rather than through a LabelControl.
        /// </summary>
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        /// <summary>
        /// A PictureEdit's SizeMode decides how an image larger or smaller than the control is
        /// shown. For example, Zoom scales a 400 by 200 image into a 100 by 100 box as 100 by 50
        /// and keeps the aspect ratio.
        /// </summary>
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        /// <summary>
        /// Second repeat of the ribbon and backstage set. It has its own BackstageViewControl, so
        /// opening the backstage of one ribbon does not open any other ribbon's backstage.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl3;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl3;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl3;
        private DevExpress.XtraLayout.LayoutControl layoutControl7;
        private DevExpress.XtraEditors.CheckEdit checkEdit4;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        /// <summary>
        /// The tab selected in a BackstageViewControl decides which client control is shown; only
        /// one tab of a given backstage is selected at a time.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem3;
        private DevExpress.XtraBars.BarStaticItem barStaticItem7;
        private DevExpress.XtraBars.BarButtonItem barButtonItem25;
        private DevExpress.XtraBars.BarCheckItem barCheckItem3;
        private DevExpress.XtraBars.BarStaticItem barStaticItem8;
        private DevExpress.XtraBars.BarButtonItem barButtonItem26;
        private DevExpress.XtraBars.BarButtonItem barButtonItem27;
        private DevExpress.XtraBars.BarButtonItem barButtonItem28;
        private DevExpress.XtraBars.BarButtonItem barButtonItem29;
        private DevExpress.XtraBars.BarButtonItem barButtonItem30;
        private DevExpress.XtraBars.BarStaticItem barStaticItem9;
        private DevExpress.XtraBars.BarButtonItem barButtonItem31;
        private DevExpress.XtraBars.BarButtonItem barButtonItem32;
        private DevExpress.XtraBars.BarButtonItem barButtonItem33;
        private DevExpress.XtraBars.BarButtonItem barButtonItem34;
        private DevExpress.XtraBars.BarButtonItem barButtonItem35;
        private DevExpress.XtraBars.BarButtonItem barButtonItem36;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage4;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup6;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup7;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup8;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar3;
        /// <summary>
        /// Third repeat of the set. Because its controls are separate objects, changing a property
        /// on one set's CheckEdit or ButtonEdit has no effect on the same-numbered position in
        /// another set.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl4;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl4;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl4;
        private DevExpress.XtraLayout.LayoutControl layoutControl8;
        private DevExpress.XtraEditors.CheckEdit checkEdit5;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup14;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup15;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem4;
        private DevExpress.XtraBars.BarStaticItem barStaticItem10;
        private DevExpress.XtraBars.BarButtonItem barButtonItem37;
        private DevExpress.XtraBars.BarCheckItem barCheckItem4;
        private DevExpress.XtraBars.BarStaticItem barStaticItem11;
        private DevExpress.XtraBars.BarButtonItem barButtonItem38;
        private DevExpress.XtraBars.BarButtonItem barButtonItem39;
        private DevExpress.XtraBars.BarButtonItem barButtonItem40;
        private DevExpress.XtraBars.BarButtonItem barButtonItem41;
        private DevExpress.XtraBars.BarButtonItem barButtonItem42;
        private DevExpress.XtraBars.BarStaticItem barStaticItem12;
        private DevExpress.XtraBars.BarButtonItem barButtonItem43;
        private DevExpress.XtraBars.BarButtonItem barButtonItem44;
        private DevExpress.XtraBars.BarButtonItem barButtonItem45;
        private DevExpress.XtraBars.BarButtonItem barButtonItem46;
        private DevExpress.XtraBars.BarButtonItem barButtonItem47;
        private DevExpress.XtraBars.BarButtonItem barButtonItem48;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage5;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup9;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup10;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup11;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar4;
        /// <summary>
        /// This client control comes before the next RibbonControl and hosts its own LayoutControl
        /// with a label and a picture, so a second backstage tab in the earlier set can show
        /// content apart from the CheckEdit and ButtonEdit page.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl5;
        private DevExpress.XtraLayout.LayoutControl layoutControl9;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup16;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem12;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.PictureEdit pictureEdit2;
        /// <summary>
        /// This repeat adds a ToggleSwitch to its backstage layout. A ToggleSwitch's IsOn mirrors a
        /// boolean EditValue, so code can read either one to get its state.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl5;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl5;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl6;
        private DevExpress.XtraLayout.LayoutControl layoutControl10;
        private DevExpress.XtraEditors.ToggleSwitch toggleSwitch1;
        private DevExpress.XtraEditors.CheckEdit checkEdit6;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit5;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup17;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem13;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem14;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup18;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem24;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem15;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem25;
        /// <summary>
        /// A second client control for this backstage, with its own LayoutControl. The two
        /// BackstageViewTabItems declared after it can each point at one of the two client
        /// controls.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl7;
        private DevExpress.XtraLayout.LayoutControl layoutControl11;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup19;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem16;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem6;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem7;
        private DevExpress.XtraBars.BarStaticItem barStaticItem13;
        private DevExpress.XtraBars.BarButtonItem barButtonItem49;
        private DevExpress.XtraBars.BarCheckItem barCheckItem5;
        private DevExpress.XtraBars.BarStaticItem barStaticItem14;
        private DevExpress.XtraBars.BarButtonItem barButtonItem50;
        private DevExpress.XtraBars.BarButtonItem barButtonItem51;
        private DevExpress.XtraBars.BarButtonItem barButtonItem52;
        private DevExpress.XtraBars.BarButtonItem barButtonItem53;
        private DevExpress.XtraBars.BarButtonItem barButtonItem54;
        private DevExpress.XtraBars.BarStaticItem barStaticItem15;
        private DevExpress.XtraBars.BarButtonItem barButtonItem55;
        private DevExpress.XtraBars.BarButtonItem barButtonItem56;
        private DevExpress.XtraBars.BarButtonItem barButtonItem57;
        private DevExpress.XtraBars.BarButtonItem barButtonItem58;
        private DevExpress.XtraBars.BarButtonItem barButtonItem59;
        private DevExpress.XtraBars.BarButtonItem barButtonItem60;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage6;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup12;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup13;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup14;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar5;
        /// <summary>
        /// These layout items and the LookUpEdit below belong to whichever LayoutControl adds them.
        /// A LayoutControlItem can host only one control at a time, so each lookup, label or
        /// rich-edit control needs its own item.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem26;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem29;
        /// <summary>
        /// A RichEditControl holds a full document. Text, RtfText and HtmlText give views of the
        /// same content, and edits made through its Document API are best grouped between
        /// BeginUpdate and EndUpdate so the control redraws once rather than after every change.
        /// </summary>
        private DevExpress.XtraRichEdit.RichEditControl richEditControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem30;
        private DevExpress.XtraEditors.SimpleButton simpleButton3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem31;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem17;
        /// <summary>
        /// A fourth accordion element and container pair. The container's controls are shown only
        /// while its element is expanded, so code that reads them works the same whether or not
        /// they are visible.
        /// </summary>
        private DevExpress.XtraBars.Navigation.AccordionContentContainer accordionContentContainer4;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElement4;
        /// <summary>
        /// Repeat with a PictureEdit and a LookUpEdit added to the backstage layout. The
        /// LookUpEdit's EditValue follows the same ValueMember rule as the other lookups.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl6;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl6;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl8;
        private DevExpress.XtraLayout.LayoutControl layoutControl12;
        private DevExpress.XtraEditors.PictureEdit pictureEdit3;
        private DevExpress.XtraEditors.CheckEdit checkEdit7;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit6;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup20;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem32;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem18;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem19;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem33;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup21;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem34;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem35;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem20;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem36;
        /// <summary>
        /// This client control hosts a button, a RichEditControl, two labels and a picture in its
        /// own LayoutControl, so sizing this backstage page depends on that layout rather than on
        /// the client control's own size.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl9;
        private DevExpress.XtraLayout.LayoutControl layoutControl13;
        private DevExpress.XtraEditors.SimpleButton simpleButton4;
        private DevExpress.XtraRichEdit.RichEditControl richEditControl2;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.PictureEdit pictureEdit4;
        /// <summary>
        /// Another repeat that includes a ToggleSwitch, followed by a second client control and two
        /// tab items, in the same shape as the set with toggleSwitch1.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl7;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl7;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl10;
        private DevExpress.XtraLayout.LayoutControl layoutControl14;
        private DevExpress.XtraEditors.ToggleSwitch toggleSwitch2;
        private DevExpress.XtraEditors.CheckEdit checkEdit8;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit7;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup22;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem37;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem21;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem22;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem38;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup23;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem39;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem23;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem40;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl11;
        private DevExpress.XtraLayout.LayoutControl layoutControl15;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup24;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem24;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem8;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem9;
        private DevExpress.XtraBars.BarStaticItem barStaticItem16;
        private DevExpress.XtraBars.BarButtonItem barButtonItem61;
        private DevExpress.XtraBars.BarCheckItem barCheckItem6;
        private DevExpress.XtraBars.BarStaticItem barStaticItem17;
        private DevExpress.XtraBars.BarButtonItem barButtonItem62;
        private DevExpress.XtraBars.BarButtonItem barButtonItem63;
        private DevExpress.XtraBars.BarButtonItem barButtonItem64;
        private DevExpress.XtraBars.BarButtonItem barButtonItem65;
        private DevExpress.XtraBars.BarButtonItem barButtonItem66;
        private DevExpress.XtraBars.BarStaticItem barStaticItem18;
        private DevExpress.XtraBars.BarButtonItem barButtonItem67;
        private DevExpress.XtraBars.BarButtonItem barButtonItem68;
        private DevExpress.XtraBars.BarButtonItem barButtonItem69;
        private DevExpress.XtraBars.BarButtonItem barButtonItem70;
        private DevExpress.XtraBars.BarButtonItem barButtonItem71;
        private DevExpress.XtraBars.BarButtonItem barButtonItem72;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage7;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup15;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup16;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup17;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar6;
        /// <summary>
        /// These groups, items and empty spaces arrange a layout declared earlier. An
        /// EmptySpaceItem on each side of a row of items keeps that row centred when the window
        /// widens.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup25;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem25;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem41;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem42;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem43;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem44;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem45;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem26;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem10;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem11;
        private DevExpress.XtraBars.BarStaticItem barStaticItem19;
        private DevExpress.XtraBars.BarButtonItem barButtonItem73;
        private DevExpress.XtraBars.BarCheckItem barCheckItem7;
        private DevExpress.XtraBars.BarStaticItem barStaticItem20;
        private DevExpress.XtraBars.BarButtonItem barButtonItem74;
        private DevExpress.XtraBars.BarButtonItem barButtonItem75;
        private DevExpress.XtraBars.BarButtonItem barButtonItem76;
        private DevExpress.XtraBars.BarButtonItem barButtonItem77;
        private DevExpress.XtraBars.BarButtonItem barButtonItem78;
        private DevExpress.XtraBars.BarStaticItem barStaticItem21;
        private DevExpress.XtraBars.BarButtonItem barButtonItem79;
        private DevExpress.XtraBars.BarButtonItem barButtonItem80;
        private DevExpress.XtraBars.BarButtonItem barButtonItem81;
        private DevExpress.XtraBars.BarButtonItem barButtonItem82;
        private DevExpress.XtraBars.BarButtonItem barButtonItem83;
        private DevExpress.XtraBars.BarButtonItem barButtonItem84;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage8;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup18;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup19;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup20;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar7;
        /// <summary>
        /// Repeat of the plain form of the set: a single client control with CheckEdit,
        /// LabelControl and ButtonEdit, one tab item, bar items, and a page with three groups.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl8;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl8;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl12;
        private DevExpress.XtraLayout.LayoutControl layoutControl16;
        private DevExpress.XtraEditors.CheckEdit checkEdit9;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit8;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup26;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem46;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem27;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem28;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem47;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup27;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem48;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem12;
        private DevExpress.XtraBars.BarStaticItem barStaticItem22;
        private DevExpress.XtraBars.BarButtonItem barButtonItem85;
        private DevExpress.XtraBars.BarCheckItem barCheckItem8;
        private DevExpress.XtraBars.BarStaticItem barStaticItem23;
        private DevExpress.XtraBars.BarButtonItem barButtonItem86;
        private DevExpress.XtraBars.BarButtonItem barButtonItem87;
        private DevExpress.XtraBars.BarButtonItem barButtonItem88;
        private DevExpress.XtraBars.BarButtonItem barButtonItem89;
        private DevExpress.XtraBars.BarButtonItem barButtonItem90;
        private DevExpress.XtraBars.BarStaticItem barStaticItem24;
        private DevExpress.XtraBars.BarButtonItem barButtonItem91;
        private DevExpress.XtraBars.BarButtonItem barButtonItem92;
        private DevExpress.XtraBars.BarButtonItem barButtonItem93;
        private DevExpress.XtraBars.BarButtonItem barButtonItem94;
        private DevExpress.XtraBars.BarButtonItem barButtonItem95;
        private DevExpress.XtraBars.BarButtonItem barButtonItem96;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage9;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup21;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup22;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup23;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar8;
        /// <summary>
        /// A further plain repeat. Its bar items sit in this set's ribbon's Items collection, so
        /// hiding an item here leaves same-numbered items in other sets unchanged.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl9;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl9;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl13;
        private DevExpress.XtraLayout.LayoutControl layoutControl17;
        private DevExpress.XtraEditors.CheckEdit checkEdit10;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit9;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup28;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem49;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem29;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem30;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem50;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup29;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem51;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem13;
        private DevExpress.XtraBars.BarStaticItem barStaticItem25;
        private DevExpress.XtraBars.BarButtonItem barButtonItem97;
        private DevExpress.XtraBars.BarCheckItem barCheckItem9;
        private DevExpress.XtraBars.BarStaticItem barStaticItem26;
        private DevExpress.XtraBars.BarButtonItem barButtonItem98;
        private DevExpress.XtraBars.BarButtonItem barButtonItem99;
        private DevExpress.XtraBars.BarButtonItem barButtonItem100;
        private DevExpress.XtraBars.BarButtonItem barButtonItem101;
        private DevExpress.XtraBars.BarButtonItem barButtonItem102;
        private DevExpress.XtraBars.BarStaticItem barStaticItem27;
        private DevExpress.XtraBars.BarButtonItem barButtonItem103;
        private DevExpress.XtraBars.BarButtonItem barButtonItem104;
        private DevExpress.XtraBars.BarButtonItem barButtonItem105;
        private DevExpress.XtraBars.BarButtonItem barButtonItem106;
        private DevExpress.XtraBars.BarButtonItem barButtonItem107;
        private DevExpress.XtraBars.BarButtonItem barButtonItem108;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage10;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup24;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup25;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup26;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar9;
        /// <summary>
        /// A further plain repeat. The RibbonStatusBar that ends this set shows links only from the
        /// ribbon named in its Ribbon property.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl10;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl10;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl14;
        private DevExpress.XtraLayout.LayoutControl layoutControl18;
        private DevExpress.XtraEditors.CheckEdit checkEdit11;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit10;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup30;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem52;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem31;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem32;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem53;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup31;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem54;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem14;
        private DevExpress.XtraBars.BarStaticItem barStaticItem28;
        private DevExpress.XtraBars.BarButtonItem barButtonItem109;
        private DevExpress.XtraBars.BarCheckItem barCheckItem10;
        private DevExpress.XtraBars.BarStaticItem barStaticItem29;
        private DevExpress.XtraBars.BarButtonItem barButtonItem110;
        private DevExpress.XtraBars.BarButtonItem barButtonItem111;
        private DevExpress.XtraBars.BarButtonItem barButtonItem112;
        private DevExpress.XtraBars.BarButtonItem barButtonItem113;
        private DevExpress.XtraBars.BarButtonItem barButtonItem114;
        private DevExpress.XtraBars.BarStaticItem barStaticItem30;
        private DevExpress.XtraBars.BarButtonItem barButtonItem115;
        private DevExpress.XtraBars.BarButtonItem barButtonItem116;
        private DevExpress.XtraBars.BarButtonItem barButtonItem117;
        private DevExpress.XtraBars.BarButtonItem barButtonItem118;
        private DevExpress.XtraBars.BarButtonItem barButtonItem119;
        private DevExpress.XtraBars.BarButtonItem barButtonItem120;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage11;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup27;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup28;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup29;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar10;
        /// <summary>
        /// A further plain repeat. A BarStaticItem in these runs shows text and raises ItemClick
        /// like other bar items, though it draws no button face.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl11;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl11;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl15;
        private DevExpress.XtraLayout.LayoutControl layoutControl19;
        private DevExpress.XtraEditors.CheckEdit checkEdit12;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit11;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup32;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem55;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem33;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem34;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem56;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup33;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem57;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem15;
        private DevExpress.XtraBars.BarStaticItem barStaticItem31;
        private DevExpress.XtraBars.BarButtonItem barButtonItem121;
        private DevExpress.XtraBars.BarCheckItem barCheckItem11;
        private DevExpress.XtraBars.BarStaticItem barStaticItem32;
        private DevExpress.XtraBars.BarButtonItem barButtonItem122;
        private DevExpress.XtraBars.BarButtonItem barButtonItem123;
        private DevExpress.XtraBars.BarButtonItem barButtonItem124;
        private DevExpress.XtraBars.BarButtonItem barButtonItem125;
        private DevExpress.XtraBars.BarButtonItem barButtonItem126;
        private DevExpress.XtraBars.BarStaticItem barStaticItem33;
        private DevExpress.XtraBars.BarButtonItem barButtonItem127;
        private DevExpress.XtraBars.BarButtonItem barButtonItem128;
        private DevExpress.XtraBars.BarButtonItem barButtonItem129;
        private DevExpress.XtraBars.BarButtonItem barButtonItem130;
        private DevExpress.XtraBars.BarButtonItem barButtonItem131;
        private DevExpress.XtraBars.BarButtonItem barButtonItem132;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage12;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup30;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup31;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup32;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar11;
        /// <summary>
        /// A further plain repeat. Its BackstageViewControl opens from this set's own ribbon.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl12;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl12;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl16;
        private DevExpress.XtraLayout.LayoutControl layoutControl20;
        private DevExpress.XtraEditors.CheckEdit checkEdit13;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit12;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup34;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem58;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem35;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem36;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem59;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup35;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem60;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem16;
        private DevExpress.XtraBars.BarStaticItem barStaticItem34;
        private DevExpress.XtraBars.BarButtonItem barButtonItem133;
        private DevExpress.XtraBars.BarCheckItem barCheckItem12;
        private DevExpress.XtraBars.BarStaticItem barStaticItem35;
        private DevExpress.XtraBars.BarButtonItem barButtonItem134;
        private DevExpress.XtraBars.BarButtonItem barButtonItem135;
        private DevExpress.XtraBars.BarButtonItem barButtonItem136;
        private DevExpress.XtraBars.BarButtonItem barButtonItem137;
        private DevExpress.XtraBars.BarButtonItem barButtonItem138;
        private DevExpress.XtraBars.BarStaticItem barStaticItem36;
        private DevExpress.XtraBars.BarButtonItem barButtonItem139;
        private DevExpress.XtraBars.BarButtonItem barButtonItem140;
        private DevExpress.XtraBars.BarButtonItem barButtonItem141;
        private DevExpress.XtraBars.BarButtonItem barButtonItem142;
        private DevExpress.XtraBars.BarButtonItem barButtonItem143;
        private DevExpress.XtraBars.BarButtonItem barButtonItem144;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage13;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup33;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup34;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup35;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar12;
        /// <summary>
        /// A further plain repeat. The three RibbonPageGroups of its page show their captions below
        /// their items, so an empty group still takes up a captioned slot on the page.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl13;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl13;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl17;
        private DevExpress.XtraLayout.LayoutControl layoutControl21;
        private DevExpress.XtraEditors.CheckEdit checkEdit14;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit13;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup36;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem61;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem37;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem38;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem62;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup37;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem63;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem17;
        private DevExpress.XtraBars.BarStaticItem barStaticItem37;
        private DevExpress.XtraBars.BarButtonItem barButtonItem145;
        private DevExpress.XtraBars.BarCheckItem barCheckItem13;
        private DevExpress.XtraBars.BarStaticItem barStaticItem38;
        private DevExpress.XtraBars.BarButtonItem barButtonItem146;
        private DevExpress.XtraBars.BarButtonItem barButtonItem147;
        private DevExpress.XtraBars.BarButtonItem barButtonItem148;
        private DevExpress.XtraBars.BarButtonItem barButtonItem149;
        private DevExpress.XtraBars.BarButtonItem barButtonItem150;
        private DevExpress.XtraBars.BarStaticItem barStaticItem39;
        private DevExpress.XtraBars.BarButtonItem barButtonItem151;
        private DevExpress.XtraBars.BarButtonItem barButtonItem152;
        private DevExpress.XtraBars.BarButtonItem barButtonItem153;
        private DevExpress.XtraBars.BarButtonItem barButtonItem154;
        private DevExpress.XtraBars.BarButtonItem barButtonItem155;
        private DevExpress.XtraBars.BarButtonItem barButtonItem156;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage14;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup36;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup37;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup38;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar13;
        /// <summary>
        /// A SplashScreenManager shows splash screens and wait forms on a separate thread, so they
        /// keep animating while the UI thread is busy. ShowWaitForm and CloseWaitForm have to be
        /// called in pairs.
        /// </summary>
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        /// <summary>
        /// A LayoutControl with two CheckEdits, declared outside the repeated ribbon sets. Where it
        /// sits depends on the parent it is added to, not on the order of these declarations.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControl layoutControl22;
        private DevExpress.XtraEditors.CheckEdit checkEdit15;
        private DevExpress.XtraEditors.CheckEdit checkEdit16;
        /// <summary>
        /// Repeat of the plain set. Field order in a class has no effect on tab order or z-order;
        /// those come from the TabIndex values and the order controls are added to their parent.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl14;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl14;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl18;
        private DevExpress.XtraLayout.LayoutControl layoutControl23;
        private DevExpress.XtraEditors.CheckEdit checkEdit17;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit14;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup38;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem64;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem39;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem40;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem65;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup39;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem66;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem18;
        private DevExpress.XtraBars.BarStaticItem barStaticItem40;
        private DevExpress.XtraBars.BarButtonItem barButtonItem157;
        private DevExpress.XtraBars.BarCheckItem barCheckItem14;
        private DevExpress.XtraBars.BarStaticItem barStaticItem41;
        private DevExpress.XtraBars.BarButtonItem barButtonItem158;
        private DevExpress.XtraBars.BarButtonItem barButtonItem159;
        private DevExpress.XtraBars.BarButtonItem barButtonItem160;
        private DevExpress.XtraBars.BarButtonItem barButtonItem161;
        private DevExpress.XtraBars.BarButtonItem barButtonItem162;
        private DevExpress.XtraBars.BarStaticItem barStaticItem42;
        private DevExpress.XtraBars.BarButtonItem barButtonItem163;
        private DevExpress.XtraBars.BarButtonItem barButtonItem164;
        private DevExpress.XtraBars.BarButtonItem barButtonItem165;
        private DevExpress.XtraBars.BarButtonItem barButtonItem166;
        private DevExpress.XtraBars.BarButtonItem barButtonItem167;
        private DevExpress.XtraBars.BarButtonItem barButtonItem168;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage15;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup39;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup40;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup41;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar14;
        /// <summary>
        /// A LookUpEdit placed among two LayoutControlGroups and three SimpleLabelItems. The label
        /// items supply caption text beside the lookup, since a SimpleLabelItem hosts no control.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup40;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup41;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem67;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem68;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem69;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem4;
        /// <summary>
        /// Repeat with a PictureEdit and a LookUpEdit in the backstage layout, then a second client
        /// control holding a button, a RichEditControl, two labels and a picture, as in the earlier
        /// set of that shape.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl15;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl15;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl19;
        private DevExpress.XtraLayout.LayoutControl layoutControl24;
        private DevExpress.XtraEditors.PictureEdit pictureEdit5;
        private DevExpress.XtraEditors.CheckEdit checkEdit18;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit15;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit5;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup42;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem70;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem41;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem42;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem71;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup43;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem72;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem73;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem43;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem74;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl20;
        private DevExpress.XtraLayout.LayoutControl layoutControl25;
        private DevExpress.XtraEditors.SimpleButton simpleButton5;
        private DevExpress.XtraRichEdit.RichEditControl richEditControl3;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.PictureEdit pictureEdit6;
        /// <summary>
        /// Repeat with a ToggleSwitch, then a second client control, then two tab items, the same
        /// shape as the earlier ToggleSwitch sets.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl16;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl16;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl21;
        private DevExpress.XtraLayout.LayoutControl layoutControl26;
        private DevExpress.XtraEditors.ToggleSwitch toggleSwitch3;
        private DevExpress.XtraEditors.CheckEdit checkEdit19;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit16;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup44;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem75;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem44;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem45;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem76;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup45;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem77;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem46;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem78;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl22;
        private DevExpress.XtraLayout.LayoutControl layoutControl27;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup46;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem47;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem19;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem20;
        private DevExpress.XtraBars.BarStaticItem barStaticItem43;
        private DevExpress.XtraBars.BarButtonItem barButtonItem169;
        private DevExpress.XtraBars.BarCheckItem barCheckItem15;
        private DevExpress.XtraBars.BarStaticItem barStaticItem44;
        private DevExpress.XtraBars.BarButtonItem barButtonItem170;
        private DevExpress.XtraBars.BarButtonItem barButtonItem171;
        private DevExpress.XtraBars.BarButtonItem barButtonItem172;
        private DevExpress.XtraBars.BarButtonItem barButtonItem173;
        private DevExpress.XtraBars.BarButtonItem barButtonItem174;
        private DevExpress.XtraBars.BarStaticItem barStaticItem45;
        private DevExpress.XtraBars.BarButtonItem barButtonItem175;
        private DevExpress.XtraBars.BarButtonItem barButtonItem176;
        private DevExpress.XtraBars.BarButtonItem barButtonItem177;
        private DevExpress.XtraBars.BarButtonItem barButtonItem178;
        private DevExpress.XtraBars.BarButtonItem barButtonItem179;
        private DevExpress.XtraBars.BarButtonItem barButtonItem180;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage16;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup42;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup43;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup44;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar15;
        /// <summary>
        /// Groups, items and empty space arranging a layout declared earlier. The two
        /// EmptySpaceItems take up leftover space, which keeps the five items between them at their
        /// set sizes.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup47;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem48;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem79;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem80;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem81;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem82;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem83;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem49;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem21;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem22;
        private DevExpress.XtraBars.BarStaticItem barStaticItem46;
        private DevExpress.XtraBars.BarButtonItem barButtonItem181;
        private DevExpress.XtraBars.BarCheckItem barCheckItem16;
        private DevExpress.XtraBars.BarStaticItem barStaticItem47;
        private DevExpress.XtraBars.BarButtonItem barButtonItem182;
        private DevExpress.XtraBars.BarButtonItem barButtonItem183;
        private DevExpress.XtraBars.BarButtonItem barButtonItem184;
        private DevExpress.XtraBars.BarButtonItem barButtonItem185;
        private DevExpress.XtraBars.BarButtonItem barButtonItem186;
        private DevExpress.XtraBars.BarStaticItem barStaticItem48;
        private DevExpress.XtraBars.BarButtonItem barButtonItem187;
        private DevExpress.XtraBars.BarButtonItem barButtonItem188;
        private DevExpress.XtraBars.BarButtonItem barButtonItem189;
        private DevExpress.XtraBars.BarButtonItem barButtonItem190;
        private DevExpress.XtraBars.BarButtonItem barButtonItem191;
        private DevExpress.XtraBars.BarButtonItem barButtonItem192;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage17;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup45;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup46;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup47;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar16;
        /// <summary>
        /// Another plain repeat: ribbon, backstage with one client control, CheckEdit, LabelControl
        /// and ButtonEdit, one tab item, bar items, and a page with three groups and a status bar.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl17;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl17;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl23;
        private DevExpress.XtraLayout.LayoutControl layoutControl28;
        private DevExpress.XtraEditors.CheckEdit checkEdit20;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit17;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup48;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem84;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem50;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem51;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem85;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup49;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem86;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem23;
        private DevExpress.XtraBars.BarStaticItem barStaticItem49;
        private DevExpress.XtraBars.BarButtonItem barButtonItem193;
        private DevExpress.XtraBars.BarCheckItem barCheckItem17;
        private DevExpress.XtraBars.BarStaticItem barStaticItem50;
        private DevExpress.XtraBars.BarButtonItem barButtonItem194;
        private DevExpress.XtraBars.BarButtonItem barButtonItem195;
        private DevExpress.XtraBars.BarButtonItem barButtonItem196;
        private DevExpress.XtraBars.BarButtonItem barButtonItem197;
        private DevExpress.XtraBars.BarButtonItem barButtonItem198;
        private DevExpress.XtraBars.BarStaticItem barStaticItem51;
        private DevExpress.XtraBars.BarButtonItem barButtonItem199;
        private DevExpress.XtraBars.BarButtonItem barButtonItem200;
        private DevExpress.XtraBars.BarButtonItem barButtonItem201;
        private DevExpress.XtraBars.BarButtonItem barButtonItem202;
        private DevExpress.XtraBars.BarButtonItem barButtonItem203;
        private DevExpress.XtraBars.BarButtonItem barButtonItem204;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage18;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup48;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup49;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup50;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar17;
        /// <summary>
        /// Another plain repeat. The BarCheckItem in this run keeps its own Checked state, apart
        /// from the check items in other sets.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl18;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl18;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl24;
        private DevExpress.XtraLayout.LayoutControl layoutControl29;
        private DevExpress.XtraEditors.CheckEdit checkEdit21;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit18;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup50;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem87;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem52;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem53;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem88;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup51;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem89;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem24;
        private DevExpress.XtraBars.BarStaticItem barStaticItem52;
        private DevExpress.XtraBars.BarButtonItem barButtonItem205;
        private DevExpress.XtraBars.BarCheckItem barCheckItem18;
        private DevExpress.XtraBars.BarStaticItem barStaticItem53;
        private DevExpress.XtraBars.BarButtonItem barButtonItem206;
        private DevExpress.XtraBars.BarButtonItem barButtonItem207;
        private DevExpress.XtraBars.BarButtonItem barButtonItem208;
        private DevExpress.XtraBars.BarButtonItem barButtonItem209;
        private DevExpress.XtraBars.BarButtonItem barButtonItem210;
        private DevExpress.XtraBars.BarStaticItem barStaticItem54;
        private DevExpress.XtraBars.BarButtonItem barButtonItem211;
        private DevExpress.XtraBars.BarButtonItem barButtonItem212;
        private DevExpress.XtraBars.BarButtonItem barButtonItem213;
        private DevExpress.XtraBars.BarButtonItem barButtonItem214;
        private DevExpress.XtraBars.BarButtonItem barButtonItem215;
        private DevExpress.XtraBars.BarButtonItem barButtonItem216;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage19;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup51;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup52;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup53;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar18;
        /// <summary>
        /// A standalone CheckEdit declared just before the next set, as checkEdit24, 26 and 28 are
        /// before theirs. Its value is its own and is not tied to the CheckEdit inside the
        /// following backstage.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit checkEdit22;
        /// <summary>
        /// Another plain repeat of the ribbon and backstage set.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl19;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl19;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl25;
        private DevExpress.XtraLayout.LayoutControl layoutControl30;
        private DevExpress.XtraEditors.CheckEdit checkEdit23;
        private DevExpress.XtraEditors.LabelControl labelControl25;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit19;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup52;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem90;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem54;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem55;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem91;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup53;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem92;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem25;
        private DevExpress.XtraBars.BarStaticItem barStaticItem55;
        private DevExpress.XtraBars.BarButtonItem barButtonItem217;
        private DevExpress.XtraBars.BarCheckItem barCheckItem19;
        private DevExpress.XtraBars.BarStaticItem barStaticItem56;
        private DevExpress.XtraBars.BarButtonItem barButtonItem218;
        private DevExpress.XtraBars.BarButtonItem barButtonItem219;
        private DevExpress.XtraBars.BarButtonItem barButtonItem220;
        private DevExpress.XtraBars.BarButtonItem barButtonItem221;
        private DevExpress.XtraBars.BarButtonItem barButtonItem222;
        private DevExpress.XtraBars.BarStaticItem barStaticItem57;
        private DevExpress.XtraBars.BarButtonItem barButtonItem223;
        private DevExpress.XtraBars.BarButtonItem barButtonItem224;
        private DevExpress.XtraBars.BarButtonItem barButtonItem225;
        private DevExpress.XtraBars.BarButtonItem barButtonItem226;
        private DevExpress.XtraBars.BarButtonItem barButtonItem227;
        private DevExpress.XtraBars.BarButtonItem barButtonItem228;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage20;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup54;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup55;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup56;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar19;
        /// <summary>
        /// Standalone CheckEdit before the next set. With AllowGrayed off, a null EditValue shows
        /// as unchecked.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit checkEdit24;
        /// <summary>
        /// Another plain repeat of the ribbon and backstage set.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl20;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl20;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl26;
        private DevExpress.XtraLayout.LayoutControl layoutControl31;
        private DevExpress.XtraEditors.CheckEdit checkEdit25;
        private DevExpress.XtraEditors.LabelControl labelControl26;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit20;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup54;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem93;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem56;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem57;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem94;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup55;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem95;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem26;
        private DevExpress.XtraBars.BarStaticItem barStaticItem58;
        private DevExpress.XtraBars.BarButtonItem barButtonItem229;
        private DevExpress.XtraBars.BarCheckItem barCheckItem20;
        private DevExpress.XtraBars.BarStaticItem barStaticItem59;
        private DevExpress.XtraBars.BarButtonItem barButtonItem230;
        private DevExpress.XtraBars.BarButtonItem barButtonItem231;
        private DevExpress.XtraBars.BarButtonItem barButtonItem232;
        private DevExpress.XtraBars.BarButtonItem barButtonItem233;
        private DevExpress.XtraBars.BarButtonItem barButtonItem234;
        private DevExpress.XtraBars.BarStaticItem barStaticItem60;
        private DevExpress.XtraBars.BarButtonItem barButtonItem235;
        private DevExpress.XtraBars.BarButtonItem barButtonItem236;
        private DevExpress.XtraBars.BarButtonItem barButtonItem237;
        private DevExpress.XtraBars.BarButtonItem barButtonItem238;
        private DevExpress.XtraBars.BarButtonItem barButtonItem239;
        private DevExpress.XtraBars.BarButtonItem barButtonItem240;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage21;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup57;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup58;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup59;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar20;
        /// <summary>
        /// Standalone CheckEdit before the next set. Its CheckedChanged event fires whether the
        /// user clicks it or code sets Checked, so handlers cannot tell the two apart by the event
        /// alone.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit checkEdit26;
        /// <summary>
        /// Another plain repeat of the ribbon and backstage set.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl21;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl21;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl27;
        private DevExpress.XtraLayout.LayoutControl layoutControl32;
        private DevExpress.XtraEditors.CheckEdit checkEdit27;
        private DevExpress.XtraEditors.LabelControl labelControl27;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit21;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup56;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem96;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem58;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem59;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem97;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup57;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem98;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem27;
        private DevExpress.XtraBars.BarStaticItem barStaticItem61;
        private DevExpress.XtraBars.BarButtonItem barButtonItem241;
        private DevExpress.XtraBars.BarCheckItem barCheckItem21;
        private DevExpress.XtraBars.BarStaticItem barStaticItem62;
        private DevExpress.XtraBars.BarButtonItem barButtonItem242;
        private DevExpress.XtraBars.BarButtonItem barButtonItem243;
        private DevExpress.XtraBars.BarButtonItem barButtonItem244;
        private DevExpress.XtraBars.BarButtonItem barButtonItem245;
        private DevExpress.XtraBars.BarButtonItem barButtonItem246;
        private DevExpress.XtraBars.BarStaticItem barStaticItem63;
        private DevExpress.XtraBars.BarButtonItem barButtonItem247;
        private DevExpress.XtraBars.BarButtonItem barButtonItem248;
        private DevExpress.XtraBars.BarButtonItem barButtonItem249;
        private DevExpress.XtraBars.BarButtonItem barButtonItem250;
        private DevExpress.XtraBars.BarButtonItem barButtonItem251;
        private DevExpress.XtraBars.BarButtonItem barButtonItem252;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage22;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup60;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup61;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup62;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar21;
        /// <summary>
        /// Standalone CheckEdit before the last repeat of the set.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit checkEdit28;
        /// <summary>
        /// Last repeat of the ribbon and backstage set. After its status bar, the fields return to
        /// single controls and layout items.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl22;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl22;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl28;
        private DevExpress.XtraLayout.LayoutControl layoutControl33;
        private DevExpress.XtraEditors.CheckEdit checkEdit29;
        private DevExpress.XtraEditors.LabelControl labelControl28;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit22;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup58;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem99;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem60;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem61;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem100;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup59;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem101;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem28;
        private DevExpress.XtraBars.BarStaticItem barStaticItem64;
        private DevExpress.XtraBars.BarButtonItem barButtonItem253;
        private DevExpress.XtraBars.BarCheckItem barCheckItem22;
        private DevExpress.XtraBars.BarStaticItem barStaticItem65;
        private DevExpress.XtraBars.BarButtonItem barButtonItem254;
        private DevExpress.XtraBars.BarButtonItem barButtonItem255;
        private DevExpress.XtraBars.BarButtonItem barButtonItem256;
        private DevExpress.XtraBars.BarButtonItem barButtonItem257;
        private DevExpress.XtraBars.BarButtonItem barButtonItem258;
        private DevExpress.XtraBars.BarStaticItem barStaticItem66;
        private DevExpress.XtraBars.BarButtonItem barButtonItem259;
        private DevExpress.XtraBars.BarButtonItem barButtonItem260;
        private DevExpress.XtraBars.BarButtonItem barButtonItem261;
        private DevExpress.XtraBars.BarButtonItem barButtonItem262;
        private DevExpress.XtraBars.BarButtonItem barButtonItem263;
        private DevExpress.XtraBars.BarButtonItem barButtonItem264;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage23;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup63;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup64;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup65;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar22;
        /// <summary>
        /// Four SimpleLabelItem and LayoutControlItem pairs. Each label item supplies a caption
        /// that sits beside the control hosted by the item after it.
        /// </summary>
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem102;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem103;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem104;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem105;
        /// <summary>
        /// Two LayoutControlGroups. A group whose GroupBordersVisible is false draws no frame or
        /// caption and only arranges its children.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup60;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup61;
        /// <summary>
        /// A HyperlinkLabelControl raises HyperlinkClick when a link in its text is clicked. The
        /// handler gets the link's target from the event arguments, so one control can carry
        /// several links.
        /// </summary>
        private DevExpress.XtraEditors.HyperlinkLabelControl hyperlinkLabelControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem106;
        /// <summary>
        /// ribbonControl1 is the one RibbonControl field declared public, so code outside the class
        /// can reach it, for example to add or merge items. Every other ribbon field is private and
        /// reachable only from inside the class.
        /// </summary>
        public DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem62;
        /// <summary>
        /// A SimpleLabelItem, a LookUpEdit and a CheckEdit that a layout places together as a
        /// caption, a list and a check box.
        /// </summary>
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem9;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit6;
        private DevExpress.XtraEditors.CheckEdit checkEdit30;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem107;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem108;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem11;
        /// <summary>
        /// A BarCheckItem and a BarButtonItem declared apart from the repeated sets, so they belong
        /// to whichever ribbon's Items collection they are added to.
        /// </summary>
        private DevExpress.XtraBars.BarCheckItem barCheckItem23;
        private DevExpress.XtraBars.BarButtonItem barButtonItem265;
        /// <summary>
        /// A RangeTrackBarControl has two thumbs, and its Value is a TrackBarRange. With thumbs
        /// dragged to 20 and 80, Value.Minimum is 20 and Value.Maximum is 80. The two SpinEdits
        /// declared next can show those ends as numbers.
        /// </summary>
        private DevExpress.XtraEditors.RangeTrackBarControl rangeTrackBarControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem109;
        /// <summary>
        /// A SpinEdit's Value is a decimal. When Properties.MinValue and MaxValue are both zero, no
        /// range limit is applied, so any number can be entered unless the limits are set.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit spinEdit1;
        private DevExpress.XtraEditors.SpinEdit spinEdit2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup62;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem110;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem111;
        /// <summary>
        /// Each LookUpEdit below comes with its own LayoutControlItem and a SimpleLabelItem, so
        /// each list has a caption and a slot of its own in the layout.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem112;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem12;
        private DevExpress.XtraEditors.CheckEdit checkEdit31;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem113;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem114;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem14;
        /// <summary>
        /// Two CheckEdits placed by the two layout items after them. Each item hosts exactly one of
        /// them.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit checkEdit32;
        private DevExpress.XtraEditors.CheckEdit checkEdit33;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem115;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem116;
        private DevExpress.XtraBars.BarButtonItem barButtonItem266;
        /// <summary>
        /// A Windows Forms Timer raises Tick on the UI thread, so a Tick handler can update
        /// controls without Invoke. It starts disabled with a 100 ms Interval unless these are set,
        /// and a Tick that runs longer than the interval delays later ticks rather than overlapping
        /// them.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// A ToolTipController sets how tooltips look and behave for the controls that reference
        /// it. Controls that do not reference it use the default tooltip behaviour.
        /// </summary>
        private DevExpress.Utils.ToolTipController toolTipController1;
        /// <summary>
        /// A BarEditItem shows its value through the repository item in its Edit property; here
        /// that can be the progress bar repository item below. With its default Minimum of 0 and
        /// Maximum of 100, an EditValue of 40 fills 40 percent of the bar.
        /// </summary>
        private DevExpress.XtraBars.BarEditItem barEditItem1;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem267;
        private DevExpress.XtraBars.BarButtonItem barButtonItem268;
        /// <summary>
        /// A BarAndDockingController holds look-and-feel and paint settings that several bar
        /// managers or ribbons can share, so changing it restyles all of them together.
        /// </summary>
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        /// <summary>
        /// A second AccordionControl, separate from accordionControl1. Its elements and their
        /// expanded state are its own.
        /// </summary>
        private DevExpress.XtraBars.Navigation.AccordionControl accordionControl2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem117;
        /// <summary>
        /// A FilteringUIContext builds filter editors from the properties of the data type it is
        /// given, and applies the chosen criteria to the control named as its client.
        /// </summary>
        private DevExpress.Utils.Filtering.FilteringUIContext filteringUIContext1;
        /// <summary>
        /// A BackstageViewManager shows a backstage view for a form or control that has no
        /// RibbonControl of its own.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.BackstageViewManager backstageViewManager1;
        /// <summary>
        /// A CheckEdit with a caption label and, below, LookUpEdits each paired with a layout item
        /// and a SimpleLabelItem caption. Each lookup's EditValue is null until a row is chosen.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit checkEdit34;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem15;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem118;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem119;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem16;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem120;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem17;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem121;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem18;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem122;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem19;
        /// <summary>
        /// A BarButtonItem and a PopupMenu. The menu appears only when opened, for example by
        /// ShowPopup or by a button whose DropDownControl points at it.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem barButtonItem269;
        private DevExpress.XtraBars.PopupMenu popupMenu2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem270;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem63;
        private DevExpress.XtraBars.BarButtonItem barButtonItem271;
        /// <summary>
        /// A CheckEdit added late in the layout through its own LayoutControlItem.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit checkEdit35;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem123;
        private DevExpress.XtraBars.BarButtonItem barButtonItem272;
        /// <summary>
        /// Four RadioGroups. The EditValue of each equals the Value of its selected item, and
        /// SelectedIndex is -1 while no item is selected, so code that indexes Properties.Items
        /// with SelectedIndex must check for -1 first.
        /// </summary>
        private DevExpress.XtraEditors.RadioGroup radioGroup1;
        private DevExpress.XtraEditors.RadioGroup radioGroup2;
        private DevExpress.XtraEditors.RadioGroup radioGroup3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup63;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem124;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem125;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem126;
        private DevExpress.XtraEditors.RadioGroup radioGroup4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem127;
        /// <summary>
        /// An HtmlTemplate pairs an HTML string with a CSS string, which DevExpress controls render
        /// for items that use the template. AxisHtmlTemplateCollection is public, so its templates
        /// can be read or replaced from outside the class.
        /// </summary>
        private DevExpress.Utils.Html.HtmlTemplate htmlTemplate1;
        public DevExpress.Utils.Html.HtmlTemplateCollection AxisHtmlTemplateCollection;
        /// <summary>
        /// A BarButtonItem and two SimpleButtons, each button placed by one of the two layout items
        /// that follow.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem barButtonItem273;
        private DevExpress.XtraEditors.SimpleButton simpleButton6;
        private DevExpress.XtraEditors.SimpleButton simpleButton7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem128;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem129;
        /// <summary>
        /// The last CheckEdit and SimpleLabelItem, placed through layoutControlItem130 like the
        /// other editors hosted in a LayoutControl.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit checkEdit36;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem20;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem130;
    }
}
