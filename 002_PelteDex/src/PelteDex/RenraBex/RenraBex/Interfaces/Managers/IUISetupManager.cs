using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraLayout;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraWaitForm;
using log4net;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using PelteDex.RenraBex.RenraBex.Core;
using TelnoBex.Classes;


namespace PelteDex.RenraBex.RenraBex.Interfaces.Managers
{
    /// <summary>
    /// Interface for UI setup and initialization management
    /// Provides methods for initializing controls, themes, and UI components
    /// </summary>
    public interface IUISetupManager
    {
        /// <summary>
        /// Initializes all UI controls with default data sources
        /// </summary>
        void InitializeControls();

        /// <summary>
        /// Customizes image combo box with demo content
        /// </summary>
        void CustomizeImageComboBox();


        /// <summary>
        /// Sets up the main form with window properties and positioning
        /// </summary>
        void SetupForm();

        /// <summary>
        /// Configures the grid control style and settings
        /// </summary>
        void SetGridControlStyle();

        /// <summary>
        /// Applies the custom skin to the form
        /// </summary>
        void ApplyAxisSkin();

        /// <summary>
        /// Configures debug visibility for various controls based on dev mode
        /// </summary>
        void ConfigureDebugVisibility();

        /// <summary>
        /// Configures controls for preselected product mode (floor plan generation)
        /// </summary>
        void ConfigurePreselectedProductMode();

        /// <summary>
        /// Configures splash screen settings and timing
        /// </summary>
        void ConfigureSplashScreen();

        /// <summary>
        /// Loads and configures license agreement content
        /// </summary>
        void LoadLicenseAgreement();

        /// <summary>
        /// Sets foreground color for temperature area buttons
        /// </summary>
        void SetForegroundColorTemperatureButton();

        /// <summary>
        /// Configures ribbon control and backstage view
        /// </summary>
        void ConfigureRibbonAndBackstage();

        /// <summary>
        /// Initializes data binding for grid controls
        /// </summary>
        void InitializeDataBinding();

        /// <summary>
        /// Configures version display and build information
        /// </summary>
        void ConfigureVersionDisplay();


        /// <summary>
        /// Initializes form controls and returns binding lists
        /// </summary>
        (BindingList<string> systems, BindingList<string> text, BindingList<string> vandalRatings) InitializeFormControls(
            LookUpEdit cmbSystem, LookUpEdit cmbEnvironment, LookUpEdit cmbVandalRating, 
            LookUpEdit cmbWideDynamicRange, WinExplorerView winExplorerView1, ProductNew preselectedProduct);

        /// <summary>
        /// Customizes image combo box control
        /// </summary>
        void CustomizeImageComboBoxControl(ImageComboBoxEdit imageComboBoxEdit1);

        /// <summary>
        /// Sets foreground color for temperature button control
        /// </summary>
        void SetForegroundColorTemperatureButtonControl(LayoutControlGroup layoutControlGroupTemperature);

        /// <summary>
        /// Applies the custom skin to form with controls
        /// </summary>
        void ApplyAxisSkinToForm(XtraForm form);

        /// <summary>
        /// Configures debug visibility for controls
        /// </summary>
        void ConfigureDebugVisibilityControls(LayoutControlItem layoutControlItem25, 
            SimpleLabelItem txtSiteDesignerLabel, LayoutControlItem layoutControlItemSelectAll, 
            LayoutControlItem layoutControlItemSelectVisible, BarButtonItem btnPlaceSelected, 
            BarButtonItem btnPlaceSelectedAllTypes);

        /// <summary>
        /// Configures preselected product mode controls
        /// </summary>
        void ConfigurePreselectedProductModeControls(ProductNew preselectedProduct, 
            BarButtonItem selectReplacement, BarButtonItem btnLoad, BarButtonItem btnPlace, 
            BarCheckItem showTypeDialog, BarButtonItem btnDownloadSelectedCameras, 
            BarButtonItem bbDownloadCameras, BarCheckItem chkOfflineMode, RibbonControl ribbonControl1);



        /// <summary>
        /// Loads license agreement into rich edit control
        /// </summary>
        void LoadLicenseAgreementIntoControl(RichEditControl richEditControl1, SimpleButton btnPrintLicenseAgreement);

        /// <summary>
        /// Configures version display label
        /// </summary>
        void ConfigureVersionDisplayControl(LabelControl lblVersion);
    }
}
