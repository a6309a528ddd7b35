/*
 * Holds the state and the DevExpress control fields of a ribbon form in a Revit add-in; this part
 * of the partial class declares fields only and runs no logic. Three static fields and four public
 * string constants belong to the class rather than to a form instance, so every instance and any
 * outside caller reads and writes the same values. Per-instance state covers the Revit command
 * data, an auth token, a few ProductNew references, a change-notifying BindingList of products and
 * a string. The rest are private control fields (layout, grid, accordion, ribbon, backstage, bar
 * items, a timer and a wait-form manager). Every field starts as null, false or zero unless it has
 * an initializer, so code in other parts of the class must assign a field before using it.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraRichEdit;
using DevExpress.XtraSplashScreen;
using DevExpress.Utils;
using DevExpress.Utils.Filtering;
using DevExpress.Utils.Html;
using TelnoBex.Classes;
using Autodesk.Revit.UI;
using PelteDex.CommonFunctions;

namespace PelteDex
{
    public partial class frmProductSelector : DevExpress.XtraBars.Ribbon.RibbonForm
    {

        #region *** DEFINES ***
        /// <summary>
        /// Static, so one value is shared by every instance of this form and stays set after a form
        /// closes, for as long as the add-in's app domain is loaded. Starts null; anything that
        /// reads it must cope with null until some code assigns it.
        /// </summary>
        public static Method method = null;

        /// <summary>
        /// A public const string: code in another assembly that reads it gets the value copied in
        /// when that assembly is built. Changing the text means rebuilding those assemblies too.
        /// Being const, it can also serve as a case label in a switch on a string.
        /// </summary>
        public const string STR_Automatic = "Automatic";
        /// <summary>
        /// Same const rules as the string above. The four STR_ constants are separate values;
        /// comparing them with == or string.Equals is ordinal and case-sensitive, so "both" would
        /// not match this one.
        /// </summary>
        public const string STR_Both = "Both";
        /// <summary>
        /// Compile-time constant, like the others in this group, and usable in switch labels and
        /// attribute arguments where only constants are allowed.
        /// </summary>
        public const string STR_Imperial = "Imperial";
        /// <summary>
        /// The last of the four string constants; it follows the same copy-on-build rule, so stale
        /// copies can persist in other assemblies until they are rebuilt.
        /// </summary>
        public const string STR_Metric = "Metric";

        /// <summary>
        /// Readonly, so it can be set only here or in a constructor of this class; after
        /// construction the reference is fixed, though the object behind the interface may still
        /// change its own state. It is null unless a constructor assigns it.
        /// </summary>
        private readonly IImageService ImageService;
        #endregion


        #region *** Publics ***
        /// <summary>
        /// Static and public, so every form instance and any outside code share and can replace
        /// this one reference; nothing here synchronizes access across threads. Starts null.
        /// </summary>
        public static TelnoBex.Classes.Config OfflineConfig = null;
        /// <summary>
        /// Paired with the static config above and shares its rules: a single class-wide reference,
        /// public, writable from anywhere, null until assigned.
        /// </summary>
        public static TelnoBex.Classes.Config OnlineConfig = null;
        #endregion


        #region *** Privates ***
        /// <summary>
        /// Instance field typed with the fully qualified name; unlike the product fields below it
        /// carries no debugger attribute, so it shows in the debugger's variable windows. Null
        /// until assigned.
        /// </summary>
        private TelnoBex.Classes.ProductNew SelectedProduct;
        /// <summary>
        /// Per-form token object from the TelnoBex namespace (not TelnoBex.Classes); null until
        /// assigned, so code reading it must cope with that.
        /// </summary>
        private TelnoBex.Token authToken;
        /// <summary>
        /// DebuggerBrowsable with Never hides just the next field from the debugger's Locals and
        /// Watch views when the form object is expanded; it changes nothing at run time. Each
        /// hidden field below carries its own copy, since the attribute applies to one declaration
        /// only.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ExternalCommandData commandData;
        /// <summary>
        /// Hidden from the debugger like the field above; to inspect it while stepping, type the
        /// field name directly into a Watch window.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ProductNew currentProduct;
        /// <summary>
        /// BindingList raises ListChanged when items are added, removed or replaced, and also when
        /// an item that implements INotifyPropertyChanged changes a property, so controls bound to
        /// the list refresh themselves. Assigning a new list to this field raises nothing; a
        /// binding that held the old list keeps showing the old one until rebound.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BindingList<ProductNew> productList;
        /// <summary>
        /// A separate ProductNew reference from the two above; all three are independent fields,
        /// and setting one does not update the others.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ProductNew lastProduct;
        /// <summary>
        /// Plain string field, null until assigned; string.IsNullOrEmpty treats null and an empty
        /// value alike if both should count as unset.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string replacementSymbol;
        #endregion

        #region *** CONTROLS ***
        /// <summary>
        /// The fields from here to the end hold UI components. All are private except two, so only
        /// parts of this partial class can reach them. A field that is declared but never created
        /// or added to a parent control has no effect on screen and stays null.
        /// </summary>
        private LayoutControl layoutControl9;
        /// <summary>
        /// A LayoutControl arranges its items through a root LayoutControlGroup; groups nest, and
        /// each LayoutControlItem inside wraps exactly one control and sizes it to the cell the
        /// layout gives it.
        /// </summary>
        private LayoutControlGroup lcGroup10;
        /// <summary>
        /// BindingSource sits between a data object and the controls bound to it; its Position,
        /// Filter and Sort apply to every control bound through it, and replacing its DataSource
        /// rebinds them all at once.
        /// </summary>
        private BindingSource bindingSource11;
        /// <summary>
        /// GridControl is a host; the records are drawn by the view assigned as its MainView, and a
        /// grid can register several views and switch between them.
        /// </summary>
        private GridControl productGrid;
        /// <summary>
        /// WinExplorerView draws each record as a card rather than as a row; its OptionsView.Style
        /// picks among sizes such as extra large, large, medium and small icons, list, tiles and
        /// content, and the columns mapped in ColumnSet decide which field supplies text, check box
        /// and image.
        /// </summary>
        private WinExplorerView productView;
        private LayoutControlItem lcItem14;
        /// <summary>
        /// ImageComboBoxEdit items each carry a value, a description and an image index; EditValue
        /// returns the value of the chosen item, not its display text.
        /// </summary>
        private ImageComboBoxEdit viewStyleCombo;
        private LayoutControlItem lcItem16;
        /// <summary>
        /// EmptySpaceItem holds no control; it absorbs leftover room so neighbouring items keep
        /// their size when the form is resized.
        /// </summary>
        private EmptySpaceItem emptySpace17;
        /// <summary>
        /// DevExpress SearchControl can be tied to a searchable control through its Client
        /// property; once tied, typed text filters that client's records, and with no client it
        /// only holds text.
        /// </summary>
        private SearchControl searchControl;
        private LayoutControlItem lcItem19;
        /// <summary>
        /// RibbonPage is a tab on a RibbonControl; its RibbonPageGroup children hold the links to
        /// bar items, and a group with no item links shows nothing.
        /// </summary>
        private RibbonPage ribbonPage20;
        private RibbonPageGroup ribbonGroup21;
        private RibbonPageGroup ribbonGroup22;
        /// <summary>
        /// A RibbonStatusBar shows items only after its Ribbon property points at a RibbonControl,
        /// since the items belong to that ribbon's item collection.
        /// </summary>
        private RibbonStatusBar ribbonStatus23;
        private RibbonPage ribbonPage24;
        /// <summary>
        /// AccordionControl shows a tree of AccordionControlElement entries; an element with a
        /// ContentContainer shows that container's hosted controls when expanded instead of child
        /// elements.
        /// </summary>
        private AccordionControl accordion25;
        /// <summary>
        /// AccordionContentContainer is the panel an accordion element expands into; a full
        /// LayoutControl can sit inside it, as the layout and group fields that follow suggest by
        /// their types.
        /// </summary>
        private AccordionContentContainer container26;
        private LayoutControl layoutControl27;
        private LayoutControlGroup lcGroup28;
        private AccordionControlElement element29;
        private LayoutControlItem lcItem30;
        /// <summary>
        /// LookUpEdit shows rows from its DataSource; EditValue holds the ValueMember of the chosen
        /// row while the text shows the DisplayMember, so code reading a selection should read
        /// EditValue.
        /// </summary>
        private LookUpEdit seriesLookUp;
        private LayoutControlGroup lcGroup32;
        private LayoutControlItem lcItem33;
        private AccordionContentContainer container34;
        private LayoutControl layoutControl35;
        private LayoutControlGroup lcGroup36;
        private LayoutControlGroup lcGroup37;
        private AccordionControlElement element38;
        private AccordionContentContainer container39;
        private LayoutControl layoutControl40;
        private LayoutControlGroup lcGroup41;
        private LayoutControlGroup lcGroup42;
        private AccordionControlElement element43;
        /// <summary>
        /// SplitterItem lets the user drag to resize the layout items on either side of it; the
        /// sizes it produces can be saved and restored with the layout.
        /// </summary>
        private SplitterItem splitterItem44;
        /// <summary>
        /// BarStaticItem shows a caption only and takes no input; setting its Caption from code is
        /// how such a status item changes.
        /// </summary>
        private BarStaticItem VisibleCountItem;
        private SimpleButton simpleButton46;
        private LayoutControlItem lcItem47;
        private EmptySpaceItem emptySpace48;
        /// <summary>
        /// BarButtonItem raises ItemClick when clicked in any ribbon, toolbar or popup that links
        /// to it; one item can have several links and all of them fire the same event.
        /// </summary>
        private BarButtonItem onlineButton;
        /// <summary>
        /// BarCheckItem flips its Checked state on each click and raises CheckedChanged; setting
        /// Checked from code raises that event as well.
        /// </summary>
        private BarCheckItem offlineModeItem;
        /// <summary>
        /// Another caption-only status item, separate from the one above; each BarStaticItem keeps
        /// its own Caption.
        /// </summary>
        private BarStaticItem TotalCountItem;
        private BarButtonItem barButton52;
        /// <summary>
        /// Inside this class the simple name ContextMenu finds this PopupMenu field first, before
        /// any inherited member or type that shares the name. A PopupMenu appears only when
        /// ShowPopup is called with a screen point.
        /// </summary>
        private PopupMenu ContextMenu;
        private BarButtonItem barButton54;
        private BarButtonItem barButton55;
        /// <summary>
        /// FolderBrowserDialog is modal; SelectedPath is meaningful only when ShowDialog returns
        /// DialogResult.OK, and a cancelled dialog leaves the previous path in place.
        /// </summary>
        private FolderBrowserDialog folderDialog56;
        private BarButtonItem removeButton;
        private SimpleButton simpleButton58;
        private LayoutControlItem lcItem59;
        private BarButtonItem barButton60;
        private BarStaticItem barStatic61;
        /// <summary>
        /// A separate BarButtonItem field like its neighbours; the numbered and named bar items are
        /// distinct objects, and clicking one raises only its own ItemClick.
        /// </summary>
        private BarButtonItem syncButton;
        private BarButtonItem barButton63;
        private BarButtonItem barButton64;
        /// <summary>
        /// A different object from onlineButton; both are BarButtonItem fields, and handlers
        /// attached to one do not run for the other.
        /// </summary>
        private BarButtonItem onlineButton2;
        private BarButtonItem barButton66;
        private BarButtonItem barButton67;
        private CheckEdit checkEdit68;
        /// <summary>
        /// A second RibbonControl field. Many such sets follow, each pairing a RibbonControl with
        /// its own backstage view, client controls, tabs, bar items, page, groups and status bar.
        /// Declaring one does nothing until it is added to a parent control or set as the form's
        /// Ribbon, and a RibbonForm merges its title bar with just the ribbon in its Ribbon
        /// property.
        /// </summary>
        private RibbonControl ribbonControl69;
        /// <summary>
        /// BackstageViewControl is the full-window menu opened from a ribbon's application button;
        /// its tab items each show one BackstageViewClientControl as their content when selected.
        /// </summary>
        private BackstageViewControl backstageControl70;
        private BackstageViewClientControl backstageClient71;
        private LayoutControl layoutControl72;
        private CheckEdit checkEdit73;
        private LabelControl labelControl74;
        private ButtonEdit buttonEdit75;
        private LayoutControlGroup lcGroup76;
        private LayoutControlItem lcItem77;
        private EmptySpaceItem emptySpace78;
        private EmptySpaceItem emptySpace79;
        private LayoutControlItem lcItem80;
        private LayoutControlGroup lcGroup81;
        private LayoutControlItem lcItem82;
        /// <summary>
        /// BackstageViewTabItem shows its ContentControl when selected; a tab whose ContentControl
        /// is null shows an empty pane.
        /// </summary>
        private BackstageViewTabItem backstageTab83;
        private BarStaticItem barStatic84;
        private BarButtonItem barButton85;
        private BarCheckItem barCheck86;
        private BarStaticItem barStatic87;
        private BarButtonItem barButton88;
        private BarButtonItem barButton89;
        private BarButtonItem barButton90;
        private BarButtonItem barButton91;
        private BarButtonItem barButton92;
        private BarStaticItem barStatic93;
        private BarButtonItem barButton94;
        private BarButtonItem barButton95;
        private BarButtonItem barButton96;
        private BarButtonItem barButton97;
        private BarButtonItem barButton98;
        private BarButtonItem barButton99;
        private RibbonPage ribbonPage100;
        private RibbonPageGroup ribbonGroup101;
        private RibbonPageGroup ribbonGroup102;
        private RibbonPageGroup ribbonGroup103;
        private RibbonStatusBar ribbonStatus104;
        /// <summary>
        /// SimpleLabelItem is a layout item that draws text without wrapping any control, so it has
        /// no EditValue and raises no input events.
        /// </summary>
        private SimpleLabelItem simpleLabel105;
        private LayoutControlItem lcItem106;
        private RibbonControl ribbonControl107;
        private BackstageViewControl backstageControl108;
        private BackstageViewClientControl backstageClient109;
        private LayoutControl layoutControl110;
        private CheckEdit checkEdit111;
        private LabelControl labelControl112;
        private ButtonEdit buttonEdit113;
        private LayoutControlGroup lcGroup114;
        private LayoutControlItem lcItem115;
        private EmptySpaceItem emptySpace116;
        private EmptySpaceItem emptySpace117;
        private LayoutControlItem lcItem118;
        private LayoutControlGroup lcGroup119;
        private LayoutControlItem lcItem120;
        private BackstageViewTabItem backstageTab121;
        private BarStaticItem barStatic122;
        private BarButtonItem barButton123;
        private BarCheckItem barCheck124;
        private BarStaticItem barStatic125;
        private BarButtonItem barButton126;
        private BarButtonItem barButton127;
        private BarButtonItem barButton128;
        private BarButtonItem barButton129;
        private BarButtonItem barButton130;
        private BarStaticItem barStatic131;
        private BarButtonItem barButton132;
        private BarButtonItem barButton133;
        private BarButtonItem barButton134;
        private BarButtonItem barButton135;
        private BarButtonItem barButton136;
        private BarButtonItem barButton137;
        private RibbonPage ribbonPage138;
        private RibbonPageGroup ribbonGroup139;
        private RibbonPageGroup ribbonGroup140;
        private RibbonPageGroup ribbonGroup141;
        private RibbonStatusBar ribbonStatus142;
        private RibbonControl ribbonControl143;
        private BackstageViewControl backstageControl144;
        private BackstageViewClientControl backstageClient145;
        private LayoutControl layoutControl146;
        private CheckEdit checkEdit147;
        private LabelControl labelControl148;
        private ButtonEdit buttonEdit149;
        private LayoutControlGroup lcGroup150;
        private LayoutControlItem lcItem151;
        private EmptySpaceItem emptySpace152;
        private EmptySpaceItem emptySpace153;
        private LayoutControlItem lcItem154;
        private LayoutControlGroup lcGroup155;
        private LayoutControlItem lcItem156;
        private BackstageViewTabItem backstageTab157;
        private BarStaticItem barStatic158;
        private BarButtonItem barButton159;
        private BarCheckItem barCheck160;
        private BarStaticItem barStatic161;
        private BarButtonItem barButton162;
        private BarButtonItem barButton163;
        private BarButtonItem barButton164;
        private BarButtonItem barButton165;
        private BarButtonItem barButton166;
        private BarStaticItem barStatic167;
        private BarButtonItem barButton168;
        private BarButtonItem barButton169;
        private BarButtonItem barButton170;
        private BarButtonItem barButton171;
        private BarButtonItem barButton172;
        private BarButtonItem barButton173;
        private RibbonPage ribbonPage174;
        private RibbonPageGroup ribbonGroup175;
        private RibbonPageGroup ribbonGroup176;
        private RibbonPageGroup ribbonGroup177;
        private RibbonStatusBar ribbonStatus178;
        private RibbonControl ribbonControl179;
        private BackstageViewControl backstageControl180;
        private BackstageViewClientControl backstageClient181;
        private LayoutControl layoutControl182;
        /// <summary>
        /// ToggleSwitch is an on/off editor; its IsOn property mirrors its boolean EditValue.
        /// </summary>
        private ToggleSwitch toggleSwitch183;
        private CheckEdit checkEdit184;
        private LabelControl labelControl185;
        private ButtonEdit buttonEdit186;
        private LayoutControlGroup lcGroup187;
        private LayoutControlItem lcItem188;
        private EmptySpaceItem emptySpace189;
        private EmptySpaceItem emptySpace190;
        private LayoutControlItem lcItem191;
        private LayoutControlGroup lcGroup192;
        private LayoutControlItem lcItem193;
        private EmptySpaceItem emptySpace194;
        private LayoutControlItem lcItem195;
        private BackstageViewClientControl backstageClient196;
        private LayoutControl layoutControl197;
        private LayoutControlGroup lcGroup198;
        private EmptySpaceItem emptySpace199;
        private BackstageViewTabItem backstageTab200;
        private BackstageViewTabItem backstageTab201;
        private BarStaticItem barStatic202;
        private BarButtonItem barButton203;
        private BarCheckItem barCheck204;
        private BarStaticItem barStatic205;
        private BarButtonItem barButton206;
        private BarButtonItem barButton207;
        private BarButtonItem barButton208;
        private BarButtonItem barButton209;
        private BarButtonItem barButton210;
        private BarStaticItem barStatic211;
        private BarButtonItem barButton212;
        private BarButtonItem barButton213;
        private BarButtonItem barButton214;
        private BarButtonItem barButton215;
        private BarButtonItem barButton216;
        private BarButtonItem barButton217;
        private RibbonPage ribbonPage218;
        private RibbonPageGroup ribbonGroup219;
        private RibbonPageGroup ribbonGroup220;
        private RibbonPageGroup ribbonGroup221;
        private RibbonStatusBar ribbonStatus222;
        private AccordionContentContainer container223;
        private AccordionControlElement element224;
        private RibbonControl ribbonControl225;
        private BackstageViewControl backstageControl226;
        private BackstageViewClientControl backstageClient227;
        private LayoutControl layoutControl228;
        /// <summary>
        /// PictureEdit shows an image from its EditValue or Image property and can let the user
        /// load or clear the picture unless it is set read-only.
        /// </summary>
        private PictureEdit pictureEdit229;
        private CheckEdit checkEdit230;
        private LabelControl labelControl231;
        private ButtonEdit buttonEdit232;
        private LookUpEdit lookUpEdit233;
        private LayoutControlGroup lcGroup234;
        private LayoutControlItem lcItem235;
        private EmptySpaceItem emptySpace236;
        private EmptySpaceItem emptySpace237;
        private LayoutControlItem lcItem238;
        private LayoutControlGroup lcGroup239;
        private LayoutControlItem lcItem240;
        private LayoutControlItem lcItem241;
        private EmptySpaceItem emptySpace242;
        private LayoutControlItem lcItem243;
        private BackstageViewClientControl backstageClient244;
        private LayoutControl layoutControl245;
        private SimpleButton simpleButton246;
        /// <summary>
        /// RichEditControl edits formatted documents; its Text property returns plain text only,
        /// while the formatted content is reached through Document or the RTF and HTML properties.
        /// </summary>
        private RichEditControl richEditor247;
        private LabelControl labelControl248;
        private LabelControl labelControl249;
        private PictureEdit pictureEdit250;
        private RibbonControl ribbonControl251;
        private BackstageViewControl backstageControl252;
        private BackstageViewClientControl backstageClient253;
        private LayoutControl layoutControl254;
        private ToggleSwitch toggleSwitch255;
        private CheckEdit checkEdit256;
        private LabelControl labelControl257;
        private ButtonEdit buttonEdit258;
        private LayoutControlGroup lcGroup259;
        private LayoutControlItem lcItem260;
        private EmptySpaceItem emptySpace261;
        private EmptySpaceItem emptySpace262;
        private LayoutControlItem lcItem263;
        private LayoutControlGroup lcGroup264;
        private LayoutControlItem lcItem265;
        private EmptySpaceItem emptySpace266;
        private LayoutControlItem lcItem267;
        private BackstageViewClientControl backstageClient268;
        private LayoutControl layoutControl269;
        private LayoutControlGroup lcGroup270;
        private EmptySpaceItem emptySpace271;
        private BackstageViewTabItem backstageTab272;
        private BackstageViewTabItem backstageTab273;
        private BarStaticItem barStatic274;
        private BarButtonItem barButton275;
        private BarCheckItem barCheck276;
        private BarStaticItem barStatic277;
        private BarButtonItem barButton278;
        private BarButtonItem barButton279;
        private BarButtonItem barButton280;
        private BarButtonItem barButton281;
        private BarButtonItem barButton282;
        private BarStaticItem barStatic283;
        private BarButtonItem barButton284;
        private BarButtonItem barButton285;
        private BarButtonItem barButton286;
        private BarButtonItem barButton287;
        private BarButtonItem barButton288;
        private BarButtonItem barButton289;
        private RibbonPage ribbonPage290;
        private RibbonPageGroup ribbonGroup291;
        private RibbonPageGroup ribbonGroup292;
        private RibbonPageGroup ribbonGroup293;
        private RibbonStatusBar ribbonStatus294;
        private LayoutControlGroup lcGroup295;
        private EmptySpaceItem emptySpace296;
        private LayoutControlItem lcItem297;
        private LayoutControlItem lcItem298;
        private LayoutControlItem lcItem299;
        private LayoutControlItem lcItem300;
        private LayoutControlItem lcItem301;
        private EmptySpaceItem emptySpace302;
        private BackstageViewTabItem backstageTab303;
        private BackstageViewTabItem backstageTab304;
        private BarStaticItem barStatic305;
        private BarButtonItem barButton306;
        private BarCheckItem barCheck307;
        private BarStaticItem barStatic308;
        private BarButtonItem barButton309;
        private BarButtonItem barButton310;
        private BarButtonItem barButton311;
        private BarButtonItem barButton312;
        private BarButtonItem barButton313;
        private BarStaticItem barStatic314;
        private BarButtonItem barButton315;
        private BarButtonItem barButton316;
        private BarButtonItem barButton317;
        private BarButtonItem barButton318;
        private BarButtonItem barButton319;
        private BarButtonItem barButton320;
        private RibbonPage ribbonPage321;
        private RibbonPageGroup ribbonGroup322;
        private RibbonPageGroup ribbonGroup323;
        private RibbonPageGroup ribbonGroup324;
        private RibbonStatusBar ribbonStatus325;
        private RibbonControl ribbonControl326;
        private BackstageViewControl backstageControl327;
        private BackstageViewClientControl backstageClient328;
        private LayoutControl layoutControl329;
        private CheckEdit checkEdit330;
        private LabelControl labelControl331;
        private ButtonEdit buttonEdit332;
        private LayoutControlGroup lcGroup333;
        private LayoutControlItem lcItem334;
        private EmptySpaceItem emptySpace335;
        private EmptySpaceItem emptySpace336;
        private LayoutControlItem lcItem337;
        private LayoutControlGroup lcGroup338;
        private LayoutControlItem lcItem339;
        private BackstageViewTabItem backstageTab340;
        private BarStaticItem barStatic341;
        private BarButtonItem barButton342;
        private BarCheckItem barCheck343;
        private BarStaticItem barStatic344;
        private BarButtonItem barButton345;
        private BarButtonItem barButton346;
        private BarButtonItem barButton347;
        private BarButtonItem barButton348;
        private BarButtonItem barButton349;
        private BarStaticItem barStatic350;
        private BarButtonItem barButton351;
        private BarButtonItem barButton352;
        private BarButtonItem barButton353;
        private BarButtonItem barButton354;
        private BarButtonItem barButton355;
        private BarButtonItem barButton356;
        private RibbonPage ribbonPage357;
        private RibbonPageGroup ribbonGroup358;
        private RibbonPageGroup ribbonGroup359;
        private RibbonPageGroup ribbonGroup360;
        private RibbonStatusBar ribbonStatus361;
        private RibbonControl ribbonControl362;
        private BackstageViewControl backstageControl363;
        private BackstageViewClientControl backstageClient364;
        private LayoutControl layoutControl365;
        private CheckEdit checkEdit366;
        private LabelControl labelControl367;
        private ButtonEdit buttonEdit368;
        private LayoutControlGroup lcGroup369;
        private LayoutControlItem lcItem370;
        private EmptySpaceItem emptySpace371;
        private EmptySpaceItem emptySpace372;
        private LayoutControlItem lcItem373;
        private LayoutControlGroup lcGroup374;
        private LayoutControlItem lcItem375;
        private BackstageViewTabItem backstageTab376;
        private BarStaticItem barStatic377;
        private BarButtonItem barButton378;
        private BarCheckItem barCheck379;
        private BarStaticItem barStatic380;
        private BarButtonItem barButton381;
        private BarButtonItem barButton382;
        private BarButtonItem barButton383;
        private BarButtonItem barButton384;
        private BarButtonItem barButton385;
        private BarStaticItem barStatic386;
        private BarButtonItem barButton387;
        private BarButtonItem barButton388;
        private BarButtonItem barButton389;
        private BarButtonItem barButton390;
        private BarButtonItem barButton391;
        private BarButtonItem barButton392;
        private RibbonPage ribbonPage393;
        private RibbonPageGroup ribbonGroup394;
        private RibbonPageGroup ribbonGroup395;
        private RibbonPageGroup ribbonGroup396;
        private RibbonStatusBar ribbonStatus397;
        private RibbonControl ribbonControl398;
        private BackstageViewControl backstageControl399;
        private BackstageViewClientControl backstageClient400;
        private LayoutControl layoutControl401;
        private CheckEdit checkEdit402;
        private LabelControl labelControl403;
        private ButtonEdit buttonEdit404;
        private LayoutControlGroup lcGroup405;
        private LayoutControlItem lcItem406;
        private EmptySpaceItem emptySpace407;
        private EmptySpaceItem emptySpace408;
        private LayoutControlItem lcItem409;
        private LayoutControlGroup lcGroup410;
        private LayoutControlItem lcItem411;
        private BackstageViewTabItem backstageTab412;
        private BarStaticItem barStatic413;
        private BarButtonItem barButton414;
        private BarCheckItem barCheck415;
        private BarStaticItem barStatic416;
        private BarButtonItem barButton417;
        private BarButtonItem barButton418;
        private BarButtonItem barButton419;
        private BarButtonItem barButton420;
        private BarButtonItem barButton421;
        private BarStaticItem barStatic422;
        private BarButtonItem barButton423;
        private BarButtonItem barButton424;
        private BarButtonItem barButton425;
        private BarButtonItem barButton426;
        private BarButtonItem barButton427;
        private BarButtonItem barButton428;
        private RibbonPage ribbonPage429;
        private RibbonPageGroup ribbonGroup430;
        private RibbonPageGroup ribbonGroup431;
        private RibbonPageGroup ribbonGroup432;
        private RibbonStatusBar ribbonStatus433;
        private RibbonControl ribbonControl434;
        private BackstageViewControl backstageControl435;
        private BackstageViewClientControl backstageClient436;
        private LayoutControl layoutControl437;
        private CheckEdit checkEdit438;
        private LabelControl labelControl439;
        private ButtonEdit buttonEdit440;
        private LayoutControlGroup lcGroup441;
        private LayoutControlItem lcItem442;
        private EmptySpaceItem emptySpace443;
        private EmptySpaceItem emptySpace444;
        private LayoutControlItem lcItem445;
        private LayoutControlGroup lcGroup446;
        private LayoutControlItem lcItem447;
        private BackstageViewTabItem backstageTab448;
        private BarStaticItem barStatic449;
        private BarButtonItem barButton450;
        private BarCheckItem barCheck451;
        private BarStaticItem barStatic452;
        private BarButtonItem barButton453;
        private BarButtonItem barButton454;
        private BarButtonItem barButton455;
        private BarButtonItem barButton456;
        private BarButtonItem barButton457;
        private BarStaticItem barStatic458;
        private BarButtonItem barButton459;
        private BarButtonItem barButton460;
        private BarButtonItem barButton461;
        private BarButtonItem barButton462;
        private BarButtonItem barButton463;
        private BarButtonItem barButton464;
        private RibbonPage ribbonPage465;
        private RibbonPageGroup ribbonGroup466;
        private RibbonPageGroup ribbonGroup467;
        private RibbonPageGroup ribbonGroup468;
        private RibbonStatusBar ribbonStatus469;
        private RibbonControl ribbonControl470;
        private BackstageViewControl backstageControl471;
        private BackstageViewClientControl backstageClient472;
        private LayoutControl layoutControl473;
        private CheckEdit checkEdit474;
        private LabelControl labelControl475;
        private ButtonEdit buttonEdit476;
        private LayoutControlGroup lcGroup477;
        private LayoutControlItem lcItem478;
        private EmptySpaceItem emptySpace479;
        private EmptySpaceItem emptySpace480;
        private LayoutControlItem lcItem481;
        private LayoutControlGroup lcGroup482;
        private LayoutControlItem lcItem483;
        private BackstageViewTabItem backstageTab484;
        private BarStaticItem barStatic485;
        private BarButtonItem barButton486;
        private BarCheckItem barCheck487;
        private BarStaticItem barStatic488;
        private BarButtonItem barButton489;
        private BarButtonItem barButton490;
        private BarButtonItem barButton491;
        private BarButtonItem barButton492;
        private BarButtonItem barButton493;
        private BarStaticItem barStatic494;
        private BarButtonItem barButton495;
        private BarButtonItem barButton496;
        private BarButtonItem barButton497;
        private BarButtonItem barButton498;
        private BarButtonItem barButton499;
        private BarButtonItem barButton500;
        private RibbonPage ribbonPage501;
        private RibbonPageGroup ribbonGroup502;
        private RibbonPageGroup ribbonGroup503;
        private RibbonPageGroup ribbonGroup504;
        private RibbonStatusBar ribbonStatus505;
        private RibbonControl ribbonControl506;
        private BackstageViewControl backstageControl507;
        private BackstageViewClientControl backstageClient508;
        private LayoutControl layoutControl509;
        private CheckEdit checkEdit510;
        private LabelControl labelControl511;
        private ButtonEdit buttonEdit512;
        private LayoutControlGroup lcGroup513;
        private LayoutControlItem lcItem514;
        private EmptySpaceItem emptySpace515;
        private EmptySpaceItem emptySpace516;
        private LayoutControlItem lcItem517;
        private LayoutControlGroup lcGroup518;
        private LayoutControlItem lcItem519;
        private BackstageViewTabItem backstageTab520;
        private BarStaticItem barStatic521;
        private BarButtonItem barButton522;
        private BarCheckItem barCheck523;
        private BarStaticItem barStatic524;
        private BarButtonItem barButton525;
        private BarButtonItem barButton526;
        private BarButtonItem barButton527;
        private BarButtonItem barButton528;
        private BarButtonItem barButton529;
        private BarStaticItem barStatic530;
        private BarButtonItem barButton531;
        private BarButtonItem barButton532;
        private BarButtonItem barButton533;
        private BarButtonItem barButton534;
        private BarButtonItem barButton535;
        private BarButtonItem barButton536;
        private RibbonPage ribbonPage537;
        private RibbonPageGroup ribbonGroup538;
        private RibbonPageGroup ribbonGroup539;
        private RibbonPageGroup ribbonGroup540;
        private RibbonStatusBar ribbonStatus541;
        /// <summary>
        /// SplashScreenManager shows its wait form on a separate thread, so the form can keep
        /// working while it is visible; updates to that wait form go through the manager's methods
        /// rather than direct access to the wait form's controls.
        /// </summary>
        private SplashScreenManager waitFormManager;
        private LayoutControl layoutControl543;
        /// <summary>
        /// CheckEdit reports Checked as a bool; when AllowGrayed is set it can also reach an
        /// indeterminate CheckState, which Checked reports as false.
        /// </summary>
        private CheckEdit FilterCheckEdit;
        /// <summary>
        /// Separate CheckEdit from the one above; the two have independent Checked states.
        /// </summary>
        private CheckEdit filterModeCheck;
        private RibbonControl ribbonControl546;
        private BackstageViewControl backstageControl547;
        private BackstageViewClientControl backstageClient548;
        private LayoutControl layoutControl549;
        private CheckEdit checkEdit550;
        private LabelControl labelControl551;
        private ButtonEdit buttonEdit552;
        private LayoutControlGroup lcGroup553;
        private LayoutControlItem lcItem554;
        private EmptySpaceItem emptySpace555;
        private EmptySpaceItem emptySpace556;
        private LayoutControlItem lcItem557;
        private LayoutControlGroup lcGroup558;
        private LayoutControlItem lcItem559;
        private BackstageViewTabItem backstageTab560;
        private BarStaticItem barStatic561;
        private BarButtonItem barButton562;
        private BarCheckItem barCheck563;
        private BarStaticItem barStatic564;
        private BarButtonItem barButton565;
        private BarButtonItem barButton566;
        private BarButtonItem barButton567;
        private BarButtonItem barButton568;
        private BarButtonItem barButton569;
        private BarStaticItem barStatic570;
        private BarButtonItem barButton571;
        private BarButtonItem barButton572;
        private BarButtonItem barButton573;
        private BarButtonItem barButton574;
        private BarButtonItem barButton575;
        private BarButtonItem barButton576;
        private RibbonPage ribbonPage577;
        private RibbonPageGroup ribbonGroup578;
        private RibbonPageGroup ribbonGroup579;
        private RibbonPageGroup ribbonGroup580;
        private RibbonStatusBar ribbonStatus581;
        /// <summary>
        /// LookUpEdit whose EditValue is taken from the ValueMember column of its data; an empty
        /// selection leaves EditValue without a row value.
        /// </summary>
        private LookUpEdit UnitSystemLookUp;
        private LayoutControlGroup lcGroup583;
        private LayoutControlGroup lcGroup584;
        private SimpleLabelItem simpleLabel585;
        private LayoutControlItem lcItem586;
        /// <summary>
        /// A named LayoutControlItem; hiding it through its Visibility property also hides the
        /// wrapped control and frees its space in the layout.
        /// </summary>
        private LayoutControlItem filterItem;
        /// <summary>
        /// SimpleLabelItem with a caption only; changing its Text updates the layout and may resize
        /// neighbouring items.
        /// </summary>
        private SimpleLabelItem headerLabelItem;
        private LayoutControlItem lcItem589;
        private SimpleLabelItem simpleLabel590;
        private RibbonControl ribbonControl591;
        private BackstageViewControl backstageControl592;
        private BackstageViewClientControl backstageClient593;
        private LayoutControl layoutControl594;
        private PictureEdit pictureEdit595;
        private CheckEdit checkEdit596;
        private LabelControl labelControl597;
        private ButtonEdit buttonEdit598;
        private LookUpEdit lookUpEdit599;
        private LayoutControlGroup lcGroup600;
        private LayoutControlItem lcItem601;
        private EmptySpaceItem emptySpace602;
        private EmptySpaceItem emptySpace603;
        private LayoutControlItem lcItem604;
        private LayoutControlGroup lcGroup605;
        private LayoutControlItem lcItem606;
        private LayoutControlItem lcItem607;
        private EmptySpaceItem emptySpace608;
        private LayoutControlItem lcItem609;
        private BackstageViewClientControl backstageClient610;
        private LayoutControl layoutControl611;
        private SimpleButton simpleButton612;
        private RichEditControl richEditor613;
        private LabelControl labelControl614;
        private LabelControl labelControl615;
        private PictureEdit pictureEdit616;
        private RibbonControl ribbonControl617;
        private BackstageViewControl backstageControl618;
        private BackstageViewClientControl backstageClient619;
        private LayoutControl layoutControl620;
        private ToggleSwitch toggleSwitch621;
        private CheckEdit checkEdit622;
        private LabelControl labelControl623;
        private ButtonEdit buttonEdit624;
        private LayoutControlGroup lcGroup625;
        private LayoutControlItem lcItem626;
        private EmptySpaceItem emptySpace627;
        private EmptySpaceItem emptySpace628;
        private LayoutControlItem lcItem629;
        private LayoutControlGroup lcGroup630;
        private LayoutControlItem lcItem631;
        private EmptySpaceItem emptySpace632;
        private LayoutControlItem lcItem633;
        private BackstageViewClientControl backstageClient634;
        private LayoutControl layoutControl635;
        private LayoutControlGroup lcGroup636;
        private EmptySpaceItem emptySpace637;
        private BackstageViewTabItem backstageTab638;
        private BackstageViewTabItem backstageTab639;
        private BarStaticItem barStatic640;
        private BarButtonItem barButton641;
        private BarCheckItem barCheck642;
        private BarStaticItem barStatic643;
        private BarButtonItem barButton644;
        private BarButtonItem barButton645;
        private BarButtonItem barButton646;
        private BarButtonItem barButton647;
        private BarButtonItem barButton648;
        private BarStaticItem barStatic649;
        private BarButtonItem barButton650;
        private BarButtonItem barButton651;
        private BarButtonItem barButton652;
        private BarButtonItem barButton653;
        private BarButtonItem barButton654;
        private BarButtonItem barButton655;
        private RibbonPage ribbonPage656;
        private RibbonPageGroup ribbonGroup657;
        private RibbonPageGroup ribbonGroup658;
        private RibbonPageGroup ribbonGroup659;
        private RibbonStatusBar ribbonStatus660;
        private LayoutControlGroup lcGroup661;
        private EmptySpaceItem emptySpace662;
        private LayoutControlItem lcItem663;
        private LayoutControlItem lcItem664;
        private LayoutControlItem lcItem665;
        private LayoutControlItem lcItem666;
        private LayoutControlItem lcItem667;
        private EmptySpaceItem emptySpace668;
        private BackstageViewTabItem backstageTab669;
        private BackstageViewTabItem backstageTab670;
        private BarStaticItem barStatic671;
        private BarButtonItem barButton672;
        private BarCheckItem barCheck673;
        private BarStaticItem barStatic674;
        private BarButtonItem barButton675;
        private BarButtonItem barButton676;
        private BarButtonItem barButton677;
        private BarButtonItem barButton678;
        private BarButtonItem barButton679;
        private BarStaticItem barStatic680;
        private BarButtonItem barButton681;
        private BarButtonItem barButton682;
        private BarButtonItem barButton683;
        private BarButtonItem barButton684;
        private BarButtonItem barButton685;
        private BarButtonItem barButton686;
        private RibbonPage ribbonPage687;
        private RibbonPageGroup ribbonGroup688;
        private RibbonPageGroup ribbonGroup689;
        private RibbonPageGroup ribbonGroup690;
        private RibbonStatusBar ribbonStatus691;
        private RibbonControl ribbonControl692;
        private BackstageViewControl backstageControl693;
        private BackstageViewClientControl backstageClient694;
        private LayoutControl layoutControl695;
        private CheckEdit checkEdit696;
        private LabelControl labelControl697;
        private ButtonEdit buttonEdit698;
        private LayoutControlGroup lcGroup699;
        private LayoutControlItem lcItem700;
        private EmptySpaceItem emptySpace701;
        private EmptySpaceItem emptySpace702;
        private LayoutControlItem lcItem703;
        private LayoutControlGroup lcGroup704;
        private LayoutControlItem lcItem705;
        private BackstageViewTabItem backstageTab706;
        private BarStaticItem barStatic707;
        private BarButtonItem barButton708;
        private BarCheckItem barCheck709;
        private BarStaticItem barStatic710;
        private BarButtonItem barButton711;
        private BarButtonItem barButton712;
        private BarButtonItem barButton713;
        private BarButtonItem barButton714;
        private BarButtonItem barButton715;
        private BarStaticItem barStatic716;
        private BarButtonItem barButton717;
        private BarButtonItem barButton718;
        private BarButtonItem barButton719;
        private BarButtonItem barButton720;
        private BarButtonItem barButton721;
        private BarButtonItem barButton722;
        private RibbonPage ribbonPage723;
        private RibbonPageGroup ribbonGroup724;
        private RibbonPageGroup ribbonGroup725;
        private RibbonPageGroup ribbonGroup726;
        private RibbonStatusBar ribbonStatus727;
        private RibbonControl ribbonControl728;
        private BackstageViewControl backstageControl729;
        private BackstageViewClientControl backstageClient730;
        private LayoutControl layoutControl731;
        private CheckEdit checkEdit732;
        private LabelControl labelControl733;
        private ButtonEdit buttonEdit734;
        private LayoutControlGroup lcGroup735;
        private LayoutControlItem lcItem736;
        private EmptySpaceItem emptySpace737;
        private EmptySpaceItem emptySpace738;
        private LayoutControlItem lcItem739;
        private LayoutControlGroup lcGroup740;
        private LayoutControlItem lcItem741;
        private BackstageViewTabItem backstageTab742;
        private BarStaticItem barStatic743;
        private BarButtonItem barButton744;
        private BarCheckItem barCheck745;
        private BarStaticItem barStatic746;
        private BarButtonItem barButton747;
        private BarButtonItem barButton748;
        private BarButtonItem barButton749;
        private BarButtonItem barButton750;
        private BarButtonItem barButton751;
        private BarStaticItem barStatic752;
        private BarButtonItem barButton753;
        private BarButtonItem barButton754;
        private BarButtonItem barButton755;
        private BarButtonItem barButton756;
        private BarButtonItem barButton757;
        private BarButtonItem barButton758;
        private RibbonPage ribbonPage759;
        private RibbonPageGroup ribbonGroup760;
        private RibbonPageGroup ribbonGroup761;
        private RibbonPageGroup ribbonGroup762;
        private RibbonStatusBar ribbonStatus763;
        private CheckEdit checkEdit764;
        private RibbonControl ribbonControl765;
        private BackstageViewControl backstageControl766;
        private BackstageViewClientControl backstageClient767;
        private LayoutControl layoutControl768;
        private CheckEdit checkEdit769;
        private LabelControl labelControl770;
        private ButtonEdit buttonEdit771;
        private LayoutControlGroup lcGroup772;
        private LayoutControlItem lcItem773;
        private EmptySpaceItem emptySpace774;
        private EmptySpaceItem emptySpace775;
        private LayoutControlItem lcItem776;
        private LayoutControlGroup lcGroup777;
        private LayoutControlItem lcItem778;
        private BackstageViewTabItem backstageTab779;
        private BarStaticItem barStatic780;
        private BarButtonItem barButton781;
        private BarCheckItem barCheck782;
        private BarStaticItem barStatic783;
        private BarButtonItem barButton784;
        private BarButtonItem barButton785;
        private BarButtonItem barButton786;
        private BarButtonItem barButton787;
        private BarButtonItem barButton788;
        private BarStaticItem barStatic789;
        private BarButtonItem barButton790;
        private BarButtonItem barButton791;
        private BarButtonItem barButton792;
        private BarButtonItem barButton793;
        private BarButtonItem barButton794;
        private BarButtonItem barButton795;
        private RibbonPage ribbonPage796;
        private RibbonPageGroup ribbonGroup797;
        private RibbonPageGroup ribbonGroup798;
        private RibbonPageGroup ribbonGroup799;
        private RibbonStatusBar ribbonStatus800;
        private CheckEdit checkEdit801;
        private RibbonControl ribbonControl802;
        private BackstageViewControl backstageControl803;
        private BackstageViewClientControl backstageClient804;
        private LayoutControl layoutControl805;
        private CheckEdit checkEdit806;
        private LabelControl labelControl807;
        private ButtonEdit buttonEdit808;
        private LayoutControlGroup lcGroup809;
        private LayoutControlItem lcItem810;
        private EmptySpaceItem emptySpace811;
        private EmptySpaceItem emptySpace812;
        private LayoutControlItem lcItem813;
        private LayoutControlGroup lcGroup814;
        private LayoutControlItem lcItem815;
        private BackstageViewTabItem backstageTab816;
        private BarStaticItem barStatic817;
        private BarButtonItem barButton818;
        private BarCheckItem barCheck819;
        private BarStaticItem barStatic820;
        private BarButtonItem barButton821;
        private BarButtonItem barButton822;
        private BarButtonItem barButton823;
        private BarButtonItem barButton824;
        private BarButtonItem barButton825;
        private BarStaticItem barStatic826;
        private BarButtonItem barButton827;
        private BarButtonItem barButton828;
        private BarButtonItem barButton829;
        private BarButtonItem barButton830;
        private BarButtonItem barButton831;
        private BarButtonItem barButton832;
        private RibbonPage ribbonPage833;
        private RibbonPageGroup ribbonGroup834;
        private RibbonPageGroup ribbonGroup835;
        private RibbonPageGroup ribbonGroup836;
        private RibbonStatusBar ribbonStatus837;
        private CheckEdit checkEdit838;
        private RibbonControl ribbonControl839;
        private BackstageViewControl backstageControl840;
        private BackstageViewClientControl backstageClient841;
        private LayoutControl layoutControl842;
        private CheckEdit checkEdit843;
        private LabelControl labelControl844;
        private ButtonEdit buttonEdit845;
        private LayoutControlGroup lcGroup846;
        private LayoutControlItem lcItem847;
        private EmptySpaceItem emptySpace848;
        private EmptySpaceItem emptySpace849;
        private LayoutControlItem lcItem850;
        private LayoutControlGroup lcGroup851;
        private LayoutControlItem lcItem852;
        private BackstageViewTabItem backstageTab853;
        private BarStaticItem barStatic854;
        private BarButtonItem barButton855;
        private BarCheckItem barCheck856;
        private BarStaticItem barStatic857;
        private BarButtonItem barButton858;
        private BarButtonItem barButton859;
        private BarButtonItem barButton860;
        private BarButtonItem barButton861;
        private BarButtonItem barButton862;
        private BarStaticItem barStatic863;
        private BarButtonItem barButton864;
        private BarButtonItem barButton865;
        private BarButtonItem barButton866;
        private BarButtonItem barButton867;
        private BarButtonItem barButton868;
        private BarButtonItem barButton869;
        private RibbonPage ribbonPage870;
        private RibbonPageGroup ribbonGroup871;
        private RibbonPageGroup ribbonGroup872;
        private RibbonPageGroup ribbonGroup873;
        private RibbonStatusBar ribbonStatus874;
        private CheckEdit checkEdit875;
        private RibbonControl ribbonControl876;
        private BackstageViewControl backstageControl877;
        private BackstageViewClientControl backstageClient878;
        private LayoutControl layoutControl879;
        private CheckEdit checkEdit880;
        private LabelControl labelControl881;
        private ButtonEdit buttonEdit882;
        private LayoutControlGroup lcGroup883;
        private LayoutControlItem lcItem884;
        private EmptySpaceItem emptySpace885;
        private EmptySpaceItem emptySpace886;
        private LayoutControlItem lcItem887;
        private LayoutControlGroup lcGroup888;
        private LayoutControlItem lcItem889;
        private BackstageViewTabItem backstageTab890;
        private BarStaticItem barStatic891;
        private BarButtonItem barButton892;
        private BarCheckItem barCheck893;
        private BarStaticItem barStatic894;
        private BarButtonItem barButton895;
        private BarButtonItem barButton896;
        private BarButtonItem barButton897;
        private BarButtonItem barButton898;
        private BarButtonItem barButton899;
        private BarStaticItem barStatic900;
        private BarButtonItem barButton901;
        private BarButtonItem barButton902;
        private BarButtonItem barButton903;
        private BarButtonItem barButton904;
        private BarButtonItem barButton905;
        private BarButtonItem barButton906;
        private RibbonPage ribbonPage907;
        private RibbonPageGroup ribbonGroup908;
        private RibbonPageGroup ribbonGroup909;
        private RibbonPageGroup ribbonGroup910;
        private RibbonStatusBar ribbonStatus911;
        private SimpleLabelItem simpleLabel912;
        private LayoutControlItem lcItem913;
        private SimpleLabelItem simpleLabel914;
        private LayoutControlItem lcItem915;
        private SimpleLabelItem simpleLabel916;
        private LayoutControlItem lcItem917;
        private SimpleLabelItem simpleLabel918;
        private LayoutControlItem lcItem919;
        private LayoutControlGroup lcGroup920;
        private LayoutControlGroup lcGroup921;
        /// <summary>
        /// One of just two public instance fields in this file and the only public RibbonControl,
        /// so code outside the class can reach it through a form instance; every other ribbon field
        /// is private.
        /// </summary>
        public RibbonControl ribbonControl1;
        private EmptySpaceItem emptySpace922;
        private SimpleLabelItem simpleLabel923;
        private LookUpEdit lookUpEdit924;
        private CheckEdit checkEdit925;
        private SimpleLabelItem simpleLabel926;
        private LayoutControlItem lcItem927;
        /// <summary>
        /// LookUpEdit with the same EditValue and display rules as the other lookups in this form.
        /// </summary>
        private LookUpEdit filterLookUp;
        private LayoutControlItem lcItem929;
        private SimpleLabelItem simpleLabel930;
        private BarCheckItem barCheck931;
        private BarButtonItem barButton932;
        /// <summary>
        /// RangeTrackBarControl holds a pair of thumbs; its Value is a TrackBarRange with integer
        /// Minimum and Maximum, bounded by Properties.Minimum and Properties.Maximum.
        /// </summary>
        private RangeTrackBarControl TemperatureRangeTrack;
        private LayoutControlItem lcItem934;
        /// <summary>
        /// SpinEdit.Value is a decimal. Moving a value into the integer track range needs an
        /// explicit cast, which truncates toward zero (12.7 becomes 12) and throws
        /// OverflowException outside the int range.
        /// </summary>
        private SpinEdit MaximumSpin;
        /// <summary>
        /// Counterpart of the spin editor above with the same decimal Value type; the two editors
        /// are independent and nothing in their types keeps the minimum at or below the maximum.
        /// </summary>
        private SpinEdit MinimumSpin;
        /// <summary>
        /// A named LayoutControlGroup; hiding or collapsing a group affects every layout item
        /// inside it together.
        /// </summary>
        private LayoutControlGroup HeaderGroup;
        private LayoutControlItem secondaryLayoutItem;
        private LayoutControlItem primaryLayoutItem;
        private LookUpEdit lookUpEdit940;
        private LayoutControlItem lcItem941;
        private SimpleLabelItem simpleLabel942;
        private CheckEdit checkEdit943;
        private SimpleLabelItem simpleLabel944;
        private LayoutControlItem lcItem945;
        private LookUpEdit lookUpEdit946;
        private LayoutControlItem lcItem947;
        private SimpleLabelItem simpleLabel948;
        /// <summary>
        /// One of two named CheckEdit fields declared together; each keeps its own Checked value,
        /// and nothing in their types makes them mutually exclusive.
        /// </summary>
        private CheckEdit primaryOptionCheck;
        private CheckEdit secondaryOptionCheck;
        private LayoutControlItem lcItem951;
        private LayoutControlItem lcItem952;
        private BarButtonItem barButton953;
        /// <summary>
        /// With the imported namespaces this is the Windows Forms Timer: it starts disabled with an
        /// Interval of 100 ms, and it raises Tick on the UI thread through the message loop, so a
        /// slow Tick handler delays the next tick rather than overlapping it.
        /// </summary>
        private Timer refreshTimer;
        /// <summary>
        /// ToolTipController serves hints for controls whose ToolTipController property points at
        /// it, and can supply tooltips at run time through its GetActiveObjectInfo event.
        /// </summary>
        private ToolTipController toolTipController;
        /// <summary>
        /// BarEditItem hosts an in-place editor defined by the repository item assigned as its
        /// Edit; its EditValue is what that editor displays.
        /// </summary>
        private BarEditItem barEdit;
        /// <summary>
        /// RepositoryItemProgressBar defines a progress editor; its Minimum and Maximum default to
        /// 0 and 100, so with those defaults an EditValue of 50 fills half the bar and values
        /// outside the range are drawn at the nearer end.
        /// </summary>
        private RepositoryItemProgressBar progressBarRepository;
        private BarButtonItem barButton958;
        private BarButtonItem barButton959;
        /// <summary>
        /// BarAndDockingController shares look-and-feel settings with the bar managers and ribbons
        /// that point to it, so one change here restyles all of them.
        /// </summary>
        private BarAndDockingController barDockingController;
        /// <summary>
        /// A second AccordionControl, separate from the first; elements and containers belong to
        /// exactly one accordion.
        /// </summary>
        private AccordionControl accordion961;
        private LayoutControlItem lcItem962;
        /// <summary>
        /// FilteringUIContext builds filter editors from a model type or from its client's data and
        /// applies the resulting criteria to the client control; it shows nothing until its
        /// container and client are set.
        /// </summary>
        private FilteringUIContext filteringContext;
        private CheckEdit checkEdit964;
        private SimpleLabelItem simpleLabel965;
        private LayoutControlItem lcItem966;
        /// <summary>
        /// The four named LookUpEdit fields starting here are independent editors, each with its
        /// own data source and EditValue.
        /// </summary>
        private LookUpEdit typeLookUp;
        private LayoutControlItem lcItem968;
        private SimpleLabelItem simpleLabel969;
        private LookUpEdit resolutionLookUp;
        private LayoutControlItem lcItem971;
        private SimpleLabelItem simpleLabel972;
        /// <summary>
        /// Another independent LookUpEdit; its EditValue rules match the other lookups.
        /// </summary>
        private LookUpEdit computeLookUp;
        private LayoutControlItem lcItem974;
        private SimpleLabelItem simpleLabel975;
        /// <summary>
        /// Last of the four named lookups in this run; its paired SimpleLabelItem follows two
        /// fields below.
        /// </summary>
        private LookUpEdit panoramicsLookUp;
        private LayoutControlItem lcItem977;
        private SimpleLabelItem simpleLabel978;
        private BarButtonItem barButton979;
        private PopupMenu popupMenu980;
        private BarButtonItem barButton981;
        private EmptySpaceItem emptySpace982;
        /// <summary>
        /// A BarButtonItem like the others; its ItemClick fires once per click on any of its links.
        /// </summary>
        private BarButtonItem refreshButton;
        private BarButtonItem barButton984;
        /// <summary>
        /// HtmlTemplate stores an HTML Template and its CSS Styles as text; the markup is rendered
        /// only by a control or view that is given the template.
        /// </summary>
        private HtmlTemplate htmlTemplate985;
        /// <summary>
        /// Public, so outside code can read and replace this HtmlTemplateCollection through a form
        /// instance; templates in a collection are reached by index or by name.
        /// </summary>
        public HtmlTemplateCollection RalraNex;
        /// <summary>
        /// Paired BarButtonItem with the field below; each raises only its own ItemClick.
        /// </summary>
        private BarButtonItem ListViewButtonItem;
        private BarButtonItem GridViewButtonItem;
        private SimpleButton simpleButton988;
        private SimpleButton simpleButton989;
        /// <summary>
        /// LayoutControlItem fields wrapping buttons; setting a layout item's Visibility hides the
        /// button and lets the layout reclaim the space.
        /// </summary>
        private LayoutControlItem FirstButtonLayoutItem;
        private LayoutControlItem SecondButtonLayoutItem;
        /// <summary>
        /// CheckEdit with its own Checked state, independent of every other check editor in this
        /// form.
        /// </summary>
        private CheckEdit siteDesignerCheck;
        private SimpleLabelItem RangeLabelItem;
        /// <summary>
        /// Named layout item that, with the label item above, can be hidden or shown as one unit by
        /// toggling their Visibility values together.
        /// </summary>
        private LayoutControlItem RangeLayoutItem;
        /// <summary>
        /// A second HtmlTemplate, independent of the first; editing one template's Template or
        /// Styles text leaves the other unchanged.
        /// </summary>
        private HtmlTemplate htmlTemplate995;
        /// <summary>
        /// Caption-only status item; its text changes only when its Caption is set.
        /// </summary>
        private BarStaticItem barStatic996;
        #endregion

    }
}
