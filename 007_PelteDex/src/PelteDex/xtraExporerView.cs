/*
 * Holds the state of a DevExpress RibbonForm used inside a Revit add-in. Some values are static
 * and shared by every instance of the form: two Config objects, a Method value and a BindingList
 * of ProductNew items. Other state belongs to each form: the Revit command data, the current and
 * last shown product, a chosen path, a token, idle-event flags, and a thread-safe download queue
 * with a pause flag. The rest is a long list of DevExpress layout, ribbon, backstage, accordion,
 * grid and editor components. Reference-type fields start as null and bool fields as false until
 * assigned, and static values outlive any one form, so a value written by one instance is seen by
 * the next form opened.
 */
namespace PelteDex;

using Autodesk.Revit.UI;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.Utils;
using DevExpress.Utils.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Windows.Forms;

public partial class xtraExporerView : RibbonForm
{
    /// <summary>
    /// Static, so one Config object is shared by every instance of the form and by any code that
    /// can reach this public field; it stays null until assigned, and replacing it changes what
    /// every open form reads.
    /// </summary>
    public static Config OnlineConfig;

    /// <summary>
    /// A separate static field from OnlineConfig, so the two Config values can be held and replaced
    /// independently; it is also null until assigned.
    /// </summary>
    public static Config OfflineConfig;

    /// <summary>
    /// These unit labels are const, so the compiler copies their text into every place that uses
    /// them, including other assemblies; a changed value only reaches those callers once they are
    /// rebuilt.
    /// </summary>
    public const string STR_Automatic = "Automatic";

    /// <summary>
    /// Comparing a string to this constant with == is ordinal and case-sensitive, so a lower-case
    /// "metric" would not match it.
    /// </summary>
    public const string STR_Metric = "Metric";

    public const string STR_Imperial = "Imperial";

    /// <summary>
    /// A const field is implicitly static, so this label is read as xtraExporerView.STR_Both
    /// without needing an instance of the form.
    /// </summary>
    public const string STR_Both = "Both";

    /// <summary>
    /// Public and static, so any code can replace the shared Method value while a form is open; it
    /// is null until assigned.
    /// </summary>
    public static Method method;

    /// <summary>
    /// BindingList raises ListChanged on each add, remove or item replacement, which lets bound
    /// controls such as a BindingSource or grid refresh; the event fires synchronously on whichever
    /// thread made the change. Being static, one list serves every instance of the form and stays
    /// null until assigned.
    /// </summary>
    private static BindingList<ProductNew> productList;

    /// <summary>
    /// Revit's ExternalCommandData carries the running UIApplication and the active view for an
    /// external command; Revit API calls made through it are valid only inside a Revit API context,
    /// such as command execution or an API event handler.
    /// </summary>
    private ExternalCommandData commandData;

    /// <summary>
    /// Held separately from lastShownProduct; both are null until assigned, so reading their
    /// members needs a null check first.
    /// </summary>
    private ProductNew selectedProduct;

    private ProductNew lastShownProduct;

    /// <summary>
    /// Null until assigned; null and an empty string are different values, so a test written only
    /// as == null does not catch "".
    /// </summary>
    private string selectedPath;

    /// <summary>
    /// Public bool fields give no change notification, so code reading ApplicationIdleEnabled or
    /// IdleEventRunning sees only the value at the moment of the read; both start as false.
    /// </summary>
    public bool ApplicationIdleEnabled;

    public bool IdleEventRunning;

    /// <summary>
    /// An instance field, so each form holds its own Token, unlike the static Config fields; it is
    /// null until assigned.
    /// </summary>
    private Token token;

    /// <summary>
    /// LookUpEdit shows rows from its DataSource in a dropdown and reports the chosen row's
    /// ValueMember value through EditValue, not the displayed text.
    /// </summary>
    private LookUpEdit lookUpEdit1;

    /// <summary>
    /// ConcurrentQueue is first-in first-out and allows Enqueue and TryDequeue from several threads
    /// without outside locking. TryDequeue returns false rather than throwing when the queue is
    /// empty, and Count is only a snapshot that can change right after it is read. The field is
    /// null until a queue is constructed.
    /// </summary>
    private ConcurrentQueue<ProductNew> downloadQueue;

    /// <summary>
    /// Starts as false, so code that reads it before any assignment sees the queue as not paused.
    /// </summary>
    private bool downloadPaused;

    /// <summary>
    /// A System.ComponentModel.Container disposes every component added to it when it is itself
    /// disposed; non-control parts such as timers and tooltip controllers can be released this way.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// LayoutControl arranges its hosted controls through a tree of LayoutControlGroup and
    /// LayoutControlItem objects, where each item wraps one control and sizes it together with its
    /// caption.
    /// </summary>
    private LayoutControl layoutControl1;

    private LayoutControlGroup layoutControlGroup1;

    /// <summary>
    /// BindingSource sits between a data source and bound controls and tracks a current position;
    /// its Current property returns the row at that position, or null when the list is empty.
    /// </summary>
    private BindingSource bindingSource1;

    /// <summary>
    /// GridControl hosts one or more views over the same data; the WinExplorerView declared next
    /// draws rows as tiles or icons in the style of Windows Explorer instead of as a table.
    /// </summary>
    private DevExpress.XtraGrid.GridControl gridControl1;

    private DevExpress.XtraGrid.Views.WinExplorer.WinExplorerView winExplorerView1;

    private LayoutControlItem layoutControlItem1;

    /// <summary>
    /// ImageComboBoxEdit items pair a value with a caption and an image index; EditValue holds the
    /// chosen item's value, not its caption.
    /// </summary>
    private ImageComboBoxEdit imageComboBoxEdit1;

    private LayoutControlItem layoutControlItem2;

    /// <summary>
    /// EmptySpaceItem is a layout item with no control; it only takes up space, so neighbouring
    /// items keep their positions when the form is resized.
    /// </summary>
    private EmptySpaceItem emptySpaceItem1;

    /// <summary>
    /// A SearchControl can be bound to a client such as a grid through its Client property, and the
    /// text typed into it then filters that client's rows.
    /// </summary>
    private SearchControl searchControl1;

    private LayoutControlItem layoutControlItem3;

    /// <summary>
    /// A RibbonPage is one tab of a ribbon; its RibbonPageGroup objects hold the bar items shown on
    /// that tab, and a RibbonStatusBar shows items along the form's bottom edge.
    /// </summary>
    private RibbonPage ribbonPage1;

    private RibbonPageGroup ribbonPageGroup1;

    private RibbonPageGroup ribbonPageGroup2;

    private RibbonStatusBar ribbonStatusBar1;

    private RibbonPage ribbonPage2;

    /// <summary>
    /// AccordionControl shows expandable elements; an AccordionContentContainer attaches arbitrary
    /// controls, such as a LayoutControl, to an element so that they appear when the element is
    /// expanded.
    /// </summary>
    private AccordionControl accordionControl1;

    private AccordionContentContainer accordionContentContainer1;

    private LayoutControl layoutControl2;

    private LayoutControlGroup layoutControlGroup2;

    private AccordionControlElement accordionControlElement1;

    private LayoutControlItem layoutControlItem4;

    private LookUpEdit lookUpEdit2;

    private LayoutControlGroup layoutControlGroup3;

    private LayoutControlItem layoutControlItem5;

    private AccordionContentContainer accordionContentContainer2;

    private LayoutControl layoutControl3;

    private LayoutControlGroup layoutControlGroup4;

    private LayoutControlGroup layoutControlGroup5;

    private AccordionControlElement accordionControlElement2;

    private AccordionContentContainer accordionContentContainer3;

    private LayoutControl layoutControl4;

    private LayoutControlGroup layoutControlGroup6;

    private LayoutControlGroup layoutControlGroup7;

    private AccordionControlElement accordionControlElement3;

    /// <summary>
    /// SplitterItem lets the user drag the boundary between neighbouring layout items to resize
    /// them at run time.
    /// </summary>
    private SplitterItem splitterItem1;

    /// <summary>
    /// BarStaticItem shows text or an image in a bar or status bar and does not act as a button;
    /// BarButtonItem fields, by contrast, raise ItemClick when pressed.
    /// </summary>
    private BarStaticItem barStaticItem1;

    private SimpleButton simpleButton1;

    private LayoutControlItem layoutControlItem6;

    private EmptySpaceItem emptySpaceItem2;

    private BarButtonItem barButtonItem1;

    /// <summary>
    /// BarCheckItem keeps a Checked state that flips on each click and raises CheckedChanged when
    /// it changes.
    /// </summary>
    private BarCheckItem barCheckItem1;

    private BarStaticItem barStaticItem2;

    private BarButtonItem barButtonItem2;

    /// <summary>
    /// PopupMenu shows a set of bar items as a context menu when ShowPopup is called with a screen
    /// point.
    /// </summary>
    private PopupMenu popupMenu1;

    private BarButtonItem barButtonItem3;

    private BarButtonItem barButtonItem4;

    /// <summary>
    /// A BackstageViewControl is the full-window application menu of a ribbon; each
    /// BackstageViewTabItem opens one BackstageViewClientControl as its page.
    /// </summary>
    private BackstageViewControl backstageViewControl1;

    private BackstageViewClientControl backstageViewClientControl1;

    private LayoutControl layoutControl5;

    /// <summary>
    /// ButtonEdit is a text editor with embedded buttons that raise ButtonClick; which button was
    /// pressed is passed in the event arguments.
    /// </summary>
    private ButtonEdit buttonEdit1;

    private LayoutControlGroup layoutControlGroup8;

    private LayoutControlItem layoutControlItem7;

    private EmptySpaceItem emptySpaceItem3;

    private BackstageViewTabItem backstageViewTabItem1;

    /// <summary>
    /// FolderBrowserDialog.SelectedPath is meaningful only after ShowDialog returns
    /// DialogResult.OK; on Cancel it keeps whatever value it held before.
    /// </summary>
    private FolderBrowserDialog folderBrowserDialog1;

    private LabelControl labelControl1;

    private EmptySpaceItem emptySpaceItem4;

    private LayoutControlItem layoutControlItem8;

    /// <summary>
    /// CheckEdit exposes its state as the bool Checked and also as CheckState, which can be
    /// Indeterminate when grayed values are allowed.
    /// </summary>
    private CheckEdit checkEdit1;

    private LayoutControlGroup layoutControlGroup9;

    private LayoutControlItem layoutControlItem9;

    private BarButtonItem barButtonItem5;

    private SimpleButton simpleButton2;

    private LayoutControlItem layoutControlItem10;

    private BarButtonItem barButtonItem6;

    private BarStaticItem barStaticItem3;

    private BarButtonItem barButtonItem7;

    private BarButtonItem barButtonItem8;

    private BarButtonItem barButtonItem9;

    private BarButtonItem barButtonItem10;

    private BarButtonItem barButtonItem11;

    private BarButtonItem barButtonItem12;

    private CheckEdit checkEdit2;

    /// <summary>
    /// Second RibbonControl field. The fields from here to ribbonStatusBar2 form one set: a
    /// BackstageViewControl with one client control and one tab item, and a LayoutControl with a
    /// CheckEdit, a label and a ButtonEdit. After them come three static items, one check item and
    /// twelve button items, then a RibbonPage with three groups and a status bar.
    /// </summary>
    private RibbonControl ribbonControl2;

    private BackstageViewControl backstageViewControl2;

    private BackstageViewClientControl backstageViewClientControl2;

    private LayoutControl layoutControl6;

    private CheckEdit checkEdit3;

    private LabelControl labelControl2;

    private ButtonEdit buttonEdit2;

    private LayoutControlGroup layoutControlGroup10;

    private LayoutControlItem layoutControlItem11;

    private EmptySpaceItem emptySpaceItem5;

    private EmptySpaceItem emptySpaceItem6;

    private LayoutControlItem layoutControlItem12;

    private LayoutControlGroup layoutControlGroup11;

    private LayoutControlItem layoutControlItem13;

    private BackstageViewTabItem backstageViewTabItem2;

    private BarStaticItem barStaticItem4;

    private BarButtonItem barButtonItem13;

    private BarCheckItem barCheckItem2;

    private BarStaticItem barStaticItem5;

    private BarButtonItem barButtonItem14;

    private BarButtonItem barButtonItem15;

    private BarButtonItem barButtonItem16;

    private BarButtonItem barButtonItem17;

    private BarButtonItem barButtonItem18;

    private BarStaticItem barStaticItem6;

    private BarButtonItem barButtonItem19;

    private BarButtonItem barButtonItem20;

    private BarButtonItem barButtonItem21;

    private BarButtonItem barButtonItem22;

    private BarButtonItem barButtonItem23;

    private BarButtonItem barButtonItem24;

    private RibbonPage ribbonPage3;

    private RibbonPageGroup ribbonPageGroup3;

    private RibbonPageGroup ribbonPageGroup4;

    private RibbonPageGroup ribbonPageGroup5;

    private RibbonStatusBar ribbonStatusBar2;

    /// <summary>
    /// SimpleLabelItem is a layout item that shows only text and does not host a control.
    /// </summary>
    private SimpleLabelItem simpleLabelItem1;

    private LayoutControlItem layoutControlItem14;

    /// <summary>
    /// PictureEdit shows an image taken from its EditValue; Properties.SizeMode decides whether an
    /// image larger than the control is clipped, stretched or zoomed.
    /// </summary>
    private PictureEdit pictureEdit1;

    private LayoutControlItem layoutControlItem15;

    private EmptySpaceItem emptySpaceItem7;

    /// <summary>
    /// Third RibbonControl; this set has the same makeup as the one starting at ribbonControl2,
    /// with each component number continuing from where that set stopped.
    /// </summary>
    private RibbonControl ribbonControl3;

    private BackstageViewControl backstageViewControl3;

    private BackstageViewClientControl backstageViewClientControl3;

    private LayoutControl layoutControl7;

    private CheckEdit checkEdit4;

    private LabelControl labelControl3;

    private ButtonEdit buttonEdit3;

    private LayoutControlGroup layoutControlGroup12;

    private LayoutControlItem layoutControlItem16;

    private EmptySpaceItem emptySpaceItem8;

    private EmptySpaceItem emptySpaceItem9;

    private LayoutControlItem layoutControlItem17;

    private LayoutControlGroup layoutControlGroup13;

    private LayoutControlItem layoutControlItem18;

    private BackstageViewTabItem backstageViewTabItem3;

    private BarStaticItem barStaticItem7;

    private BarButtonItem barButtonItem25;

    private BarCheckItem barCheckItem3;

    private BarStaticItem barStaticItem8;

    private BarButtonItem barButtonItem26;

    private BarButtonItem barButtonItem27;

    private BarButtonItem barButtonItem28;

    private BarButtonItem barButtonItem29;

    private BarButtonItem barButtonItem30;

    private BarStaticItem barStaticItem9;

    private BarButtonItem barButtonItem31;

    private BarButtonItem barButtonItem32;

    private BarButtonItem barButtonItem33;

    private BarButtonItem barButtonItem34;

    private BarButtonItem barButtonItem35;

    private BarButtonItem barButtonItem36;

    private RibbonPage ribbonPage4;

    private RibbonPageGroup ribbonPageGroup6;

    private RibbonPageGroup ribbonPageGroup7;

    private RibbonPageGroup ribbonPageGroup8;

    private RibbonStatusBar ribbonStatusBar3;

    /// <summary>
    /// The ribbonControl4 set repeats the same makeup as the ribbonControl2 set: one backstage page
    /// with a CheckEdit, label and ButtonEdit, twelve button items, one check item, three static
    /// items, one page with three groups and a status bar.
    /// </summary>
    private RibbonControl ribbonControl4;

    private BackstageViewControl backstageViewControl4;

    private BackstageViewClientControl backstageViewClientControl4;

    private LayoutControl layoutControl8;

    private CheckEdit checkEdit5;

    private LabelControl labelControl4;

    private ButtonEdit buttonEdit4;

    private LayoutControlGroup layoutControlGroup14;

    private LayoutControlItem layoutControlItem19;

    private EmptySpaceItem emptySpaceItem10;

    private EmptySpaceItem emptySpaceItem11;

    private LayoutControlItem layoutControlItem20;

    private LayoutControlGroup layoutControlGroup15;

    private LayoutControlItem layoutControlItem21;

    private BackstageViewTabItem backstageViewTabItem4;

    private BarStaticItem barStaticItem10;

    private BarButtonItem barButtonItem37;

    private BarCheckItem barCheckItem4;

    private BarStaticItem barStaticItem11;

    private BarButtonItem barButtonItem38;

    private BarButtonItem barButtonItem39;

    private BarButtonItem barButtonItem40;

    private BarButtonItem barButtonItem41;

    private BarButtonItem barButtonItem42;

    private BarStaticItem barStaticItem12;

    private BarButtonItem barButtonItem43;

    private BarButtonItem barButtonItem44;

    private BarButtonItem barButtonItem45;

    private BarButtonItem barButtonItem46;

    private BarButtonItem barButtonItem47;

    private BarButtonItem barButtonItem48;

    private RibbonPage ribbonPage5;

    private RibbonPageGroup ribbonPageGroup9;

    private RibbonPageGroup ribbonPageGroup10;

    private RibbonPageGroup ribbonPageGroup11;

    private RibbonStatusBar ribbonStatusBar4;

    private BackstageViewClientControl backstageViewClientControl5;

    private LayoutControl layoutControl9;

    private LayoutControlGroup layoutControlGroup16;

    private BackstageViewTabItem backstageViewTabItem5;

    private EmptySpaceItem emptySpaceItem12;

    private LabelControl labelControl5;

    private PictureEdit pictureEdit2;

    /// <summary>
    /// The ribbonControl5 set differs from the earlier ones: its backstage view has two client
    /// controls and two tab items, and its first page adds a ToggleSwitch beside the CheckEdit,
    /// label and ButtonEdit.
    /// </summary>
    private RibbonControl ribbonControl5;

    private BackstageViewControl backstageViewControl5;

    private BackstageViewClientControl backstageViewClientControl6;

    private LayoutControl layoutControl10;

    /// <summary>
    /// ToggleSwitch keeps an on/off state in IsOn and raises Toggled when that state changes.
    /// </summary>
    private ToggleSwitch toggleSwitch1;

    private CheckEdit checkEdit6;

    private LabelControl labelControl6;

    private ButtonEdit buttonEdit5;

    private LayoutControlGroup layoutControlGroup17;

    private LayoutControlItem layoutControlItem22;

    private EmptySpaceItem emptySpaceItem13;

    private EmptySpaceItem emptySpaceItem14;

    private LayoutControlItem layoutControlItem23;

    private LayoutControlGroup layoutControlGroup18;

    private LayoutControlItem layoutControlItem24;

    private EmptySpaceItem emptySpaceItem15;

    private LayoutControlItem layoutControlItem25;

    private BackstageViewClientControl backstageViewClientControl7;

    private LayoutControl layoutControl11;

    private LayoutControlGroup layoutControlGroup19;

    private EmptySpaceItem emptySpaceItem16;

    private BackstageViewTabItem backstageViewTabItem6;

    private BackstageViewTabItem backstageViewTabItem7;

    private BarStaticItem barStaticItem13;

    private BarButtonItem barButtonItem49;

    private BarCheckItem barCheckItem5;

    private BarStaticItem barStaticItem14;

    private BarButtonItem barButtonItem50;

    private BarButtonItem barButtonItem51;

    private BarButtonItem barButtonItem52;

    private BarButtonItem barButtonItem53;

    private BarButtonItem barButtonItem54;

    private BarStaticItem barStaticItem15;

    private BarButtonItem barButtonItem55;

    private BarButtonItem barButtonItem56;

    private BarButtonItem barButtonItem57;

    private BarButtonItem barButtonItem58;

    private BarButtonItem barButtonItem59;

    private BarButtonItem barButtonItem60;

    private RibbonPage ribbonPage6;

    private RibbonPageGroup ribbonPageGroup12;

    private RibbonPageGroup ribbonPageGroup13;

    private RibbonPageGroup ribbonPageGroup14;

    private RibbonStatusBar ribbonStatusBar5;

    private LayoutControlItem layoutControlItem26;

    private LayoutControlItem layoutControlItem27;

    private LabelControl labelControl7;

    private LayoutControlItem layoutControlItem28;

    private LookUpEdit lookUpEdit3;

    private LayoutControlItem layoutControlItem29;

    /// <summary>
    /// RichEditControl edits formatted documents; its Document can be loaded from and saved to
    /// formats such as RTF and DOCX.
    /// </summary>
    private DevExpress.XtraRichEdit.RichEditControl richEditControl1;

    private LayoutControlItem layoutControlItem30;

    private SimpleButton simpleButton3;

    private LayoutControlItem layoutControlItem31;

    private EmptySpaceItem emptySpaceItem17;

    private AccordionContentContainer accordionContentContainer4;

    private AccordionControlElement accordionControlElement4;

    /// <summary>
    /// The backstage view of the ribbonControl6 set is declared with two client controls: one with
    /// a PictureEdit, CheckEdit, label, ButtonEdit and LookUpEdit, and one with a button, a
    /// RichEditControl, two labels and a PictureEdit.
    /// </summary>
    private RibbonControl ribbonControl6;

    private BackstageViewControl backstageViewControl6;

    private BackstageViewClientControl backstageViewClientControl8;

    private LayoutControl layoutControl12;

    private PictureEdit pictureEdit3;

    private CheckEdit checkEdit7;

    private LabelControl labelControl8;

    private ButtonEdit buttonEdit6;

    private LookUpEdit lookUpEdit4;

    private LayoutControlGroup layoutControlGroup20;

    private LayoutControlItem layoutControlItem32;

    private EmptySpaceItem emptySpaceItem18;

    private EmptySpaceItem emptySpaceItem19;

    private LayoutControlItem layoutControlItem33;

    private LayoutControlGroup layoutControlGroup21;

    private LayoutControlItem layoutControlItem34;

    private LayoutControlItem layoutControlItem35;

    private EmptySpaceItem emptySpaceItem20;

    private LayoutControlItem layoutControlItem36;

    private BackstageViewClientControl backstageViewClientControl9;

    private LayoutControl layoutControl13;

    private SimpleButton simpleButton4;

    private DevExpress.XtraRichEdit.RichEditControl richEditControl2;

    private LabelControl labelControl9;

    private LabelControl labelControl10;

    private PictureEdit pictureEdit4;

    /// <summary>
    /// The ribbonControl7 set has the same makeup as the ribbonControl5 set: two client controls,
    /// two tab items, and a ToggleSwitch on the first page.
    /// </summary>
    private RibbonControl ribbonControl7;

    private BackstageViewControl backstageViewControl7;

    private BackstageViewClientControl backstageViewClientControl10;

    private LayoutControl layoutControl14;

    private ToggleSwitch toggleSwitch2;

    private CheckEdit checkEdit8;

    private LabelControl labelControl11;

    private ButtonEdit buttonEdit7;

    private LayoutControlGroup layoutControlGroup22;

    private LayoutControlItem layoutControlItem37;

    private EmptySpaceItem emptySpaceItem21;

    private EmptySpaceItem emptySpaceItem22;

    private LayoutControlItem layoutControlItem38;

    private LayoutControlGroup layoutControlGroup23;

    private LayoutControlItem layoutControlItem39;

    private EmptySpaceItem emptySpaceItem23;

    private LayoutControlItem layoutControlItem40;

    private BackstageViewClientControl backstageViewClientControl11;

    private LayoutControl layoutControl15;

    private LayoutControlGroup layoutControlGroup24;

    private EmptySpaceItem emptySpaceItem24;

    private BackstageViewTabItem backstageViewTabItem8;

    private BackstageViewTabItem backstageViewTabItem9;

    private BarStaticItem barStaticItem16;

    private BarButtonItem barButtonItem61;

    private BarCheckItem barCheckItem6;

    private BarStaticItem barStaticItem17;

    private BarButtonItem barButtonItem62;

    private BarButtonItem barButtonItem63;

    private BarButtonItem barButtonItem64;

    private BarButtonItem barButtonItem65;

    private BarButtonItem barButtonItem66;

    private BarStaticItem barStaticItem18;

    private BarButtonItem barButtonItem67;

    private BarButtonItem barButtonItem68;

    private BarButtonItem barButtonItem69;

    private BarButtonItem barButtonItem70;

    private BarButtonItem barButtonItem71;

    private BarButtonItem barButtonItem72;

    private RibbonPage ribbonPage7;

    private RibbonPageGroup ribbonPageGroup15;

    private RibbonPageGroup ribbonPageGroup16;

    private RibbonPageGroup ribbonPageGroup17;

    private RibbonStatusBar ribbonStatusBar6;

    private LayoutControlGroup layoutControlGroup25;

    private EmptySpaceItem emptySpaceItem25;

    private LayoutControlItem layoutControlItem41;

    private LayoutControlItem layoutControlItem42;

    private LayoutControlItem layoutControlItem43;

    private LayoutControlItem layoutControlItem44;

    private LayoutControlItem layoutControlItem45;

    private EmptySpaceItem emptySpaceItem26;

    private BackstageViewTabItem backstageViewTabItem10;

    private BackstageViewTabItem backstageViewTabItem11;

    private BarStaticItem barStaticItem19;

    private BarButtonItem barButtonItem73;

    private BarCheckItem barCheckItem7;

    private BarStaticItem barStaticItem20;

    private BarButtonItem barButtonItem74;

    private BarButtonItem barButtonItem75;

    private BarButtonItem barButtonItem76;

    private BarButtonItem barButtonItem77;

    private BarButtonItem barButtonItem78;

    private BarStaticItem barStaticItem21;

    private BarButtonItem barButtonItem79;

    private BarButtonItem barButtonItem80;

    private BarButtonItem barButtonItem81;

    private BarButtonItem barButtonItem82;

    private BarButtonItem barButtonItem83;

    private BarButtonItem barButtonItem84;

    private RibbonPage ribbonPage8;

    private RibbonPageGroup ribbonPageGroup18;

    private RibbonPageGroup ribbonPageGroup19;

    private RibbonPageGroup ribbonPageGroup20;

    private RibbonStatusBar ribbonStatusBar7;

    /// <summary>
    /// The sets beginning at ribbonControl8 through ribbonControl13 each repeat the ribbonControl2
    /// makeup, with component numbers counting on from the previous set.
    /// </summary>
    private RibbonControl ribbonControl8;

    private BackstageViewControl backstageViewControl8;

    private BackstageViewClientControl backstageViewClientControl12;

    private LayoutControl layoutControl16;

    private CheckEdit checkEdit9;

    private LabelControl labelControl12;

    private ButtonEdit buttonEdit8;

    private LayoutControlGroup layoutControlGroup26;

    private LayoutControlItem layoutControlItem46;

    private EmptySpaceItem emptySpaceItem27;

    private EmptySpaceItem emptySpaceItem28;

    private LayoutControlItem layoutControlItem47;

    private LayoutControlGroup layoutControlGroup27;

    private LayoutControlItem layoutControlItem48;

    private BackstageViewTabItem backstageViewTabItem12;

    private BarStaticItem barStaticItem22;

    private BarButtonItem barButtonItem85;

    private BarCheckItem barCheckItem8;

    private BarStaticItem barStaticItem23;

    private BarButtonItem barButtonItem86;

    private BarButtonItem barButtonItem87;

    private BarButtonItem barButtonItem88;

    private BarButtonItem barButtonItem89;

    private BarButtonItem barButtonItem90;

    private BarStaticItem barStaticItem24;

    private BarButtonItem barButtonItem91;

    private BarButtonItem barButtonItem92;

    private BarButtonItem barButtonItem93;

    private BarButtonItem barButtonItem94;

    private BarButtonItem barButtonItem95;

    private BarButtonItem barButtonItem96;

    private RibbonPage ribbonPage9;

    private RibbonPageGroup ribbonPageGroup21;

    private RibbonPageGroup ribbonPageGroup22;

    private RibbonPageGroup ribbonPageGroup23;

    private RibbonStatusBar ribbonStatusBar8;

    private RibbonControl ribbonControl9;

    private BackstageViewControl backstageViewControl9;

    private BackstageViewClientControl backstageViewClientControl13;

    private LayoutControl layoutControl17;

    private CheckEdit checkEdit10;

    private LabelControl labelControl13;

    private ButtonEdit buttonEdit9;

    private LayoutControlGroup layoutControlGroup28;

    private LayoutControlItem layoutControlItem49;

    private EmptySpaceItem emptySpaceItem29;

    private EmptySpaceItem emptySpaceItem30;

    private LayoutControlItem layoutControlItem50;

    private LayoutControlGroup layoutControlGroup29;

    private LayoutControlItem layoutControlItem51;

    private BackstageViewTabItem backstageViewTabItem13;

    private BarStaticItem barStaticItem25;

    private BarButtonItem barButtonItem97;

    private BarCheckItem barCheckItem9;

    private BarStaticItem barStaticItem26;

    private BarButtonItem barButtonItem98;

    private BarButtonItem barButtonItem99;

    private BarButtonItem barButtonItem100;

    private BarButtonItem barButtonItem101;

    private BarButtonItem barButtonItem102;

    private BarStaticItem barStaticItem27;

    private BarButtonItem barButtonItem103;

    private BarButtonItem barButtonItem104;

    private BarButtonItem barButtonItem105;

    private BarButtonItem barButtonItem106;

    private BarButtonItem barButtonItem107;

    private BarButtonItem barButtonItem108;

    private RibbonPage ribbonPage10;

    private RibbonPageGroup ribbonPageGroup24;

    private RibbonPageGroup ribbonPageGroup25;

    private RibbonPageGroup ribbonPageGroup26;

    private RibbonStatusBar ribbonStatusBar9;

    private RibbonControl ribbonControl10;

    private BackstageViewControl backstageViewControl10;

    private BackstageViewClientControl backstageViewClientControl14;

    private LayoutControl layoutControl18;

    private CheckEdit checkEdit11;

    private LabelControl labelControl14;

    private ButtonEdit buttonEdit10;

    private LayoutControlGroup layoutControlGroup30;

    private LayoutControlItem layoutControlItem52;

    private EmptySpaceItem emptySpaceItem31;

    private EmptySpaceItem emptySpaceItem32;

    private LayoutControlItem layoutControlItem53;

    private LayoutControlGroup layoutControlGroup31;

    private LayoutControlItem layoutControlItem54;

    private BackstageViewTabItem backstageViewTabItem14;

    private BarStaticItem barStaticItem28;

    private BarButtonItem barButtonItem109;

    private BarCheckItem barCheckItem10;

    private BarStaticItem barStaticItem29;

    private BarButtonItem barButtonItem110;

    private BarButtonItem barButtonItem111;

    private BarButtonItem barButtonItem112;

    private BarButtonItem barButtonItem113;

    private BarButtonItem barButtonItem114;

    private BarStaticItem barStaticItem30;

    private BarButtonItem barButtonItem115;

    private BarButtonItem barButtonItem116;

    private BarButtonItem barButtonItem117;

    private BarButtonItem barButtonItem118;

    private BarButtonItem barButtonItem119;

    private BarButtonItem barButtonItem120;

    private RibbonPage ribbonPage11;

    private RibbonPageGroup ribbonPageGroup27;

    private RibbonPageGroup ribbonPageGroup28;

    private RibbonPageGroup ribbonPageGroup29;

    private RibbonStatusBar ribbonStatusBar10;

    private RibbonControl ribbonControl11;

    private BackstageViewControl backstageViewControl11;

    private BackstageViewClientControl backstageViewClientControl15;

    private LayoutControl layoutControl19;

    private CheckEdit checkEdit12;

    private LabelControl labelControl15;

    private ButtonEdit buttonEdit11;

    private LayoutControlGroup layoutControlGroup32;

    private LayoutControlItem layoutControlItem55;

    private EmptySpaceItem emptySpaceItem33;

    private EmptySpaceItem emptySpaceItem34;

    private LayoutControlItem layoutControlItem56;

    private LayoutControlGroup layoutControlGroup33;

    private LayoutControlItem layoutControlItem57;

    private BackstageViewTabItem backstageViewTabItem15;

    private BarStaticItem barStaticItem31;

    private BarButtonItem barButtonItem121;

    private BarCheckItem barCheckItem11;

    private BarStaticItem barStaticItem32;

    private BarButtonItem barButtonItem122;

    private BarButtonItem barButtonItem123;

    private BarButtonItem barButtonItem124;

    private BarButtonItem barButtonItem125;

    private BarButtonItem barButtonItem126;

    private BarStaticItem barStaticItem33;

    private BarButtonItem barButtonItem127;

    private BarButtonItem barButtonItem128;

    private BarButtonItem barButtonItem129;

    private BarButtonItem barButtonItem130;

    private BarButtonItem barButtonItem131;

    private BarButtonItem barButtonItem132;

    private RibbonPage ribbonPage12;

    private RibbonPageGroup ribbonPageGroup30;

    private RibbonPageGroup ribbonPageGroup31;

    private RibbonPageGroup ribbonPageGroup32;

    private RibbonStatusBar ribbonStatusBar11;

    private RibbonControl ribbonControl12;

    private BackstageViewControl backstageViewControl12;

    private BackstageViewClientControl backstageViewClientControl16;

    private LayoutControl layoutControl20;

    private CheckEdit checkEdit13;

    private LabelControl labelControl16;

    private ButtonEdit buttonEdit12;

    private LayoutControlGroup layoutControlGroup34;

    private LayoutControlItem layoutControlItem58;

    private EmptySpaceItem emptySpaceItem35;

    private EmptySpaceItem emptySpaceItem36;

    private LayoutControlItem layoutControlItem59;

    private LayoutControlGroup layoutControlGroup35;

    private LayoutControlItem layoutControlItem60;

    private BackstageViewTabItem backstageViewTabItem16;

    private BarStaticItem barStaticItem34;

    private BarButtonItem barButtonItem133;

    private BarCheckItem barCheckItem12;

    private BarStaticItem barStaticItem35;

    private BarButtonItem barButtonItem134;

    private BarButtonItem barButtonItem135;

    private BarButtonItem barButtonItem136;

    private BarButtonItem barButtonItem137;

    private BarButtonItem barButtonItem138;

    private BarStaticItem barStaticItem36;

    private BarButtonItem barButtonItem139;

    private BarButtonItem barButtonItem140;

    private BarButtonItem barButtonItem141;

    private BarButtonItem barButtonItem142;

    private BarButtonItem barButtonItem143;

    private BarButtonItem barButtonItem144;

    private RibbonPage ribbonPage13;

    private RibbonPageGroup ribbonPageGroup33;

    private RibbonPageGroup ribbonPageGroup34;

    private RibbonPageGroup ribbonPageGroup35;

    private RibbonStatusBar ribbonStatusBar12;

    private RibbonControl ribbonControl13;

    private BackstageViewControl backstageViewControl13;

    private BackstageViewClientControl backstageViewClientControl17;

    private LayoutControl layoutControl21;

    private CheckEdit checkEdit14;

    private LabelControl labelControl17;

    private ButtonEdit buttonEdit13;

    private LayoutControlGroup layoutControlGroup36;

    private LayoutControlItem layoutControlItem61;

    private EmptySpaceItem emptySpaceItem37;

    private EmptySpaceItem emptySpaceItem38;

    private LayoutControlItem layoutControlItem62;

    private LayoutControlGroup layoutControlGroup37;

    private LayoutControlItem layoutControlItem63;

    private BackstageViewTabItem backstageViewTabItem17;

    private BarStaticItem barStaticItem37;

    private BarButtonItem barButtonItem145;

    private BarCheckItem barCheckItem13;

    private BarStaticItem barStaticItem38;

    private BarButtonItem barButtonItem146;

    private BarButtonItem barButtonItem147;

    private BarButtonItem barButtonItem148;

    private BarButtonItem barButtonItem149;

    private BarButtonItem barButtonItem150;

    private BarStaticItem barStaticItem39;

    private BarButtonItem barButtonItem151;

    private BarButtonItem barButtonItem152;

    private BarButtonItem barButtonItem153;

    private BarButtonItem barButtonItem154;

    private BarButtonItem barButtonItem155;

    private BarButtonItem barButtonItem156;

    private RibbonPage ribbonPage14;

    private RibbonPageGroup ribbonPageGroup36;

    private RibbonPageGroup ribbonPageGroup37;

    private RibbonPageGroup ribbonPageGroup38;

    private RibbonStatusBar ribbonStatusBar13;

    /// <summary>
    /// SplashScreenManager shows splash and wait forms on a thread of their own, so a wait form
    /// keeps animating while the UI thread is busy with other work.
    /// </summary>
    private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;

    private LayoutControl layoutControl22;

    private CheckEdit checkEdit15;

    private CheckEdit checkEdit16;

    private RibbonControl ribbonControl14;

    private BackstageViewControl backstageViewControl14;

    private BackstageViewClientControl backstageViewClientControl18;

    private LayoutControl layoutControl23;

    private CheckEdit checkEdit17;

    private LabelControl labelControl18;

    private ButtonEdit buttonEdit14;

    private LayoutControlGroup layoutControlGroup38;

    private LayoutControlItem layoutControlItem64;

    private EmptySpaceItem emptySpaceItem39;

    private EmptySpaceItem emptySpaceItem40;

    private LayoutControlItem layoutControlItem65;

    private LayoutControlGroup layoutControlGroup39;

    private LayoutControlItem layoutControlItem66;

    private BackstageViewTabItem backstageViewTabItem18;

    private BarStaticItem barStaticItem40;

    private BarButtonItem barButtonItem157;

    private BarCheckItem barCheckItem14;

    private BarStaticItem barStaticItem41;

    private BarButtonItem barButtonItem158;

    private BarButtonItem barButtonItem159;

    private BarButtonItem barButtonItem160;

    private BarButtonItem barButtonItem161;

    private BarButtonItem barButtonItem162;

    private BarStaticItem barStaticItem42;

    private BarButtonItem barButtonItem163;

    private BarButtonItem barButtonItem164;

    private BarButtonItem barButtonItem165;

    private BarButtonItem barButtonItem166;

    private BarButtonItem barButtonItem167;

    private BarButtonItem barButtonItem168;

    private RibbonPage ribbonPage15;

    private RibbonPageGroup ribbonPageGroup39;

    private RibbonPageGroup ribbonPageGroup40;

    private RibbonPageGroup ribbonPageGroup41;

    private RibbonStatusBar ribbonStatusBar14;

    private LookUpEdit lookUpEdit5;

    private LayoutControlGroup layoutControlGroup40;

    private LayoutControlGroup layoutControlGroup41;

    private SimpleLabelItem simpleLabelItem2;

    private LayoutControlItem layoutControlItem67;

    private LayoutControlItem layoutControlItem68;

    private SimpleLabelItem simpleLabelItem3;

    private LayoutControlItem layoutControlItem69;

    private SimpleLabelItem simpleLabelItem4;

    /// <summary>
    /// Like the ribbonControl6 set, this one is declared with two client controls, one holding a
    /// PictureEdit, CheckEdit, label, ButtonEdit and LookUpEdit, and one holding a button, a
    /// RichEditControl, two labels and a PictureEdit.
    /// </summary>
    private RibbonControl ribbonControl15;

    private BackstageViewControl backstageViewControl15;

    private BackstageViewClientControl backstageViewClientControl19;

    private LayoutControl layoutControl24;

    private PictureEdit pictureEdit5;

    private CheckEdit checkEdit18;

    private LabelControl labelControl19;

    private ButtonEdit buttonEdit15;

    private LookUpEdit lookUpEdit6;

    private LayoutControlGroup layoutControlGroup42;

    private LayoutControlItem layoutControlItem70;

    private EmptySpaceItem emptySpaceItem41;

    private EmptySpaceItem emptySpaceItem42;

    private LayoutControlItem layoutControlItem71;

    private LayoutControlGroup layoutControlGroup43;

    private LayoutControlItem layoutControlItem72;

    private LayoutControlItem layoutControlItem73;

    private EmptySpaceItem emptySpaceItem43;

    private LayoutControlItem layoutControlItem74;

    private BackstageViewClientControl backstageViewClientControl20;

    private LayoutControl layoutControl25;

    private SimpleButton simpleButton5;

    private DevExpress.XtraRichEdit.RichEditControl richEditControl3;

    private LabelControl labelControl20;

    private LabelControl labelControl21;

    private PictureEdit pictureEdit6;

    /// <summary>
    /// The ribbonControl16 set matches the ribbonControl5 makeup: two client controls, two tab
    /// items, and a ToggleSwitch on the first backstage page.
    /// </summary>
    private RibbonControl ribbonControl16;

    private BackstageViewControl backstageViewControl16;

    private BackstageViewClientControl backstageViewClientControl21;

    private LayoutControl layoutControl26;

    private ToggleSwitch toggleSwitch3;

    private CheckEdit checkEdit19;

    private LabelControl labelControl22;

    private ButtonEdit buttonEdit16;

    private LayoutControlGroup layoutControlGroup44;

    private LayoutControlItem layoutControlItem75;

    private EmptySpaceItem emptySpaceItem44;

    private EmptySpaceItem emptySpaceItem45;

    private LayoutControlItem layoutControlItem76;

    private LayoutControlGroup layoutControlGroup45;

    private LayoutControlItem layoutControlItem77;

    private EmptySpaceItem emptySpaceItem46;

    private LayoutControlItem layoutControlItem78;

    private BackstageViewClientControl backstageViewClientControl22;

    private LayoutControl layoutControl27;

    private LayoutControlGroup layoutControlGroup46;

    private EmptySpaceItem emptySpaceItem47;

    private BackstageViewTabItem backstageViewTabItem19;

    private BackstageViewTabItem backstageViewTabItem20;

    private BarStaticItem barStaticItem43;

    private BarButtonItem barButtonItem169;

    private BarCheckItem barCheckItem15;

    private BarStaticItem barStaticItem44;

    private BarButtonItem barButtonItem170;

    private BarButtonItem barButtonItem171;

    private BarButtonItem barButtonItem172;

    private BarButtonItem barButtonItem173;

    private BarButtonItem barButtonItem174;

    private BarStaticItem barStaticItem45;

    private BarButtonItem barButtonItem175;

    private BarButtonItem barButtonItem176;

    private BarButtonItem barButtonItem177;

    private BarButtonItem barButtonItem178;

    private BarButtonItem barButtonItem179;

    private BarButtonItem barButtonItem180;

    private RibbonPage ribbonPage16;

    private RibbonPageGroup ribbonPageGroup42;

    private RibbonPageGroup ribbonPageGroup43;

    private RibbonPageGroup ribbonPageGroup44;

    private RibbonStatusBar ribbonStatusBar15;

    private LayoutControlGroup layoutControlGroup47;

    private EmptySpaceItem emptySpaceItem48;

    private LayoutControlItem layoutControlItem79;

    private LayoutControlItem layoutControlItem80;

    private LayoutControlItem layoutControlItem81;

    private LayoutControlItem layoutControlItem82;

    private LayoutControlItem layoutControlItem83;

    private EmptySpaceItem emptySpaceItem49;

    private BackstageViewTabItem backstageViewTabItem21;

    private BackstageViewTabItem backstageViewTabItem22;

    private BarStaticItem barStaticItem46;

    private BarButtonItem barButtonItem181;

    private BarCheckItem barCheckItem16;

    private BarStaticItem barStaticItem47;

    private BarButtonItem barButtonItem182;

    private BarButtonItem barButtonItem183;

    private BarButtonItem barButtonItem184;

    private BarButtonItem barButtonItem185;

    private BarButtonItem barButtonItem186;

    private BarStaticItem barStaticItem48;

    private BarButtonItem barButtonItem187;

    private BarButtonItem barButtonItem188;

    private BarButtonItem barButtonItem189;

    private BarButtonItem barButtonItem190;

    private BarButtonItem barButtonItem191;

    private BarButtonItem barButtonItem192;

    private RibbonPage ribbonPage17;

    private RibbonPageGroup ribbonPageGroup45;

    private RibbonPageGroup ribbonPageGroup46;

    private RibbonPageGroup ribbonPageGroup47;

    private RibbonStatusBar ribbonStatusBar16;

    /// <summary>
    /// The sets from ribbonControl17 to ribbonControl22 each repeat the ribbonControl2 makeup of
    /// one backstage page, twelve button items, one check item, three static items, one page with
    /// three groups and a status bar.
    /// </summary>
    private RibbonControl ribbonControl17;

    private BackstageViewControl backstageViewControl17;

    private BackstageViewClientControl backstageViewClientControl23;

    private LayoutControl layoutControl28;

    private CheckEdit checkEdit20;

    private LabelControl labelControl23;

    private ButtonEdit buttonEdit17;

    private LayoutControlGroup layoutControlGroup48;

    private LayoutControlItem layoutControlItem84;

    private EmptySpaceItem emptySpaceItem50;

    private EmptySpaceItem emptySpaceItem51;

    private LayoutControlItem layoutControlItem85;

    private LayoutControlGroup layoutControlGroup49;

    private LayoutControlItem layoutControlItem86;

    private BackstageViewTabItem backstageViewTabItem23;

    private BarStaticItem barStaticItem49;

    private BarButtonItem barButtonItem193;

    private BarCheckItem barCheckItem17;

    private BarStaticItem barStaticItem50;

    private BarButtonItem barButtonItem194;

    private BarButtonItem barButtonItem195;

    private BarButtonItem barButtonItem196;

    private BarButtonItem barButtonItem197;

    private BarButtonItem barButtonItem198;

    private BarStaticItem barStaticItem51;

    private BarButtonItem barButtonItem199;

    private BarButtonItem barButtonItem200;

    private BarButtonItem barButtonItem201;

    private BarButtonItem barButtonItem202;

    private BarButtonItem barButtonItem203;

    private BarButtonItem barButtonItem204;

    private RibbonPage ribbonPage18;

    private RibbonPageGroup ribbonPageGroup48;

    private RibbonPageGroup ribbonPageGroup49;

    private RibbonPageGroup ribbonPageGroup50;

    private RibbonStatusBar ribbonStatusBar17;

    private RibbonControl ribbonControl18;

    private BackstageViewControl backstageViewControl18;

    private BackstageViewClientControl backstageViewClientControl24;

    private LayoutControl layoutControl29;

    private CheckEdit checkEdit21;

    private LabelControl labelControl24;

    private ButtonEdit buttonEdit18;

    private LayoutControlGroup layoutControlGroup50;

    private LayoutControlItem layoutControlItem87;

    private EmptySpaceItem emptySpaceItem52;

    private EmptySpaceItem emptySpaceItem53;

    private LayoutControlItem layoutControlItem88;

    private LayoutControlGroup layoutControlGroup51;

    private LayoutControlItem layoutControlItem89;

    private BackstageViewTabItem backstageViewTabItem24;

    private BarStaticItem barStaticItem52;

    private BarButtonItem barButtonItem205;

    private BarCheckItem barCheckItem18;

    private BarStaticItem barStaticItem53;

    private BarButtonItem barButtonItem206;

    private BarButtonItem barButtonItem207;

    private BarButtonItem barButtonItem208;

    private BarButtonItem barButtonItem209;

    private BarButtonItem barButtonItem210;

    private BarStaticItem barStaticItem54;

    private BarButtonItem barButtonItem211;

    private BarButtonItem barButtonItem212;

    private BarButtonItem barButtonItem213;

    private BarButtonItem barButtonItem214;

    private BarButtonItem barButtonItem215;

    private BarButtonItem barButtonItem216;

    private RibbonPage ribbonPage19;

    private RibbonPageGroup ribbonPageGroup51;

    private RibbonPageGroup ribbonPageGroup52;

    private RibbonPageGroup ribbonPageGroup53;

    private RibbonStatusBar ribbonStatusBar18;

    private CheckEdit checkEdit22;

    private RibbonControl ribbonControl19;

    private BackstageViewControl backstageViewControl19;

    private BackstageViewClientControl backstageViewClientControl25;

    private LayoutControl layoutControl30;

    private CheckEdit checkEdit23;

    private LabelControl labelControl25;

    private ButtonEdit buttonEdit19;

    private LayoutControlGroup layoutControlGroup52;

    private LayoutControlItem layoutControlItem90;

    private EmptySpaceItem emptySpaceItem54;

    private EmptySpaceItem emptySpaceItem55;

    private LayoutControlItem layoutControlItem91;

    private LayoutControlGroup layoutControlGroup53;

    private LayoutControlItem layoutControlItem92;

    private BackstageViewTabItem backstageViewTabItem25;

    private BarStaticItem barStaticItem55;

    private BarButtonItem barButtonItem217;

    private BarCheckItem barCheckItem19;

    private BarStaticItem barStaticItem56;

    private BarButtonItem barButtonItem218;

    private BarButtonItem barButtonItem219;

    private BarButtonItem barButtonItem220;

    private BarButtonItem barButtonItem221;

    private BarButtonItem barButtonItem222;

    private BarStaticItem barStaticItem57;

    private BarButtonItem barButtonItem223;

    private BarButtonItem barButtonItem224;

    private BarButtonItem barButtonItem225;

    private BarButtonItem barButtonItem226;

    private BarButtonItem barButtonItem227;

    private BarButtonItem barButtonItem228;

    private RibbonPage ribbonPage20;

    private RibbonPageGroup ribbonPageGroup54;

    private RibbonPageGroup ribbonPageGroup55;

    private RibbonPageGroup ribbonPageGroup56;

    private RibbonStatusBar ribbonStatusBar19;

    private CheckEdit checkEdit24;

    private RibbonControl ribbonControl20;

    private BackstageViewControl backstageViewControl20;

    private BackstageViewClientControl backstageViewClientControl26;

    private LayoutControl layoutControl31;

    private CheckEdit checkEdit25;

    private LabelControl labelControl26;

    private ButtonEdit buttonEdit20;

    private LayoutControlGroup layoutControlGroup54;

    private LayoutControlItem layoutControlItem93;

    private EmptySpaceItem emptySpaceItem56;

    private EmptySpaceItem emptySpaceItem57;

    private LayoutControlItem layoutControlItem94;

    private LayoutControlGroup layoutControlGroup55;

    private LayoutControlItem layoutControlItem95;

    private BackstageViewTabItem backstageViewTabItem26;

    private BarStaticItem barStaticItem58;

    private BarButtonItem barButtonItem229;

    private BarCheckItem barCheckItem20;

    private BarStaticItem barStaticItem59;

    private BarButtonItem barButtonItem230;

    private BarButtonItem barButtonItem231;

    private BarButtonItem barButtonItem232;

    private BarButtonItem barButtonItem233;

    private BarButtonItem barButtonItem234;

    private BarStaticItem barStaticItem60;

    private BarButtonItem barButtonItem235;

    private BarButtonItem barButtonItem236;

    private BarButtonItem barButtonItem237;

    private BarButtonItem barButtonItem238;

    private BarButtonItem barButtonItem239;

    private BarButtonItem barButtonItem240;

    private RibbonPage ribbonPage21;

    private RibbonPageGroup ribbonPageGroup57;

    private RibbonPageGroup ribbonPageGroup58;

    private RibbonPageGroup ribbonPageGroup59;

    private RibbonStatusBar ribbonStatusBar20;

    private CheckEdit checkEdit26;

    private RibbonControl ribbonControl21;

    private BackstageViewControl backstageViewControl21;

    private BackstageViewClientControl backstageViewClientControl27;

    private LayoutControl layoutControl32;

    private CheckEdit checkEdit27;

    private LabelControl labelControl27;

    private ButtonEdit buttonEdit21;

    private LayoutControlGroup layoutControlGroup56;

    private LayoutControlItem layoutControlItem96;

    private EmptySpaceItem emptySpaceItem58;

    private EmptySpaceItem emptySpaceItem59;

    private LayoutControlItem layoutControlItem97;

    private LayoutControlGroup layoutControlGroup57;

    private LayoutControlItem layoutControlItem98;

    private BackstageViewTabItem backstageViewTabItem27;

    private BarStaticItem barStaticItem61;

    private BarButtonItem barButtonItem241;

    private BarCheckItem barCheckItem21;

    private BarStaticItem barStaticItem62;

    private BarButtonItem barButtonItem242;

    private BarButtonItem barButtonItem243;

    private BarButtonItem barButtonItem244;

    private BarButtonItem barButtonItem245;

    private BarButtonItem barButtonItem246;

    private BarStaticItem barStaticItem63;

    private BarButtonItem barButtonItem247;

    private BarButtonItem barButtonItem248;

    private BarButtonItem barButtonItem249;

    private BarButtonItem barButtonItem250;

    private BarButtonItem barButtonItem251;

    private BarButtonItem barButtonItem252;

    private RibbonPage ribbonPage22;

    private RibbonPageGroup ribbonPageGroup60;

    private RibbonPageGroup ribbonPageGroup61;

    private RibbonPageGroup ribbonPageGroup62;

    private RibbonStatusBar ribbonStatusBar21;

    private CheckEdit checkEdit28;

    private RibbonControl ribbonControl22;

    private BackstageViewControl backstageViewControl22;

    private BackstageViewClientControl backstageViewClientControl28;

    private LayoutControl layoutControl33;

    private CheckEdit checkEdit29;

    private LabelControl labelControl28;

    private ButtonEdit buttonEdit22;

    private LayoutControlGroup layoutControlGroup58;

    private LayoutControlItem layoutControlItem99;

    private EmptySpaceItem emptySpaceItem60;

    private EmptySpaceItem emptySpaceItem61;

    private LayoutControlItem layoutControlItem100;

    private LayoutControlGroup layoutControlGroup59;

    private LayoutControlItem layoutControlItem101;

    private BackstageViewTabItem backstageViewTabItem28;

    private BarStaticItem barStaticItem64;

    private BarButtonItem barButtonItem253;

    private BarCheckItem barCheckItem22;

    private BarStaticItem barStaticItem65;

    private BarButtonItem barButtonItem254;

    private BarButtonItem barButtonItem255;

    private BarButtonItem barButtonItem256;

    private BarButtonItem barButtonItem257;

    private BarButtonItem barButtonItem258;

    private BarStaticItem barStaticItem66;

    private BarButtonItem barButtonItem259;

    private BarButtonItem barButtonItem260;

    private BarButtonItem barButtonItem261;

    private BarButtonItem barButtonItem262;

    private BarButtonItem barButtonItem263;

    private BarButtonItem barButtonItem264;

    private RibbonPage ribbonPage23;

    private RibbonPageGroup ribbonPageGroup63;

    private RibbonPageGroup ribbonPageGroup64;

    private RibbonPageGroup ribbonPageGroup65;

    private RibbonStatusBar ribbonStatusBar22;

    private SimpleLabelItem simpleLabelItem5;

    private LayoutControlItem layoutControlItem102;

    private SimpleLabelItem simpleLabelItem6;

    private LayoutControlItem layoutControlItem103;

    private SimpleLabelItem simpleLabelItem7;

    private LayoutControlItem layoutControlItem104;

    private SimpleLabelItem simpleLabelItem8;

    private LayoutControlItem layoutControlItem105;

    private LayoutControlGroup layoutControlGroup60;

    private LayoutControlGroup layoutControlGroup61;

    /// <summary>
    /// HyperlinkLabelControl shows text in which hyperlinks are marked with href tags and raises
    /// HyperlinkClick when one of them is clicked.
    /// </summary>
    private HyperlinkLabelControl hyperlinkLabelControl1;

    private LayoutControlItem layoutControlItem106;

    /// <summary>
    /// The only control field declared public, so code outside the class can reach this ribbon
    /// directly, for example to read or change its pages and items.
    /// </summary>
    public RibbonControl ribbonControl1;

    private EmptySpaceItem emptySpaceItem62;

    private SimpleLabelItem simpleLabelItem9;

    private LookUpEdit lookUpEdit7;

    private CheckEdit checkEdit30;

    private SimpleLabelItem simpleLabelItem10;

    private LayoutControlItem layoutControlItem107;

    private LookUpEdit lookUpEdit8;

    private LayoutControlItem layoutControlItem108;

    private SimpleLabelItem simpleLabelItem11;

    private BarCheckItem barCheckItem23;

    private BarButtonItem barButtonItem265;

    /// <summary>
    /// RangeTrackBarControl's value is a TrackBarRange holding Minimum and Maximum, and both ends
    /// stay within the control's Properties.Minimum and Properties.Maximum.
    /// </summary>
    private RangeTrackBarControl rangeTrackBarControl1;

    private LayoutControlItem layoutControlItem109;

    /// <summary>
    /// SpinEdit holds a decimal Value that its spin buttons step by Properties.Increment;
    /// Properties.MinValue and MaxValue limit it only when they are not both zero.
    /// </summary>
    private SpinEdit spinEdit1;

    private SpinEdit spinEdit2;

    private LayoutControlGroup layoutControlGroup62;

    private LayoutControlItem layoutControlItem110;

    private LayoutControlItem layoutControlItem111;

    private LookUpEdit lookUpEdit9;

    private LayoutControlItem layoutControlItem112;

    private SimpleLabelItem simpleLabelItem12;

    private CheckEdit checkEdit31;

    private SimpleLabelItem simpleLabelItem13;

    private LayoutControlItem layoutControlItem113;

    private LookUpEdit lookUpEdit10;

    private LayoutControlItem layoutControlItem114;

    private SimpleLabelItem simpleLabelItem14;

    private CheckEdit checkEdit32;

    private CheckEdit checkEdit33;

    private LayoutControlItem layoutControlItem115;

    private LayoutControlItem layoutControlItem116;

    private BarButtonItem barButtonItem266;

    /// <summary>
    /// A WinForms Timer raises Tick on the UI thread through the message loop, so a Tick handler
    /// can touch controls directly, but ticks are delayed while that thread is busy, and nothing
    /// fires until Enabled is true or Start is called.
    /// </summary>
    private System.Windows.Forms.Timer timer1;

    /// <summary>
    /// ToolTipController supplies tooltips to the controls linked to it, and its BeforeShow event
    /// lets code change a tooltip's content just before it appears.
    /// </summary>
    private ToolTipController toolTipController1;

    /// <summary>
    /// BarEditItem places an editor inside a bar; the kind of editor comes from the repository item
    /// assigned to its Edit property, such as the progress bar below, and the value shown is the
    /// item's EditValue.
    /// </summary>
    private BarEditItem barEditItem1;

    /// <summary>
    /// A progress-bar repository item draws EditValue as a fill between Properties.Minimum and
    /// Properties.Maximum, which default to 0 and 100, so a value of 25 fills a quarter of the bar.
    /// </summary>
    private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;

    private BarButtonItem barButtonItem267;

    private BarButtonItem barButtonItem268;

    /// <summary>
    /// BarAndDockingController holds look-and-feel and behaviour settings that every bar manager or
    /// ribbon linked to it shares, so one change there reaches all of them.
    /// </summary>
    private BarAndDockingController barAndDockingController1;

    private AccordionControl accordionControl2;

    private AccordionControlElement accordionControlElement5;

    private LayoutControlItem layoutControlItem117;

    /// <summary>
    /// FilteringUIContext builds filter editors for the properties of a model type or a linked
    /// control, and applies the criteria chosen in those editors to that control.
    /// </summary>
    private FilteringUIContext filteringUIContext1;

    private BackstageViewManager backstageViewManager1;

    private CheckEdit checkEdit34;

    private SimpleLabelItem simpleLabelItem15;

    private LayoutControlItem layoutControlItem118;

    /// <summary>
    /// Four LookUpEdit fields, lookUpEdit11 to lookUpEdit14, are declared in this run, each with
    /// its own LayoutControlItem and SimpleLabelItem beside it.
    /// </summary>
    private LookUpEdit lookUpEdit11;

    private LayoutControlItem layoutControlItem119;

    private SimpleLabelItem simpleLabelItem16;

    private LookUpEdit lookUpEdit12;

    private LayoutControlItem layoutControlItem120;

    private SimpleLabelItem simpleLabelItem17;

    private LookUpEdit lookUpEdit13;

    private LayoutControlItem layoutControlItem121;

    private SimpleLabelItem simpleLabelItem18;

    private LookUpEdit lookUpEdit14;

    private LayoutControlItem layoutControlItem122;

    private SimpleLabelItem simpleLabelItem19;

    private BarButtonItem barButtonItem269;

    /// <summary>
    /// A second PopupMenu, separate from popupMenu1, so the two context menus can show different
    /// sets of bar items.
    /// </summary>
    private PopupMenu popupMenu2;

    private BarButtonItem barButtonItem270;

    private EmptySpaceItem emptySpaceItem63;

    private BarButtonItem barButtonItem271;

    /// <summary>
    /// The last CheckEdit field declared, with layoutControlItem123 beside it to place it within a
    /// LayoutControl.
    /// </summary>
    private CheckEdit checkEdit35;

    private LayoutControlItem layoutControlItem123;
}
