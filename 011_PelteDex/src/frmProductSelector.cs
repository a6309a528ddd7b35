/*
 * Declares the state of a DevExpress ribbon form built around ProductNew items. It holds four
 * public string constants that name unit choices, three public static fields shared by every
 * instance and by any other class, and per-form fields for a Token, Revit command data and product
 * match results. A static BindingList<ProductNew> is also shared across instances, and a long list
 * of component fields follows. The class is partial, so these members merge with every other
 * declaration of frmProductSelector in the assembly into one type. No code runs here, so every
 * reference field is null until something assigns it, and anything reading them has to run after
 * that assignment.
 */
#region Namespaces
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.Utils;
using DevExpress.Utils.Filtering;
using DevExpress.Utils.Html;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraLayout;
using DevExpress.XtraRichEdit;
using DevExpress.XtraSplashScreen;
using System.ComponentModel;
using System.Diagnostics;
#endregion

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {
        /// <summary>
        /// These are const fields, so the compiler copies each literal into every place that reads
        /// it, including other assemblies. A changed text reaches a referencing assembly only after
        /// that assembly is rebuilt. Comparing a string with == against them is ordinal and
        /// case-sensitive, so "metric" in lower case would not equal STR_Metric.
        /// </summary>
        public const string STR_Automatic = "Automatic";
        /// <summary>
        /// Because they are const rather than static readonly, these strings can serve as case
        /// labels in a switch statement or as attribute arguments. The four literals are all
        /// distinct, so such a switch would have no clashing labels.
        /// </summary>
        public const string STR_Both = "Both";
        /// <summary>
        /// Nothing in the type system limits a string variable to these four values. Any other
        /// string is just as legal wherever one of them is expected, so code that branches on them
        /// needs its own fallback for an unknown value.
        /// </summary>
        public const string STR_Imperial = "Imperial";
        public const string STR_Metric = "Metric";

        /// <summary>
        /// public static and not readonly, so one value is shared by all instances of the form and
        /// by any other class, and any of them can replace it at any time. It holds null until it
        /// is first assigned, and no locking guards it, so writes from more than one thread are not
        /// coordinated.
        /// </summary>
        public static Method method;
        /// <summary>
        /// OfflineConfig and OnlineConfig are two separate static slots of the same type. Assigning
        /// one does not touch the other, and both can refer to the same object if the same
        /// reference is stored in each.
        /// </summary>
        public static Config OfflineConfig;
        /// <summary>
        /// Because these statics belong to the type rather than to a form instance, a value stored
        /// by one form stays visible after that form is closed, and a newly opened form starts with
        /// it instead of null.
        /// </summary>
        public static Config OnlineConfig;

        /// <summary>
        /// Class members without an access modifier are private in C#, so tmpTrapType and token can
        /// be reached only inside frmProductSelector, including its other partial declarations.
        /// Each form instance has its own copy, and each starts as null.
        /// </summary>
        ProductNew tmpTrapType;
        /// <summary>
        /// token belongs to each form instance, unlike the static Config fields above. Two open
        /// forms can therefore hold different Token values while they share the same configuration
        /// objects.
        /// </summary>
        Token token;

        /// <summary>
        /// DebuggerBrowsable with DebuggerBrowsableState.Never hides only the one member declared
        /// right after it from debugger views such as Locals and Watch. It changes nothing at run
        /// time, and it does not carry over to later fields, which is why each following field
        /// repeats it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Autodesk.Revit.UI.ExternalCommandData commandData;

        /// <summary>
        /// newProduct, tmpTrapType and _MatchingProduct all hold ProductNew but are separate
        /// fields. Assigning one leaves the others as they were, and all three can refer to the
        /// same object if the same reference is stored in each.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ProductNew newProduct;

        /// <summary>
        /// static, so one list is shared by every frmProductSelector instance, and a change made
        /// through one open form shows in any other. BindingList&lt;T&gt; raises ListChanged on
        /// add, remove and reset, which lets bound controls refresh. It is not thread-safe, so
        /// changes to it while it is bound belong on the UI thread. The field is null until a list
        /// is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        static BindingList<ProductNew> _FilteredProducts;

        /// <summary>
        /// Holds one ProductNew reference per form, apart from the shared _FilteredProducts list.
        /// It is null until assigned, so any reader must allow for there being no match.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ProductNew _MatchingProduct;

        /// <summary>
        /// Stores a string alongside _MatchingProduct in a separate field. Nothing ties the two
        /// together, so they stay consistent only if both are assigned at the same time.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _Matching_UserInputProductName;
        #region Controls
        /// <summary>
        /// Every field from here to #endregion is a WinForms or DevExpress component. The region
        /// only folds the list in the editor and has no effect at compile time. None of these
        /// fields is readonly, so each can be reassigned, and each is null until an instance is
        /// stored in it.
        /// </summary>
        private LayoutControl lcAODLocation;
        /// <summary>
        /// A LayoutControl arranges its hosted controls through a tree of layout items.
        /// LayoutControlGroup nodes hold LayoutControlItem, EmptySpaceItem, SimpleLabelItem and
        /// SplitterItem entries, and each LayoutControlItem wraps exactly one control. The field
        /// names do not show which group belongs to which LayoutControl, because that comes from
        /// how the items are linked.
        /// </summary>
        private LayoutControlGroup layoutControlGroup2;
        /// <summary>
        /// A WinForms BindingSource sits between a data source and the controls bound to it. It
        /// keeps a current Position and passes list change notifications through, so bound controls
        /// follow its Position rather than reading the raw list directly.
        /// </summary>
        private System.Windows.Forms.BindingSource bdsCategory;
        /// <summary>
        /// GridControl is the container, and its view decides how records are drawn. Setting one
        /// view as MainView determines what the user sees, and data bound to the grid reaches the
        /// view through the grid's DataSource.
        /// </summary>
        private GridControl gridControl1;
        /// <summary>
        /// A WinExplorerView shows records as tiles or icons in a Windows Explorer style. It takes
        /// captions, descriptions and images from the columns set in its ColumnSet, so items show
        /// neither text nor image until those columns are mapped.
        /// </summary>
        private WinExplorerView winExpView;
        private LayoutControlItem layoutControlItem1;
        /// <summary>
        /// Each ImageComboBoxEdit item carries a Description, a Value and an optional image index.
        /// EditValue returns the Value of the selected item rather than its displayed text, so code
        /// reading the selection gets that stored Value.
        /// </summary>
        private ImageComboBoxEdit cboSizeUnits;
        private LayoutControlItem layoutControlItem2;
        /// <summary>
        /// An EmptySpaceItem hosts no control. It takes up room in the layout so that neighbouring
        /// items keep their positions when the form is resized.
        /// </summary>
        private EmptySpaceItem emptySpaceItem2;
        /// <summary>
        /// A SearchControl filters the control set as its Client. Text typed into it is applied as
        /// a find filter to that client rather than running a search of its own, and without a
        /// Client the text filters nothing.
        /// </summary>
        private SearchControl searchControl1;
        private LayoutControlItem layoutControlItem3;
        /// <summary>
        /// A RibbonPage groups its commands into RibbonPageGroup items. It shows only when it is in
        /// a RibbonControl's Pages collection, and a page belongs to one ribbon at a time.
        /// </summary>
        private RibbonPage ribbonPage1;
        private RibbonPageGroup ribPgrpAPI;
        private RibbonPageGroup ribpgrpModifierSelector;
        /// <summary>
        /// A RibbonStatusBar is tied to one RibbonControl through its Ribbon property and displays
        /// links to bar items owned by that ribbon.
        /// </summary>
        private RibbonStatusBar ribbonStatusBar1;
        private RibbonPage ribbonPageA;
        /// <summary>
        /// An AccordionControl shows AccordionControlElement items as expandable headers. An
        /// element can own an AccordionContentContainer, which hosts arbitrary controls such as the
        /// LayoutControl fields that follow and shows them when the element is expanded.
        /// </summary>
        private AccordionControl accordionControl1;
        private AccordionContentContainer accordionContentContainer1;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private AccordionControlElement accordionControlElementA;
        private LayoutControlItem layoutControlItem4;
        /// <summary>
        /// A LookUpEdit displays the DisplayMember text of the chosen row but stores that row's
        /// ValueMember value in EditValue. EditValue can be null when nothing is chosen, so readers
        /// must handle that case before converting it.
        /// </summary>
        private LookUpEdit lkpFilterManufacturer;
        private LayoutControlGroup layoutControlGroup3;
        private LayoutControlItem layoutControlItem5;
        private AccordionContentContainer accordionContentContainer2;
        private LayoutControl layoutControl2;
        private LayoutControlGroup layoutControlGroup4;
        private LayoutControlGroup layoutControlGroup5;
        private AccordionControlElement accordionControlElement1;
        private AccordionContentContainer accordionContentContainer3;
        private LayoutControl layoutControl4;
        private LayoutControlGroup layoutControlGroup32;
        private LayoutControlGroup layoutControlGroup33;
        private AccordionControlElement accordionControlElement2;
        /// <summary>
        /// A SplitterItem lets the user drag at run time to resize the layout items on either side
        /// of it, and the sizes it produces persist only as long as the layout is not reset.
        /// </summary>
        private SplitterItem splitterItem1;
        /// <summary>
        /// BarStaticItem is intended for display text in a bar or status bar rather than for
        /// commands. Its Caption can be changed at any time to update what the bar shows.
        /// </summary>
        private BarStaticItem barStaticHelp;
        /// <summary>
        /// btnSearchSizeA and simpleButton1 are SimpleButtons hosted in layouts, while
        /// btnSearchSizeB, C and D are BarButtonItems in the bar system. A SimpleButton raises
        /// Click and a BarButtonItem raises ItemClick with different argument types, so a handler
        /// written for one kind cannot be attached to the other.
        /// </summary>
        private SimpleButton btnSearchSizeA;
        private LayoutControlItem layoutControlItem10;
        private EmptySpaceItem emptySpaceItem6;
        private BarButtonItem btnSearchSizeB;
        /// <summary>
        /// A BarCheckItem keeps a Checked state that flips on each click and raises CheckedChanged.
        /// The plain BarButtonItems around it have no such state of their own.
        /// </summary>
        private BarCheckItem btnSearchSizeIndividually;
        private BarStaticItem barStaticItem1;
        private BarButtonItem btnPreferencesSetup;
        /// <summary>
        /// A PopupMenu is a bar-based menu whose links point to BarItems. The same BarItem can
        /// appear in a menu and on a ribbon at once, so a change to its caption or enabled state
        /// shows in both places.
        /// </summary>
        private PopupMenu contextMenuSearchShape;
        private BarButtonItem btnSearchSize2;
        private BarButtonItem btnNone;
        /// <summary>
        /// A BackstageViewControl is the full-window menu a RibbonControl can open from its
        /// application button. Each BackstageViewTabItem in it shows one BackstageViewClientControl
        /// as its content, as tab_About pairs with a client control holding layoutControl6.
        /// </summary>
        private BackstageViewControl backstageViewControl1;
        private BackstageViewClientControl tab_About;
        private LayoutControl layoutControl6;
        private ButtonEdit buttonEdit5;
        private LayoutControlGroup layoutControlGroup9;
        private LayoutControlItem layoutControlItem15;
        private EmptySpaceItem emptySpaceItem5;
        private BackstageViewTabItem tab_Preferences;
        /// <summary>
        /// FolderBrowserDialog.ShowDialog returns DialogResult.OK only when the user confirms a
        /// folder, so SelectedPath is meaningful only after that result. The dialog is a disposable
        /// component.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private LabelControl labelControl2;
        private EmptySpaceItem emptySpaceItem10;
        private LayoutControlItem layoutControlItem19;
        /// <summary>
        /// A CheckEdit exposes Checked as a bool. When AllowGrayed is on, its CheckState can also
        /// be Indeterminate, so code that needs three states should read CheckState rather than
        /// Checked.
        /// </summary>
        private CheckEdit checkEdit1;
        private LayoutControlGroup layoutControlGroup10;
        private LayoutControlItem layoutControlItem20;
        private BarButtonItem btnSearchSize3;
        private SimpleButton simpleButton1;
        private LayoutControlItem layoutControlItem21;
        private BarButtonItem btnSearchSize4;
        private BarStaticItem barStaticItem2;
        private BarButtonItem btnSearchSizeC;
        private BarButtonItem btnSearchSizeD;
        /// <summary>
        /// btnPin1 to btnPin4 are four independent BarButtonItems, and each raises its own
        /// ItemClick. Declaring them together does not group them, so any link between them has to
        /// come from their properties or handlers.
        /// </summary>
        private BarButtonItem btnPin1;
        private BarButtonItem btnPin2;
        private BarButtonItem btnPin3;
        private BarButtonItem btnPin4;
        private CheckEdit checkEdit2;
        /// <summary>
        /// ribbonControl2 starts a set of fields that recurs with new numbers up to
        /// ribbonControl22. Each set has a RibbonControl, a BackstageViewControl with client
        /// controls, a LayoutControl holding a CheckEdit, a LabelControl and a ButtonEdit with
        /// their groups and items, a tab item, a run of bar items, and a RibbonPage with three
        /// groups and a status bar. A few sets add a ToggleSwitch, PictureEdit, LookUpEdit or
        /// RichEditControl.
        /// </summary>
        private RibbonControl ribbonControl2;
        private BackstageViewControl backstageViewControl2;
        private BackstageViewClientControl backstageViewClientControl1;
        private LayoutControl layoutControl7;
        private CheckEdit checkEdit3;
        /// <summary>
        /// A LabelControl only displays its Text. It takes no input, so a status shown here changes
        /// only when code assigns new text to it.
        /// </summary>
        private LabelControl lblAuthenticationStatus;
        /// <summary>
        /// A ButtonEdit is a text box with one or more embedded buttons. Pressing a button raises
        /// ButtonClick, whose arguments identify which button was pressed, and this is separate
        /// from any EditValueChanged raised by typing.
        /// </summary>
        private ButtonEdit buttonEdit6;
        private LayoutControlGroup layoutControlGroup11;
        private LayoutControlItem layoutControlItem22;
        private EmptySpaceItem emptySpaceItem11;
        private EmptySpaceItem emptySpaceItem12;
        private LayoutControlItem layoutControlItem23;
        private LayoutControlGroup layoutControlGroup12;
        private LayoutControlItem layoutControlItem24;
        private BackstageViewTabItem tab_Authentication;
        private BarStaticItem barStaticItem3;
        private BarButtonItem btnSearchSize5;
        private BarCheckItem barCheckItem1;
        private BarStaticItem barStaticItem4;
        /// <summary>
        /// btnMaxShowA, btnMaxShowAll and btnMaxShow4 are separate BarButtonItems. Any rule that
        /// only one of them is in effect has to be kept by code, because the item type enforces
        /// none.
        /// </summary>
        private BarButtonItem btnMaxShowA;
        private BarButtonItem btnMaxShowAll;
        private BarButtonItem btnSearchSize6;
        private BarButtonItem btnSearchSize7;
        private BarButtonItem btnMaxShow4;
        private BarStaticItem barStaticItem5;
        /// <summary>
        /// The five btnMaxRecs items are independent BarButtonItems. Nothing in these declarations
        /// makes them mutually exclusive or stores which one was last used.
        /// </summary>
        private BarButtonItem btnMaxRecs50;
        private BarButtonItem btnMaxRecs100;
        private BarButtonItem btnMaxRecs200;
        private BarButtonItem btnMaxRecs500;
        private BarButtonItem btnMaxRecs1000;
        private BarButtonItem barButtonItem40;
        private RibbonPage ribbonPage2;
        private RibbonPageGroup ribbonPageGroup1;
        private RibbonPageGroup ribbonPageGroup2;
        private RibbonPageGroup ribbonPageGroup3;
        private RibbonStatusBar ribbonStatusBar2;
        private SimpleLabelItem simpleLabelItem8;
        private LayoutControlItem layoutControlItem54;
        /// <summary>
        /// A PictureEdit shows the image held in its EditValue and can scale it through
        /// Properties.SizeMode. Assigning null clears the picture.
        /// </summary>
        private PictureEdit pictureEdit3;
        private LayoutControlItem layoutControlItem55;
        private EmptySpaceItem emptySpaceItem30;
        /// <summary>
        /// ribbonControl8 and its backstage view, layout, bar items and page form another set
        /// following the same shape as ribbonControl2. Each RibbonControl owns its own item
        /// collection, so a bar item from one ribbon cannot be linked into another ribbon's pages.
        /// </summary>
        private RibbonControl ribbonControl8;
        private BackstageViewControl backstageViewControl8;
        private BackstageViewClientControl backstageViewClientControl10;
        private LayoutControl layoutControl22;
        private CheckEdit checkEdit13;
        private LabelControl labelControl10;
        private ButtonEdit buttonEdit12;
        private LayoutControlGroup layoutControlGroup34;
        private LayoutControlItem layoutControlItem56;
        private EmptySpaceItem emptySpaceItem31;
        private EmptySpaceItem emptySpaceItem32;
        private LayoutControlItem layoutControlItem57;
        private LayoutControlGroup layoutControlGroup35;
        private LayoutControlItem layoutControlItem58;
        /// <summary>
        /// A BackstageViewTabItem displays its ContentControl only while it is the selected tab.
        /// Selecting another tab hides it without disposing it, so its controls keep their values.
        /// </summary>
        private BackstageViewTabItem backstageViewTabItem5;
        private BarStaticItem barStaticItem21;
        private BarButtonItem barButtonItem41;
        private BarCheckItem barCheckItem6;
        private BarStaticItem barStaticItem22;
        private BarButtonItem barButtonItem42;
        private BarButtonItem barButtonItem43;
        private BarButtonItem barButtonItem44;
        private BarButtonItem barButtonItem45;
        private BarButtonItem barButtonItem46;
        private BarStaticItem barStaticItem23;
        private BarButtonItem barButtonItem47;
        private BarButtonItem barButtonItem48;
        private BarButtonItem barButtonItem49;
        private BarButtonItem barButtonItem50;
        private BarButtonItem barButtonItem51;
        private BarButtonItem barButtonItem52;
        /// <summary>
        /// A RibbonPage shows only under the RibbonControl whose Pages collection contains it. With
        /// this many RibbonControl fields, which page appears where depends on how each page is
        /// attached.
        /// </summary>
        private RibbonPage ribbonPage8;
        private RibbonPageGroup ribbonPageGroup19;
        private RibbonPageGroup ribbonPageGroup20;
        private RibbonPageGroup ribbonPageGroup21;
        private RibbonStatusBar ribbonStatusBar8;
        private RibbonControl ribbonControl9;
        private BackstageViewControl backstageViewControl9;
        private BackstageViewClientControl backstageViewClientControl11;
        private LayoutControl layoutControl23;
        private CheckEdit checkEdit14;
        private LabelControl labelControl11;
        private ButtonEdit buttonEdit13;
        private LayoutControlGroup layoutControlGroup36;
        private LayoutControlItem layoutControlItem59;
        private EmptySpaceItem emptySpaceItem33;
        private EmptySpaceItem emptySpaceItem34;
        private LayoutControlItem layoutControlItem60;
        private LayoutControlGroup layoutControlGroup37;
        private LayoutControlItem layoutControlItem61;
        private BackstageViewTabItem backstageViewTabItem6;
        private BarStaticItem barStaticItem24;
        private BarButtonItem barButtonItem53;
        private BarCheckItem barCheckItem7;
        private BarStaticItem barStaticItem25;
        private BarButtonItem barButtonItem54;
        private BarButtonItem barButtonItem55;
        private BarButtonItem barButtonItem56;
        private BarButtonItem barButtonItem57;
        private BarButtonItem barButtonItem58;
        private BarStaticItem barStaticItem26;
        private BarButtonItem barButtonItem59;
        private BarButtonItem barButtonItem60;
        private BarButtonItem barButtonItem61;
        private BarButtonItem barButtonItem62;
        private BarButtonItem barButtonItem63;
        private BarButtonItem barButtonItem64;
        private RibbonPage ribbonPage9;
        private RibbonPageGroup ribbonPageGroup22;
        private RibbonPageGroup ribbonPageGroup23;
        private RibbonPageGroup ribbonPageGroup24;
        private RibbonStatusBar ribbonStatusBar9;
        private BackstageViewClientControl backstageViewClientControl2;
        private LayoutControl layoutControl8;
        private LayoutControlGroup layoutControlGroup13;
        /// <summary>
        /// tab_Help, tab_About, tab_Preferences and tab_Authentication are separate
        /// BackstageViewTabItem fields. A backstage view shows one selected tab at a time, and
        /// switching tabs swaps the visible client control.
        /// </summary>
        private BackstageViewTabItem tab_Help;
        private EmptySpaceItem emptySpaceItem13;
        private LabelControl labelControl3;
        private PictureEdit pictureEdit1;
        private RibbonControl ribbonControl3;
        private BackstageViewControl backstageViewControl3;
        private BackstageViewClientControl backstageViewClientControl3;
        private LayoutControl layoutControl9;
        /// <summary>
        /// A ToggleSwitch is a two-state editor whose IsOn property is a bool, drawn as a sliding
        /// switch. Toggling it raises Toggled as well as EditValueChanged.
        /// </summary>
        private ToggleSwitch toggleSwitch1;
        private CheckEdit checkEdit4;
        private LabelControl labelControl4;
        private ButtonEdit buttonEdit7;
        private LayoutControlGroup layoutControlGroup14;
        private LayoutControlItem layoutControlItem25;
        private EmptySpaceItem emptySpaceItem14;
        private EmptySpaceItem emptySpaceItem15;
        private LayoutControlItem layoutControlItem26;
        private LayoutControlGroup layoutControlGroup15;
        private LayoutControlItem layoutControlItem27;
        private EmptySpaceItem emptySpaceItem16;
        private LayoutControlItem layoutControlItem28;
        private BackstageViewClientControl backstageViewClientControl4;
        private LayoutControl layoutControl10;
        private LayoutControlGroup layoutControlGroup16;
        private EmptySpaceItem emptySpaceItem17;
        private BackstageViewTabItem tab_General;
        private BackstageViewTabItem tab_Report;
        private BarStaticItem barStaticItem6;
        private BarButtonItem barButtonItem1;
        private BarCheckItem btnPinFilters;
        private BarStaticItem barStaticItem7;
        private BarButtonItem btnLogging;
        private BarButtonItem btnProvideError;
        private BarButtonItem btnReportSearch;
        private BarButtonItem btnReportPreferences;
        private BarButtonItem btnReportAuthor;
        private BarStaticItem barStaticItem8;
        private BarButtonItem btnSearchByCode1;
        private BarButtonItem btnSearchByCode2;
        private BarButtonItem btnExportSketch;
        private BarButtonItem btnReportGSA;
        private BarButtonItem btnReportAll;
        private BarButtonItem barButtonItem65;
        private RibbonPage ribbonPage3;
        private RibbonPageGroup ribbonPageGroup4;
        private RibbonPageGroup ribbonPageGroup5;
        private RibbonPageGroup ribbonPageGroup6;
        private RibbonStatusBar ribbonStatusBar3;
        private LayoutControlItem layoutControlItem35;
        private LayoutControlItem layoutControlItem36;
        private LabelControl labelControl7;
        private LayoutControlItem layoutControlItem37;
        /// <summary>
        /// lkpTrapType, lkpTrapSize and lkpSearchByCategory are LookUpEdits like
        /// lkpFilterManufacturer. Each keeps its own data source and EditValue, so choosing a value
        /// in one changes none of the others unless code passes the value across.
        /// </summary>
        private LookUpEdit lkpTrapType;
        private LayoutControlItem layoutControlItem38;
        /// <summary>
        /// A RichEditControl holds a full document. Its Text, RtfText and HtmlText properties are
        /// views of that same document in different formats, so setting any one of them replaces
        /// the content the others return.
        /// </summary>
        private RichEditControl richEditControl1;
        private LayoutControlItem layoutControlItem39;
        private SimpleButton btnDevicesEdit;
        private LayoutControlItem layoutControlItem40;
        private EmptySpaceItem emptySpaceItem22;
        /// <summary>
        /// accordionContentContainer4 is a further content host for an AccordionControlElement. It
        /// shows only while its element is expanded, but its controls exist and keep their values
        /// while it is collapsed.
        /// </summary>
        private AccordionContentContainer accordionContentContainer4;
        private AccordionControlElement accordionControlElement3;
        private RibbonControl ribbonControl10;
        private BackstageViewControl backstageViewControl10;
        private BackstageViewClientControl backstageViewClientControl12;
        private LayoutControl layoutControl24;
        private PictureEdit pictureEdit4;
        private CheckEdit checkEdit15;
        private LabelControl labelControl12;
        private ButtonEdit buttonEdit14;
        /// <summary>
        /// lookUpEdit1 and lookUpEdit2 sit in separate layout sets. As LookUpEdits, each returns
        /// the ValueMember value in EditValue and the shown text in Text, so the two properties can
        /// differ for the same selection.
        /// </summary>
        private LookUpEdit lookUpEdit1;
        private LayoutControlGroup layoutControlGroup38;
        private LayoutControlItem layoutControlItem62;
        private EmptySpaceItem emptySpaceItem35;
        private EmptySpaceItem emptySpaceItem36;
        private LayoutControlItem layoutControlItem63;
        private LayoutControlGroup layoutControlGroup39;
        private LayoutControlItem layoutControlItem64;
        private LayoutControlItem layoutControlItem65;
        private EmptySpaceItem emptySpaceItem37;
        private LayoutControlItem layoutControlItem66;
        private BackstageViewClientControl backstageViewClientControl13;
        private LayoutControl layoutControl25;
        private SimpleButton simpleButton2;
        private RichEditControl richEditControl3;
        private LabelControl labelControl13;
        private LabelControl labelControl14;
        private PictureEdit pictureEdit5;
        /// <summary>
        /// ribbonControl11 opens another repeated set. Its ToggleSwitch, RichEditControl and
        /// PictureEdit fields are distinct from the ones in other sets, so assigning a value to one
        /// does not affect its counterpart.
        /// </summary>
        private RibbonControl ribbonControl11;
        private BackstageViewControl backstageViewControl11;
        private BackstageViewClientControl backstageViewClientControl14;
        private LayoutControl layoutControl26;
        private ToggleSwitch toggleSwitch3;
        private CheckEdit checkEdit16;
        private LabelControl labelControl15;
        private ButtonEdit buttonEdit15;
        private LayoutControlGroup layoutControlGroup40;
        private LayoutControlItem layoutControlItem67;
        private EmptySpaceItem emptySpaceItem38;
        private EmptySpaceItem emptySpaceItem39;
        private LayoutControlItem layoutControlItem68;
        private LayoutControlGroup layoutControlGroup41;
        private LayoutControlItem layoutControlItem69;
        private EmptySpaceItem emptySpaceItem40;
        private LayoutControlItem layoutControlItem70;
        private BackstageViewClientControl backstageViewClientControl15;
        private LayoutControl layoutControl27;
        private LayoutControlGroup layoutControlGroup42;
        private EmptySpaceItem emptySpaceItem41;
        private BackstageViewTabItem backstageViewTabItem7;
        private BackstageViewTabItem backstageViewTabItem8;
        private BarStaticItem barStaticItem27;
        private BarButtonItem barButtonItem66;
        private BarCheckItem barCheckItem8;
        private BarStaticItem barStaticItem28;
        private BarButtonItem barButtonItem67;
        private BarButtonItem barButtonItem68;
        private BarButtonItem barButtonItem69;
        private BarButtonItem barButtonItem70;
        private BarButtonItem barButtonItem71;
        private BarStaticItem barStaticItem29;
        private BarButtonItem barButtonItem72;
        private BarButtonItem barButtonItem73;
        private BarButtonItem barButtonItem74;
        private BarButtonItem barButtonItem75;
        private BarButtonItem barButtonItem76;
        private BarButtonItem barButtonItem77;
        private RibbonPage ribbonPage10;
        private RibbonPageGroup ribbonPageGroup25;
        private RibbonPageGroup ribbonPageGroup26;
        private RibbonPageGroup ribbonPageGroup27;
        private RibbonStatusBar ribbonStatusBar10;
        private LayoutControlGroup layoutControlGroup43;
        private EmptySpaceItem emptySpaceItem42;
        private LayoutControlItem layoutControlItem71;
        private LayoutControlItem layoutControlItem72;
        private LayoutControlItem layoutControlItem73;
        private LayoutControlItem layoutControlItem74;
        private LayoutControlItem layoutControlItem75;
        private EmptySpaceItem emptySpaceItem43;
        private BackstageViewTabItem backstageViewTabItem9;
        private BackstageViewTabItem backstageViewTabItem10;
        private BarStaticItem barStaticItem30;
        private BarButtonItem barButtonItem78;
        private BarCheckItem barCheckItem9;
        private BarStaticItem barStaticItem31;
        private BarButtonItem barButtonItem79;
        private BarButtonItem barButtonItem80;
        private BarButtonItem barButtonItem81;
        private BarButtonItem barButtonItem82;
        private BarButtonItem barButtonItem83;
        private BarStaticItem barStaticItem32;
        private BarButtonItem barButtonItem84;
        private BarButtonItem barButtonItem85;
        private BarButtonItem barButtonItem86;
        private BarButtonItem barButtonItem87;
        private BarButtonItem barButtonItem88;
        private BarButtonItem barButtonItem89;
        private RibbonPage ribbonPage11;
        private RibbonPageGroup ribbonPageGroup28;
        private RibbonPageGroup ribbonPageGroup29;
        private RibbonPageGroup ribbonPageGroup30;
        private RibbonStatusBar ribbonStatusBar11;
        private RibbonControl ribbonControl12;
        private BackstageViewControl backstageViewControl12;
        private BackstageViewClientControl backstageViewClientControl16;
        private LayoutControl layoutControl28;
        private CheckEdit checkEdit17;
        private LabelControl labelControl16;
        private ButtonEdit buttonEdit16;
        private LayoutControlGroup layoutControlGroup44;
        private LayoutControlItem layoutControlItem76;
        private EmptySpaceItem emptySpaceItem44;
        private EmptySpaceItem emptySpaceItem45;
        private LayoutControlItem layoutControlItem77;
        private LayoutControlGroup layoutControlGroup45;
        private LayoutControlItem layoutControlItem78;
        private BackstageViewTabItem backstageViewTabItem11;
        private BarStaticItem barStaticItem33;
        private BarButtonItem barButtonItem90;
        private BarCheckItem barCheckItem10;
        private BarStaticItem barStaticItem34;
        private BarButtonItem barButtonItem91;
        private BarButtonItem barButtonItem92;
        private BarButtonItem barButtonItem93;
        private BarButtonItem barButtonItem94;
        private BarButtonItem barButtonItem95;
        private BarStaticItem barStaticItem35;
        private BarButtonItem barButtonItem96;
        private BarButtonItem barButtonItem97;
        private BarButtonItem barButtonItem98;
        private BarButtonItem barButtonItem99;
        private BarButtonItem barButtonItem100;
        private BarButtonItem barButtonItem101;
        private RibbonPage ribbonPage12;
        private RibbonPageGroup ribbonPageGroup31;
        private RibbonPageGroup ribbonPageGroup32;
        private RibbonPageGroup ribbonPageGroup33;
        private RibbonStatusBar ribbonStatusBar12;
        private RibbonControl ribbonControl13;
        private BackstageViewControl backstageViewControl13;
        private BackstageViewClientControl backstageViewClientControl17;
        private LayoutControl layoutControl29;
        private CheckEdit checkEdit18;
        private LabelControl labelControl17;
        private ButtonEdit buttonEdit17;
        private LayoutControlGroup layoutControlGroup46;
        private LayoutControlItem layoutControlItem79;
        private EmptySpaceItem emptySpaceItem46;
        private EmptySpaceItem emptySpaceItem47;
        private LayoutControlItem layoutControlItem80;
        private LayoutControlGroup layoutControlGroup47;
        private LayoutControlItem layoutControlItem81;
        private BackstageViewTabItem backstageViewTabItem12;
        private BarStaticItem barStaticItem36;
        private BarButtonItem barButtonItem102;
        private BarCheckItem barCheckItem11;
        private BarStaticItem barStaticItem37;
        private BarButtonItem barButtonItem103;
        private BarButtonItem barButtonItem104;
        private BarButtonItem barButtonItem105;
        private BarButtonItem barButtonItem106;
        private BarButtonItem barButtonItem107;
        private BarStaticItem barStaticItem38;
        private BarButtonItem barButtonItem108;
        private BarButtonItem barButtonItem109;
        private BarButtonItem barButtonItem110;
        private BarButtonItem barButtonItem111;
        private BarButtonItem barButtonItem112;
        private BarButtonItem barButtonItem113;
        private RibbonPage ribbonPage13;
        private RibbonPageGroup ribbonPageGroup34;
        private RibbonPageGroup ribbonPageGroup35;
        private RibbonPageGroup ribbonPageGroup36;
        private RibbonStatusBar ribbonStatusBar13;
        private RibbonControl ribbonControl14;
        private BackstageViewControl backstageViewControl14;
        private BackstageViewClientControl backstageViewClientControl18;
        private LayoutControl layoutControl30;
        private CheckEdit checkEdit19;
        private LabelControl labelControl18;
        private ButtonEdit buttonEdit18;
        private LayoutControlGroup layoutControlGroup48;
        private LayoutControlItem layoutControlItem82;
        private EmptySpaceItem emptySpaceItem48;
        private EmptySpaceItem emptySpaceItem49;
        private LayoutControlItem layoutControlItem83;
        private LayoutControlGroup layoutControlGroup49;
        private LayoutControlItem layoutControlItem84;
        private BackstageViewTabItem backstageViewTabItem13;
        private BarStaticItem barStaticItem39;
        private BarButtonItem barButtonItem114;
        private BarCheckItem barCheckItem12;
        private BarStaticItem barStaticItem40;
        private BarButtonItem barButtonItem115;
        private BarButtonItem barButtonItem116;
        private BarButtonItem barButtonItem117;
        private BarButtonItem barButtonItem118;
        private BarButtonItem barButtonItem119;
        private BarStaticItem barStaticItem41;
        private BarButtonItem barButtonItem120;
        private BarButtonItem barButtonItem121;
        private BarButtonItem barButtonItem122;
        private BarButtonItem barButtonItem123;
        private BarButtonItem barButtonItem124;
        private BarButtonItem barButtonItem125;
        private RibbonPage ribbonPage14;
        private RibbonPageGroup ribbonPageGroup37;
        private RibbonPageGroup ribbonPageGroup38;
        private RibbonPageGroup ribbonPageGroup39;
        private RibbonStatusBar ribbonStatusBar14;
        private RibbonControl ribbonControl15;
        private BackstageViewControl backstageViewControl15;
        private BackstageViewClientControl backstageViewClientControl19;
        private LayoutControl layoutControl31;
        private CheckEdit checkEdit20;
        private LabelControl labelControl19;
        private ButtonEdit buttonEdit19;
        private LayoutControlGroup layoutControlGroup50;
        private LayoutControlItem layoutControlItem85;
        private EmptySpaceItem emptySpaceItem50;
        private EmptySpaceItem emptySpaceItem51;
        private LayoutControlItem layoutControlItem86;
        private LayoutControlGroup layoutControlGroup51;
        private LayoutControlItem layoutControlItem87;
        private BackstageViewTabItem backstageViewTabItem14;
        private BarStaticItem barStaticItem42;
        private BarButtonItem barButtonItem126;
        private BarCheckItem barCheckItem13;
        private BarStaticItem barStaticItem43;
        private BarButtonItem barButtonItem127;
        private BarButtonItem barButtonItem128;
        private BarButtonItem barButtonItem129;
        private BarButtonItem barButtonItem130;
        private BarButtonItem barButtonItem131;
        private BarStaticItem barStaticItem44;
        private BarButtonItem barButtonItem132;
        private BarButtonItem barButtonItem133;
        private BarButtonItem barButtonItem134;
        private BarButtonItem barButtonItem135;
        private BarButtonItem barButtonItem136;
        private BarButtonItem barButtonItem137;
        private RibbonPage ribbonPage15;
        private RibbonPageGroup ribbonPageGroup40;
        private RibbonPageGroup ribbonPageGroup41;
        private RibbonPageGroup ribbonPageGroup42;
        private RibbonStatusBar ribbonStatusBar15;
        private RibbonControl ribbonControl16;
        private BackstageViewControl backstageViewControl16;
        private BackstageViewClientControl backstageViewClientControl20;
        private LayoutControl layoutControl32;
        private CheckEdit checkEdit21;
        private LabelControl labelControl20;
        private ButtonEdit buttonEdit20;
        private LayoutControlGroup layoutControlGroup52;
        private LayoutControlItem layoutControlItem88;
        private EmptySpaceItem emptySpaceItem52;
        private EmptySpaceItem emptySpaceItem53;
        private LayoutControlItem layoutControlItem89;
        private LayoutControlGroup layoutControlGroup53;
        private LayoutControlItem layoutControlItem90;
        private BackstageViewTabItem backstageViewTabItem15;
        private BarStaticItem barStaticItem45;
        private BarButtonItem barButtonItem138;
        private BarCheckItem barCheckItem14;
        private BarStaticItem barStaticItem46;
        private BarButtonItem barButtonItem139;
        private BarButtonItem barButtonItem140;
        private BarButtonItem barButtonItem141;
        private BarButtonItem barButtonItem142;
        private BarButtonItem barButtonItem143;
        private BarStaticItem barStaticItem47;
        private BarButtonItem barButtonItem144;
        private BarButtonItem barButtonItem145;
        private BarButtonItem barButtonItem146;
        private BarButtonItem barButtonItem147;
        private BarButtonItem barButtonItem148;
        private BarButtonItem barButtonItem149;
        private RibbonPage ribbonPage16;
        private RibbonPageGroup ribbonPageGroup43;
        private RibbonPageGroup ribbonPageGroup44;
        private RibbonPageGroup ribbonPageGroup45;
        private RibbonStatusBar ribbonStatusBar16;
        private RibbonControl ribbonControl17;
        private BackstageViewControl backstageViewControl17;
        private BackstageViewClientControl backstageViewClientControl21;
        private LayoutControl layoutControl33;
        private CheckEdit checkEdit22;
        private LabelControl labelControl21;
        private ButtonEdit buttonEdit21;
        private LayoutControlGroup layoutControlGroup54;
        private LayoutControlItem layoutControlItem91;
        private EmptySpaceItem emptySpaceItem54;
        private EmptySpaceItem emptySpaceItem55;
        private LayoutControlItem layoutControlItem92;
        private LayoutControlGroup layoutControlGroup55;
        private LayoutControlItem layoutControlItem93;
        private BackstageViewTabItem backstageViewTabItem16;
        private BarStaticItem barStaticItem48;
        private BarButtonItem barButtonItem150;
        private BarCheckItem barCheckItem15;
        private BarStaticItem barStaticItem49;
        private BarButtonItem barButtonItem151;
        private BarButtonItem barButtonItem152;
        private BarButtonItem barButtonItem153;
        private BarButtonItem barButtonItem154;
        private BarButtonItem barButtonItem155;
        private BarStaticItem barStaticItem50;
        private BarButtonItem barButtonItem156;
        private BarButtonItem barButtonItem157;
        private BarButtonItem barButtonItem158;
        private BarButtonItem barButtonItem159;
        private BarButtonItem barButtonItem160;
        private BarButtonItem barButtonItem161;
        private RibbonPage ribbonPage17;
        private RibbonPageGroup ribbonPageGroup46;
        private RibbonPageGroup ribbonPageGroup47;
        private RibbonPageGroup ribbonPageGroup48;
        private RibbonStatusBar ribbonStatusBar17;
        /// <summary>
        /// A SplashScreenManager shows splash or wait forms on a thread of their own, so they keep
        /// painting while the UI thread is busy. A wait form opened with ShowWaitForm stays up
        /// until CloseWaitForm is called.
        /// </summary>
        private SplashScreenManager splashScreenManager1;
        private LayoutControl layoutControl13;
        private CheckEdit checkEdit7;
        private CheckEdit checkEdit8;
        private RibbonControl ribbonControl4;
        private BackstageViewControl backstageViewControl4;
        private BackstageViewClientControl backstageViewClientControl5;
        private LayoutControl layoutControl14;
        private CheckEdit checkEdit9;
        private LabelControl labelControl5;
        private ButtonEdit buttonEdit8;
        private LayoutControlGroup layoutControlGroup17;
        private LayoutControlItem layoutControlItem29;
        private EmptySpaceItem emptySpaceItem18;
        private EmptySpaceItem emptySpaceItem19;
        private LayoutControlItem layoutControlItem30;
        private LayoutControlGroup layoutControlGroup18;
        private LayoutControlItem layoutControlItem31;
        private BackstageViewTabItem backstageViewTabItem1;
        private BarStaticItem barStaticItem9;
        private BarButtonItem barButtonItem2;
        private BarCheckItem barCheckItem2;
        private BarStaticItem barStaticItem10;
        private BarButtonItem barButtonItem3;
        private BarButtonItem barButtonItem4;
        private BarButtonItem barButtonItem5;
        private BarButtonItem barButtonItem6;
        private BarButtonItem barButtonItem7;
        private BarStaticItem barStaticItem11;
        private BarButtonItem barButtonItem8;
        private BarButtonItem barButtonItem9;
        private BarButtonItem barButtonItem10;
        private BarButtonItem barButtonItem11;
        private BarButtonItem barButtonItem12;
        private BarButtonItem barButtonItem13;
        private RibbonPage ribbonPage4;
        private RibbonPageGroup ribbonPageGroup7;
        private RibbonPageGroup ribbonPageGroup8;
        private RibbonPageGroup ribbonPageGroup9;
        private RibbonStatusBar ribbonStatusBar4;
        /// <summary>
        /// Like the other LookUpEdits, lkpSearchByCategory raises EditValueChanged when its
        /// selection changes, which includes changes made by code as well as by the user.
        /// </summary>
        private LookUpEdit lkpSearchByCategory;
        private LayoutControlGroup layoutControlGroup6;
        private LayoutControlGroup layoutControlGroup7;
        private SimpleLabelItem simpleLabelItem3;
        private LayoutControlItem layoutControlItem16;
        private LayoutControlItem layoutControlItem7;
        private SimpleLabelItem simpleLabelItem4;
        private LayoutControlItem layoutControlItem9;
        private SimpleLabelItem simpleLabelItem7;
        private RibbonControl ribbonControl6;
        private BackstageViewControl backstageViewControl6;
        private BackstageViewClientControl backstageViewClientControl22;
        private LayoutControl layoutControl17;
        private PictureEdit pictureEdit6;
        private CheckEdit checkEdit11;
        private LabelControl labelControl9;
        private ButtonEdit buttonEdit11;
        private LookUpEdit lookUpEdit2;
        private LayoutControlGroup layoutControlGroup21;
        private LayoutControlItem layoutControlItem41;
        private EmptySpaceItem emptySpaceItem24;
        private EmptySpaceItem emptySpaceItem25;
        private LayoutControlItem layoutControlItem42;
        private LayoutControlGroup layoutControlGroup22;
        private LayoutControlItem layoutControlItem43;
        private LayoutControlItem layoutControlItem44;
        private EmptySpaceItem emptySpaceItem56;
        private LayoutControlItem layoutControlItem45;
        private BackstageViewClientControl backstageViewClientControl7;
        private LayoutControl layoutControl18;
        private SimpleButton btnDownloadRevit;
        private RichEditControl richEditControl2;
        /// <summary>
        /// lblPreferredRevitVersion and lblInstalledRevitVersion are LabelControls, so they only
        /// display whatever text is assigned to them. Each is a separate field, so updating one
        /// leaves the other unchanged.
        /// </summary>
        private LabelControl lblPreferredRevitVersion;
        private LabelControl lblInstalledRevitVersion;
        private PictureEdit pictureEdit2;
        private RibbonControl ribbonControl7;
        private BackstageViewControl backstageViewControl7;
        private BackstageViewClientControl backstageViewClientControl8;
        private LayoutControl layoutControl19;
        /// <summary>
        /// toggleSwitch2 belongs to its own layout set. Its IsOn value is separate from
        /// toggleSwitch1 and toggleSwitch3, so reading one tells nothing about the others.
        /// </summary>
        private ToggleSwitch toggleSwitch2;
        private CheckEdit checkEdit12;
        private LabelControl labelControl8;
        private ButtonEdit buttonEdit10;
        private LayoutControlGroup layoutControlGroup29;
        private LayoutControlItem layoutControlItem50;
        private EmptySpaceItem emptySpaceItem26;
        private EmptySpaceItem emptySpaceItem27;
        private LayoutControlItem layoutControlItem51;
        private LayoutControlGroup layoutControlGroup30;
        private LayoutControlItem layoutControlItem52;
        private EmptySpaceItem emptySpaceItem28;
        private LayoutControlItem layoutControlItem53;
        private BackstageViewClientControl backstageViewClientControl9;
        private LayoutControl layoutControl20;
        private LayoutControlGroup layoutControlGroup31;
        private EmptySpaceItem emptySpaceItem29;
        private BackstageViewTabItem backstageViewTabItem3;
        private BackstageViewTabItem backstageViewTabItem4;
        private BarStaticItem barStaticItem18;
        private BarButtonItem barButtonItem27;
        private BarCheckItem barCheckItem5;
        private BarStaticItem barStaticItem19;
        private BarButtonItem barButtonItem28;
        private BarButtonItem barButtonItem29;
        private BarButtonItem barButtonItem30;
        private BarButtonItem barButtonItem31;
        private BarButtonItem barButtonItem32;
        private BarStaticItem barStaticItem20;
        private BarButtonItem barButtonItem34;
        private BarButtonItem barButtonItem35;
        private BarButtonItem barButtonItem36;
        private BarButtonItem barButtonItem37;
        private BarButtonItem barButtonItem38;
        private BarButtonItem barButtonItem39;
        private RibbonPage ribbonPage7;
        private RibbonPageGroup ribbonPageGroup16;
        private RibbonPageGroup ribbonPageGroup17;
        private RibbonPageGroup ribbonPageGroup18;
        private RibbonStatusBar ribbonStatusBar7;
        private LayoutControlGroup layoutControlGroup56;
        private EmptySpaceItem emptySpaceItem8;
        private LayoutControlItem layoutControlItem11;
        private LayoutControlItem layoutControlItem12;
        private LayoutControlItem layoutControlItem13;
        private LayoutControlItem layoutControlItem14;
        private LayoutControlItem layoutControlItem17;
        private EmptySpaceItem emptySpaceItem9;
        /// <summary>
        /// tab_Main and tab_Settings are further BackstageViewTabItems. A BackstageViewControl has
        /// one SelectedTab at a time, and changing it raises the control's SelectedTabChanged
        /// event.
        /// </summary>
        private BackstageViewTabItem tab_Main;
        private BackstageViewTabItem tab_Settings;
        private BarStaticItem barStaticItem15;
        private BarButtonItem barButtonItem26;
        private BarCheckItem barCheckItem4;
        private BarStaticItem barStaticItem16;
        /// <summary>
        /// btnDebug, btnAlert, btnInfo and btnError are four separate BarButtonItems. Each raises
        /// its own ItemClick, although a single handler on the ribbon's ItemClick event receives
        /// clicks from all of them.
        /// </summary>
        private BarButtonItem btnDebug;
        private BarButtonItem btnAlert;
        private BarButtonItem btnInfo;
        private BarButtonItem btnError;
        private BarButtonItem btnSettings;
        private BarStaticItem barStaticItem17;
        /// <summary>
        /// btnViewProduct1, btnViewProduct2, btnEditProduct and btnOpen are plain BarButtonItems.
        /// Their Enabled property controls whether a click raises ItemClick, and a disabled item
        /// raises none.
        /// </summary>
        private BarButtonItem btnViewProduct2;
        private BarButtonItem btnViewProduct1;
        private BarButtonItem btnEditProduct;
        private BarButtonItem btnOpen;
        private BarButtonItem barButtonItem33;
        private BarButtonItem barButtonItem162;
        private RibbonPage ribbonPage6;
        private RibbonPageGroup ribbonPageGroup13;
        private RibbonPageGroup ribbonPageGroup14;
        private RibbonPageGroup ribbonPageGroup15;
        private RibbonStatusBar ribbonStatusBar6;
        private RibbonControl ribbonControl5;
        private BackstageViewControl backstageViewControl5;
        private BackstageViewClientControl backstageViewClientControl6;
        private LayoutControl layoutControl15;
        private CheckEdit checkEdit10;
        private LabelControl labelControl6;
        private ButtonEdit buttonEdit9;
        private LayoutControlGroup layoutControlGroup19;
        private LayoutControlItem layoutControlItem32;
        private EmptySpaceItem emptySpaceItem20;
        private EmptySpaceItem emptySpaceItem21;
        private LayoutControlItem layoutControlItem33;
        private LayoutControlGroup layoutControlGroup20;
        private LayoutControlItem layoutControlItem34;
        private BackstageViewTabItem backstageViewTabItem2;
        private BarStaticItem barStaticItem12;
        private BarButtonItem barButtonItem14;
        private BarCheckItem barCheckItem3;
        private BarStaticItem barStaticItem13;
        private BarButtonItem barButtonItem15;
        private BarButtonItem barButtonItem16;
        private BarButtonItem barButtonItem17;
        private BarButtonItem barButtonItem18;
        private BarButtonItem barButtonItem19;
        private BarStaticItem barStaticItem14;
        private BarButtonItem barButtonItem20;
        private BarButtonItem barButtonItem21;
        private BarButtonItem barButtonItem22;
        private BarButtonItem barButtonItem23;
        private BarButtonItem barButtonItem24;
        private BarButtonItem barButtonItem25;
        private RibbonPage ribbonPage5;
        private RibbonPageGroup ribbonPageGroup10;
        private RibbonPageGroup ribbonPageGroup11;
        private RibbonPageGroup ribbonPageGroup12;
        private RibbonStatusBar ribbonStatusBar5;
        private RibbonControl ribbonControl18;
        private BackstageViewControl backstageViewControl18;
        private BackstageViewClientControl backstageViewClientControl23;
        private LayoutControl layoutControl34;
        private CheckEdit checkEdit24;
        private LabelControl labelControl22;
        private ButtonEdit buttonEdit22;
        private LayoutControlGroup layoutControlGroup57;
        private LayoutControlItem layoutControlItem94;
        private EmptySpaceItem emptySpaceItem57;
        private EmptySpaceItem emptySpaceItem58;
        private LayoutControlItem layoutControlItem95;
        private LayoutControlGroup layoutControlGroup58;
        private LayoutControlItem layoutControlItem96;
        private BackstageViewTabItem backstageViewTabItem17;
        private BarStaticItem barStaticItem51;
        private BarButtonItem barButtonItem163;
        private BarCheckItem barCheckItem16;
        private BarStaticItem barStaticItem52;
        private BarButtonItem barButtonItem164;
        private BarButtonItem barButtonItem165;
        private BarButtonItem barButtonItem166;
        private BarButtonItem barButtonItem167;
        private BarButtonItem barButtonItem168;
        private BarStaticItem barStaticItem53;
        private BarButtonItem barButtonItem169;
        private BarButtonItem barButtonItem170;
        private BarButtonItem barButtonItem171;
        private BarButtonItem barButtonItem172;
        private BarButtonItem barButtonItem173;
        private BarButtonItem barButtonItem174;
        private RibbonPage ribbonPage18;
        private RibbonPageGroup ribbonPageGroup49;
        private RibbonPageGroup ribbonPageGroup50;
        private RibbonPageGroup ribbonPageGroup51;
        private RibbonStatusBar ribbonStatusBar18;
        private CheckEdit checkEdit25;
        private RibbonControl ribbonControl19;
        private BackstageViewControl backstageViewControl19;
        private BackstageViewClientControl backstageViewClientControl24;
        private LayoutControl layoutControl35;
        private CheckEdit checkEdit26;
        private LabelControl labelControl23;
        private ButtonEdit buttonEdit23;
        private LayoutControlGroup layoutControlGroup59;
        private LayoutControlItem layoutControlItem97;
        private EmptySpaceItem emptySpaceItem59;
        private EmptySpaceItem emptySpaceItem60;
        private LayoutControlItem layoutControlItem98;
        private LayoutControlGroup layoutControlGroup60;
        private LayoutControlItem layoutControlItem99;
        private BackstageViewTabItem backstageViewTabItem18;
        private BarStaticItem barStaticItem54;
        private BarButtonItem barButtonItem175;
        private BarCheckItem barCheckItem17;
        private BarStaticItem barStaticItem55;
        private BarButtonItem barButtonItem176;
        private BarButtonItem barButtonItem177;
        private BarButtonItem barButtonItem178;
        private BarButtonItem barButtonItem179;
        private BarButtonItem barButtonItem180;
        private BarStaticItem barStaticItem56;
        private BarButtonItem barButtonItem181;
        private BarButtonItem barButtonItem182;
        private BarButtonItem barButtonItem183;
        private BarButtonItem barButtonItem184;
        private BarButtonItem barButtonItem185;
        private BarButtonItem barButtonItem186;
        private RibbonPage ribbonPage19;
        private RibbonPageGroup ribbonPageGroup52;
        private RibbonPageGroup ribbonPageGroup53;
        private RibbonPageGroup ribbonPageGroup54;
        private RibbonStatusBar ribbonStatusBar19;
        private CheckEdit checkEdit27;
        private RibbonControl ribbonControl20;
        private BackstageViewControl backstageViewControl20;
        private BackstageViewClientControl backstageViewClientControl25;
        private LayoutControl layoutControl36;
        private CheckEdit checkEdit28;
        private LabelControl labelControl24;
        private ButtonEdit buttonEdit24;
        private LayoutControlGroup layoutControlGroup61;
        private LayoutControlItem layoutControlItem100;
        private EmptySpaceItem emptySpaceItem61;
        private EmptySpaceItem emptySpaceItem62;
        private LayoutControlItem layoutControlItem101;
        private LayoutControlGroup layoutControlGroup62;
        private LayoutControlItem layoutControlItem102;
        private BackstageViewTabItem backstageViewTabItem19;
        private BarStaticItem barStaticItem57;
        private BarButtonItem barButtonItem187;
        private BarCheckItem barCheckItem18;
        private BarStaticItem barStaticItem58;
        private BarButtonItem barButtonItem188;
        private BarButtonItem barButtonItem189;
        private BarButtonItem barButtonItem190;
        private BarButtonItem barButtonItem191;
        private BarButtonItem barButtonItem192;
        private BarStaticItem barStaticItem59;
        private BarButtonItem barButtonItem193;
        private BarButtonItem barButtonItem194;
        private BarButtonItem barButtonItem195;
        private BarButtonItem barButtonItem196;
        private BarButtonItem barButtonItem197;
        private BarButtonItem barButtonItem198;
        private RibbonPage ribbonPage20;
        private RibbonPageGroup ribbonPageGroup55;
        private RibbonPageGroup ribbonPageGroup56;
        private RibbonPageGroup ribbonPageGroup57;
        private RibbonStatusBar ribbonStatusBar20;
        private CheckEdit checkEdit29;
        private RibbonControl ribbonControl21;
        private BackstageViewControl backstageViewControl21;
        private BackstageViewClientControl backstageViewClientControl26;
        private LayoutControl layoutControl37;
        private CheckEdit checkEdit30;
        private LabelControl labelControl25;
        private ButtonEdit buttonEdit25;
        private LayoutControlGroup layoutControlGroup63;
        private LayoutControlItem layoutControlItem103;
        private EmptySpaceItem emptySpaceItem63;
        private EmptySpaceItem emptySpaceItem64;
        private LayoutControlItem layoutControlItem104;
        private LayoutControlGroup layoutControlGroup64;
        private LayoutControlItem layoutControlItem105;
        private BackstageViewTabItem backstageViewTabItem20;
        private BarStaticItem barStaticItem60;
        private BarButtonItem barButtonItem199;
        private BarCheckItem barCheckItem19;
        private BarStaticItem barStaticItem61;
        private BarButtonItem barButtonItem200;
        private BarButtonItem barButtonItem201;
        private BarButtonItem barButtonItem202;
        private BarButtonItem barButtonItem203;
        private BarButtonItem barButtonItem204;
        private BarStaticItem barStaticItem62;
        private BarButtonItem barButtonItem205;
        private BarButtonItem barButtonItem206;
        private BarButtonItem barButtonItem207;
        private BarButtonItem barButtonItem208;
        private BarButtonItem barButtonItem209;
        private BarButtonItem barButtonItem210;
        private RibbonPage ribbonPage21;
        private RibbonPageGroup ribbonPageGroup58;
        private RibbonPageGroup ribbonPageGroup59;
        private RibbonPageGroup ribbonPageGroup60;
        private RibbonStatusBar ribbonStatusBar21;
        private CheckEdit checkEdit31;
        private RibbonControl ribbonControl22;
        private BackstageViewControl backstageViewControl22;
        private BackstageViewClientControl backstageViewClientControl27;
        private LayoutControl layoutControl38;
        private CheckEdit checkEdit32;
        private LabelControl labelControl26;
        private ButtonEdit buttonEdit26;
        private LayoutControlGroup layoutControlGroup65;
        private LayoutControlItem layoutControlItem106;
        private EmptySpaceItem emptySpaceItem65;
        private EmptySpaceItem emptySpaceItem66;
        private LayoutControlItem layoutControlItem107;
        private LayoutControlGroup layoutControlGroup66;
        private LayoutControlItem layoutControlItem108;
        private BackstageViewTabItem backstageViewTabItem21;
        private BarStaticItem barStaticItem63;
        private BarButtonItem barButtonItem211;
        private BarCheckItem barCheckItem20;
        private BarStaticItem barStaticItem64;
        private BarButtonItem barButtonItem212;
        private BarButtonItem barButtonItem213;
        private BarButtonItem barButtonItem214;
        private BarButtonItem barButtonItem215;
        private BarButtonItem barButtonItem216;
        private BarStaticItem barStaticItem65;
        private BarButtonItem barButtonItem217;
        private BarButtonItem barButtonItem218;
        private BarButtonItem barButtonItem219;
        private BarButtonItem barButtonItem220;
        private BarButtonItem barButtonItem221;
        private BarButtonItem barButtonItem222;
        private RibbonPage ribbonPage22;
        private RibbonPageGroup ribbonPageGroup61;
        private RibbonPageGroup ribbonPageGroup62;
        private RibbonPageGroup ribbonPageGroup63;
        private RibbonStatusBar ribbonStatusBar22;
        private SimpleLabelItem simpleLabelItem9;
        private LayoutControlItem layoutControlItem109;
        private SimpleLabelItem simpleLabelItem10;
        private LayoutControlItem layoutControlItem110;
        private SimpleLabelItem simpleLabelItem11;
        private LayoutControlItem layoutControlItem111;
        private SimpleLabelItem simpleLabelItem12;
        private LayoutControlItem layoutControlItem112;
        /// <summary>
        /// layoutControlGroup8 and layoutControlGroup67 are further group nodes. A group can be
        /// collapsed or hidden through its properties, which also hides every layout item nested
        /// inside it.
        /// </summary>
        private LayoutControlGroup layoutControlGroup8;
        private LayoutControlGroup layoutControlGroup67;
        /// <summary>
        /// A HyperlinkLabelControl raises HyperlinkClick when a link in its text is clicked. It
        /// does not open the link itself, so what happens depends entirely on the handler attached
        /// to that event.
        /// </summary>
        private HyperlinkLabelControl hyperlinkLabelControl1;
        private LayoutControlItem layoutControlItem8;
        #endregion

        /// <summary>
        /// Unlike the private control fields above, ribbonControl1 is public, so any class holding
        /// a reference to the form can read or replace it. Placing it outside the Controls region
        /// affects only editor folding.
        /// </summary>
        public RibbonControl ribbonControl1;

        private EmptySpaceItem emptySpaceItem4;
        private SimpleLabelItem simpleLabelItem5;
        private LookUpEdit lkpTest;
        private CheckEdit checkEdit23;
        private SimpleLabelItem simpleLabelItem6;
        private LayoutControlItem layoutControlItem18;
        private LookUpEdit lkpTrapSize;
        /// <summary>
        /// The x suffix keeps this name apart from layoutControlItem29, which is already declared
        /// above. C# allows only one member with a given name in a type across all its partial
        /// declarations, so the two names must differ.
        /// </summary>
        private LayoutControlItem layoutControlItem29x;
        private SimpleLabelItem simpleLabelItem13;
        private BarCheckItem barCheckItem21;
        private BarButtonItem barButtonItem223;
        /// <summary>
        /// A RangeTrackBarControl has two thumbs. Its Value is a TrackBarRange whose Minimum and
        /// Maximum are ints kept within Properties.Minimum and Properties.Maximum. For example,
        /// with bounds 0 and 100, dragging the thumbs to 20 and 75 gives Value.Minimum 20 and
        /// Value.Maximum 75.
        /// </summary>
        private RangeTrackBarControl trackRangeMinMax;
        private LayoutControlItem layoutControlItem46;
        /// <summary>
        /// A SpinEdit holds a decimal Value. When Properties.MinValue and MaxValue are both zero it
        /// has no bounds. Nothing in these declarations links numSpin1 and numSpin2 to
        /// trackRangeMinMax, so keeping them in step needs code that copies each change across.
        /// </summary>
        private SpinEdit numSpin1;
        private SpinEdit numSpin2;
        private LayoutControlGroup layoutControlGroup23;
        /// <summary>
        /// The x suffix separates this name from layoutControlItem30, which is declared earlier in
        /// the Controls region; without it the class would not compile.
        /// </summary>
        private LayoutControlItem layoutControlItem30x;
        private LayoutControlItem layoutControlItem47;
        /// <summary>
        /// lkpModifierSelector and lkpTest are LookUpEdits whose EditValue is the ValueMember value
        /// of the chosen row. They share no data source or selection unless code connects them.
        /// </summary>
        private LookUpEdit lkpModifierSelector;
        private LayoutControlItem layoutControlItem48;
        private SimpleLabelItem simpleLabelItem14;
        private CheckEdit checkEdit33;
        private SimpleLabelItem simpleLabelItem15;
        private LayoutControlItem layoutControlItem49;
        private LookUpEdit lookUpEdit3;
        private LayoutControlItem layoutControlItem113;
        private SimpleLabelItem simpleLabelItem16;
        private CheckEdit checkEdit34;
        private CheckEdit checkEdit35;
        private LayoutControlItem layoutControlItem114;
        private LayoutControlItem layoutControlItem115;
        private BarButtonItem barButtonItem224;
        /// <summary>
        /// A WinForms Timer raises Tick on the UI thread only after Enabled is set to true or Start
        /// is called. Its Interval is in milliseconds, so 500 gives two ticks a second. A Tick
        /// handler that runs longer than the interval delays later ticks rather than overlapping
        /// them.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// A ToolTipController controls how tooltips appear and can raise an event before each one
        /// is shown. Controls use it only when they are attached to it through their
        /// ToolTipController property.
        /// </summary>
        private ToolTipController toolTipController1;
        /// <summary>
        /// A BarEditItem hosts an editor in a bar. Its Edit property points at a repository item
        /// such as repositoryItemProgressBar1, which holds the editor settings, while the value
        /// shown lives in the BarEditItem's EditValue. With Minimum 0 and Maximum 100, an EditValue
        /// of 40 fills 40 percent of the bar.
        /// </summary>
        private BarEditItem barEditItem1;
        private RepositoryItemProgressBar repositoryItemProgressBar1;
        private BarButtonItem barButtonItem225;
        private BarButtonItem barButtonItem226;
        /// <summary>
        /// A BarAndDockingController holds shared paint and look-and-feel settings. Every bar
        /// manager or ribbon linked to it uses those settings, so a change made here applies to all
        /// of them at once.
        /// </summary>
        private BarAndDockingController barAndDockingController1;
        private AccordionControl accordionControl2;
        private LayoutControlItem layoutControlItem116;
        /// <summary>
        /// A FilteringUIContext generates filter editors from the properties of a model type. It
        /// passes the combined filter criteria to the control set as its Client, so without a
        /// Client the editors filter nothing.
        /// </summary>
        private FilteringUIContext filteringUIContext1;
        /// <summary>
        /// A BackstageViewManager handles backstage views outside the usual RibbonControl
        /// application button. It is a separate component from the BackstageViewControl fields
        /// above.
        /// </summary>
        private BackstageViewManager backstageViewManager1;
        private CheckEdit checkEdit36;
        private SimpleLabelItem simpleLabelItem17;
        private LayoutControlItem layoutControlItem117;
        /// <summary>
        /// lookUpEdit4 to lookUpEdit7 are four more LookUpEdits, each placed in its own layout
        /// item. Each raises its own EditValueChanged, so code that depends on a combination of
        /// their values has to read all of them.
        /// </summary>
        private LookUpEdit lookUpEdit4;
        private LayoutControlItem layoutControlItem118;
        private SimpleLabelItem simpleLabelItem18;
        private LookUpEdit lookUpEdit5;
        private LayoutControlItem layoutControlItem119;
        private SimpleLabelItem simpleLabelItem19;
        private LookUpEdit lookUpEdit6;
        private LayoutControlItem layoutControlItem120;
        private SimpleLabelItem simpleLabelItem20;
        private LookUpEdit lookUpEdit7;
        private LayoutControlItem layoutControlItem121;
        private SimpleLabelItem simpleLabelItem21;
        private BarButtonItem barButtonItem227;
        /// <summary>
        /// popupMenu1 is a second PopupMenu beside contextMenuSearchShape. A PopupMenu appears only
        /// when ShowPopup is called or when it is assigned as a control's popup menu through the
        /// bar manager.
        /// </summary>
        private PopupMenu popupMenu1;
        private BarButtonItem barButtonItem228;
        private EmptySpaceItem emptySpaceItem67;
        private BarButtonItem barButtonItem229;
        private CheckEdit checkEdit37;
        private LayoutControlItem layoutControlItem122;
        private BarButtonItem barButtonItem230;
        /// <summary>
        /// A RadioGroup's EditValue is the Value of the selected item, and SelectedIndex is its
        /// position, or -1 when no item is selected. For three items with values 10, 20 and 30,
        /// choosing the second gives SelectedIndex 1 and EditValue 20.
        /// </summary>
        private RadioGroup radioGroup1;
        private RadioGroup radioGroup2;
        private RadioGroup radioGroup3;
        private LayoutControlGroup layoutControlGroup24;
        private LayoutControlItem layoutControlItem123;
        private LayoutControlItem layoutControlItem124;
        private LayoutControlItem layoutControlItem125;
        private RadioGroup radioGroup4;
        private LayoutControlItem layoutControlItem126;
        /// <summary>
        /// An HtmlTemplate pairs an HTML string with a CSS string. A DevExpress control that uses
        /// it renders its items from that markup, and data fields are inserted through ${FieldName}
        /// placeholders.
        /// </summary>
        private HtmlTemplate htmlTemplate1;
        /// <summary>
        /// public, so other classes can read or replace this HtmlTemplateCollection, which holds
        /// several HtmlTemplate items. Replacing the collection object does not change controls
        /// that already hold a reference to a template from the old one.
        /// </summary>
        public HtmlTemplateCollection AxisHtmlTemplateCollection;
        private BarButtonItem barButtonItem231;
        private SimpleButton simpleButton3;
        private SimpleButton simpleButton4;
        private LayoutControlItem layoutControlItem127;
        private LayoutControlItem layoutControlItem128;
        /// <summary>
        /// checkEdit38 is one more CheckEdit, each with its own Checked state. Setting Checked from
        /// code raises CheckedChanged just as a user click does, so handlers must allow for changes
        /// that code triggers.
        /// </summary>
        private CheckEdit checkEdit38;
        private SimpleLabelItem simpleLabelItem22;
        private LayoutControlItem layoutControlItem129;
        /// <summary>
        /// htmlTemplate2 is separate from htmlTemplate1. Editing its Template or Styles text
        /// changes only the controls that use this template.
        /// </summary>
        private HtmlTemplate htmlTemplate2;
    }
}
