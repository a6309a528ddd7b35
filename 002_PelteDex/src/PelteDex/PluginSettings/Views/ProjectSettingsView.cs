/*
 * Hosts a DevExpress settings page for the active Revit document, with a design-standard dropdown,
 * a floor-plan view template picker, document status labels and a button that migrates families
 * needing adoption. The constructor creates the controls, fills both dropdowns and the labels, and
 * only then attaches the dropdown handlers, so the initial values do not count as user edits. A
 * dropdown change is written at once: the standard goes through ApplyToModel and
 * projectSettings.Save and is announced through global Settings, and the template id is stored in
 * the SiteDesigner settings. Load, save, reset and validate requests go to SettingViewHelper,
 * which calls back into ReloadFromModel or ApplyToModel. Migration runs
 * DesignStandardMigrationService behind a wait form that can be canceled, then refreshes the
 * adoption status.
 */
using System;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.PluginSettings.Models;
using PelteDex.PluginSettings.Views.Base;
using PelteDex.PluginSettings.Core.Helpers;
using DevExpress.XtraEditors.Repository;
using Autodesk.Revit.DB;
using PelteDex.CommonFunctions;
using System.ComponentModel;
using System.Collections.Generic;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.Classes.RevitExtensions;
using PelteDex.PluginSettings.Core.Enums;
using PelteDex.RenraBex.Functions;
using DevExpress.Utils;
using PelteDex.RenraBex;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraLayout;
using View = Autodesk.Revit.DB.View;

namespace PelteDex.PluginSettings.Views
{
  /// <summary>
  /// 프로젝트 설정 뷰 - 설계 표준 및 ViewTemplate 설정
  /// </summary>
  public class ProjectSettingsView : UserControl, ISettingView
  {
    /// <summary>
    /// Model shared by every method here and by viewHelper; it supplies CommandData, the active
    /// document, DesignStandard and Save.
    /// </summary>
    private ProjectSettings projectSettings;
    /// <summary>
    /// Drives load, save, reset and validation and tracks unsaved changes, calling back into
    /// ReloadFromModel or ApplyToModel.
    /// </summary>
    private SettingViewHelper viewHelper;
    /// <summary>
    /// Created lazily by SplashManager and bound to the form held in splashOwnerForm; it is rebuilt
    /// when the hosting form changes.
    /// </summary>
    private SplashScreenManager splashScreenManager;
    private System.Windows.Forms.Form splashOwnerForm;
    /// <summary>
    /// Holds the not-blank warning rule that SetupValidationRules attaches to ddStandard.
    /// </summary>
    private DXValidationProvider validationProvider;
    private LayoutControl layoutControl;
    private LookUpEdit ddStandard;
    private LabelControl lblDocName;
    private LabelControl lblDocPath;
    private LabelControl lblDocStatus;
    private LabelControl lblAdoptionStatus;
    private SimpleButton btnMigrate;
    private LayoutControlGroup rootGroup;
    private LayoutControlGroup documentGroup;
    private LayoutControlItem lblDocNameItem;
    private LayoutControlItem lblDocPathItem;
    private LayoutControlItem lblDocStatusItem;
    private LayoutControlGroup designStandardGroup;
    private LayoutControlItem ddStandardItem;
    private LookUpEdit ViewTemplateEdit;
    private LayoutControlGroup ViewTemplateSettingsGroup;
    private LayoutControlItem ViewTemplateEditItem;
    private LayoutControlItem lblAdoptionStatusItem;
    private LayoutControlItem btnMigrateItem;
    private LayoutControlItem spareLayoutItem;
    private LabelControl lblInfo;
    private LayoutControlItem lblInfoItem;
    private EmptySpaceItem bottomEmptySpace;
    /// <summary>
    /// True while code writes EditValue itself, so OnDesignStandardChanged and
    /// OnViewTemplateChanged return early. It is a plain bool and not a counter: each loader clears
    /// it in its finally, even when another loader set it first.
    /// </summary>
    private bool isLoading = false;
    /// <summary>
    /// Standard last loaded or applied, with None meaning nothing is selected;
    /// OnDesignStandardChanged compares against it to skip changes that select the same value.
    /// </summary>
    private DesignStandard currentDesignStandard = DesignStandard.None;
    /// <summary>
    /// Refilled by LoadSiteDesignerSettings; its AecSettings.ViewTemplateId holds the numeric id of
    /// the chosen template, as stored in the document.
    /// </summary>
    private SiteDesignerSettings siteDesignerSettings = null;
    /// <summary>
    /// Data source for ViewTemplateEdit; the first entry is null so the user can choose no
    /// template.
    /// </summary>
    private readonly BindingList<ViewTemplateData> viewTemplates = new BindingList<ViewTemplateData>();
    /// <summary>
    /// Id of the template last loaded or stored; InvalidElementId means none. OnViewTemplateChanged
    /// compares against it by numeric value.
    /// </summary>
    private ElementId currentViewTemplateId = ElementId.InvalidElementId;
    private IContainer components = null;
    public string ViewName => StringTable.bwk(-1962546512);
    public string ViewDisplayName => StringTable.bwk(-1962571008);
    public UserControl ViewControl => this;
    /// <summary>
    /// False until viewHelper exists, for example if the constructor fails before creating it.
    /// </summary>
    public bool HasUnsavedChanges => viewHelper?.HasUnsavedChanges ?? false;
    public event EventHandler SettingsChanged;
    public event EventHandler ValidationStateChanged;

    public ProjectSettingsView(ISettingsStorageService storageService, ExternalCommandData commandData)
    {
      // Must run first, because every loader below reads or writes the controls it creates.
      InitializeComponent();

      projectSettings = new ProjectSettings(storageService, commandData);
      viewHelper = new SettingViewHelper(this, projectSettings);
      viewHelper.SettingsChanged += (sender, e) => SettingsChanged?.Invoke(sender, e);
      viewHelper.ValidationStateChanged += OnValidationStateChanged;
      // Static event; Dispose unsubscribes so the static list does not keep this view alive after
      // it closes.
      global::Settings.SettingChanged += OnSettingChanged;
      // The loaders run before RegisterEventHandlers, so their EditValue assignments do not reach
      // the change handlers even apart from isLoading.
      LoadDesignStandardOptions();
      SetupValidationRules();
      LoadViewTemplates();
      RegisterEventHandlers();
      // The button starts hidden, and UpdateAdoptionStatus shows it again only when adoption is
      // required.
      HideMigrationButton();
      UpdateDocumentContextDisplay();
      UpdateAdoptionStatus();

      // The templates were already loaded above; this only hides the group, and the data and
      // handlers stay in place.
      if (!global::Settings.SDAsdsExportImport)
      {
        // SiteDesigner 내보내기/가져오기 비활성 시 ViewTemplate 설정 숨김
        ViewTemplateSettingsGroup.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      }
    }

    private void HideMigrationButton()
    {
      // 마이그레이션 버튼은 업데이트가 필요할 때만 표시
      btnMigrateItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
    }

    /// <summary>
    /// Family Adoption 상태 표시 업데이트
    /// </summary>
    private void UpdateAdoptionStatus()
    {
      // The label and the migrate button are shown together or hidden together: hidden when there
      // is no document, when nothing needs adoption, or when any call throws.
      try
      {
        Document doc = projectSettings.GetActiveDocument();
        if (doc == null)
        {
          lblAdoptionStatus.Text = string.Empty;
          lblAdoptionStatusItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
          btnMigrateItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
          return;
        }

        // Clearing the cache first makes the counts reflect the document as it is now, for example
        // right after a migration.
        DesignStandardAdoptionChecker.ClearCache();
        var adoptionSummary = DesignStandardAdoptionChecker.GetAdoptionSummary(doc);
        if (adoptionSummary.HasAdoptionRequired)
        {
          int placedCount = adoptionSummary.PlacedProductsNeedingAdoption;
          int unplacedCount = adoptionSummary.UnplacedProductsNeedingAdoption;
          StringBuilder statusBuilder = new StringBuilder();
          statusBuilder.Append($"{StringTable.bwk(-1962516154)}{adoptionSummary.FamilySymbolsNeedingAdoption}{StringTable.bwk(-1962516141)}");
          // Example: 3 symbols needing adoption, 2 of them placed and 1 not, add the
          // placed/unplaced segment; with 0 and 0 that segment is left out and only the symbol
          // count and closing text remain.
          if (placedCount > 0 || unplacedCount > 0)
          {
            statusBuilder.Append($"{StringTable.bwk(-1962651293)}{placedCount}{StringTable.bwk(-1962515991)}{unplacedCount}{StringTable.bwk(-1962515975)}");
          }
          statusBuilder.Append(StringTable.bwk(-1962516024));
          lblAdoptionStatus.Text = statusBuilder.ToString();
          lblAdoptionStatus.Appearance.ForeColor = System.Drawing.Color.OrangeRed;
          lblAdoptionStatusItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
          btnMigrateItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
        }
        else
        {
          lblAdoptionStatus.Text = string.Empty;
          lblAdoptionStatusItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
          btnMigrateItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }
      }
      catch (Exception)
      {
        lblAdoptionStatus.Text = string.Empty;
        lblAdoptionStatusItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        btnMigrateItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      }
    }

    /// <summary>
    /// DD Standard 드롭다운 필수 입력 검증 규칙 설정
    /// </summary>
    private void SetupValidationRules()
    {
      try
      {
        // A Warning rule leaves an empty dropdown flagged but not blocked; any failure while
        // setting it up is swallowed.
        ConditionValidationRule notBlankRule = new ConditionValidationRule();
        notBlankRule.ConditionOperator = ConditionOperator.IsNotBlank;
        notBlankRule.ErrorType = ErrorType.Warning;
        notBlankRule.ErrorText = StringTable.bwk(-1962516025);
        validationProvider.SetValidationRule(ddStandard, notBlankRule);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// DD Standard 드롭다운 검증 실행
    /// </summary>
    private void ValidateDesignStandard()
    {
      try
      {
        // ValidationMode is Auto, so the provider also validates when the editor changes; this
        // call refreshes the icon after code has set EditValue.
        validationProvider.Validate(ddStandard);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Enum을 UI 드롭다운에 로드
    /// </summary>
    private void LoadDesignStandardOptions()
    {
      try
      {
        // Suppresses OnDesignStandardChanged for the whole rebuild; the finally block clears it
        // even if something throws.
        isLoading = true;
        // 데이터소스 및 칼럼 초기화(재진입 시 중복 방지)
        ddStandard.Properties.DataSource = null;
        ddStandard.Properties.Columns.Clear();
        BindingList<DisplayUnits> udList = new BindingList<DisplayUnits>();
        // Only these two standards are offered, so values such as Dori or None have no row in the
        // dropdown.
        DesignStandard[] supportedStandards = new[]
        {
          DesignStandard.DoriLegacy,
          DesignStandard.Pcvs
        };
        foreach (var dd in supportedStandards)
        {
          // The value stored for each row is the enum name, so EditValue is a string like the
          // result of ToString and Enum.TryParse in ApplyToModel can turn it back into the enum.
          udList.Add(new DisplayUnits(
            EnumDisplayHelper.GetDisplayName(dd),
            dd.ToString()));
        }
        ddStandard.Properties.DataSource = udList;
        ddStandard.Properties.DisplayMember = StringTable.bwk(-1962542348);
        ddStandard.Properties.ValueMember = StringTable.bwk(-1962542374);

        // ColumnName 고정: DisplayMember/ValueMember에 맞춰 컬럼을 재설정
        ddStandard.AsComboBox(StringTable.bwk(-1962542348), StringTable.bwk(-1962542348), true);

        ddStandard.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
        ddStandard.Properties.NullText = StringTable.bwk(-1962516074);
        ddStandard.EditValue = null;

        // If the document has stored project settings, the dropdown shows the document's standard;
        // if not, it is left empty and currentDesignStandard is None.
        var hasProjectSettings = DocumentContextService.HasProjectSettings(projectSettings.CommandData);

        // With stored project settings, the dropdown reflects the document's standard. Without
        // them, the dropdown stays empty and currentDesignStandard is None.
        if (hasProjectSettings)
        {
          var udStandard = DocumentContextService.GetDesignStandard(projectSettings?.CommandData?.Application?.ActiveUIDocument?.Document); 
          ddStandard.EditValue = udStandard.ToString();
          currentDesignStandard = udStandard;
        }
        else
        {
          // 프로젝트 설정 없음: 아무 것도 선택하지 않기
          currentDesignStandard = DesignStandard.None;
        }

        ValidateDesignStandard();
      }
      catch (Exception)
      {
        // 기본 드롭다운 초기화 실패 처리
      }
      finally
      {
        isLoading = false;  // Reset flag
      }
    }

    private void LoadViewTemplates()
    {
      try
      {
        // From here to the finally block, template assignments do not reach OnViewTemplateChanged.
        isLoading = true;
        // 데이터소스 및 칼럼 초기화(재진입 시 중복 방지)
        ViewTemplateEdit.Properties.DataSource = null;
        ViewTemplateEdit.Properties.Columns.Clear();
        Document doc = projectSettings.GetActiveDocument();
        // With no document the editor is disabled and left without a data source; the finally
        // block still clears isLoading.
        if (doc == null)
        {
          ViewTemplateEdit.Enabled = false;
          return;
        }

        // Reloads the stored settings so the saved template id compared below is current.
        LoadSiteDesignerSettings();

        // Only floor-plan view templates are listed, sorted by name.
        IEnumerable<View> floorPlanTemplates = from view in new FilteredElementCollector(doc).OfClass(typeof(View)).Cast<View>()
                                               where view.IsTemplate && view.ViewType == ViewType.FloorPlan
                                               select view;
        Func<View, string> viewNameSelector = (View view) => view.Name;
        List<View> list = floorPlanTemplates.OrderBy(viewNameSelector).ToList();
        viewTemplates.Clear();
        viewTemplates.Add(null);
        foreach (View current in list)
        {
          ViewTemplateData item = new ViewTemplateData(current);
          viewTemplates.Add(item);
        }

        // ComboBox설정
        ViewTemplateEdit.Properties.DataSource = viewTemplates;
        // No ValueMember is set, so EditValue holds the ViewTemplateData object itself, which
        // OnViewTemplateChanged casts back.
        ViewTemplateEdit.Properties.DisplayMember = StringTable.bwk(-1962640715);
        ViewTemplateEdit.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
        ViewTemplateEdit.Properties.NullText = StringTable.bwk(-1962515841);
        ViewTemplateEdit.EditValue = null;
        {
          {
            {
              {
                // A stored id that matches no listed template, such as one whose template was
                // deleted, leaves the editor empty and currentViewTemplateId invalid. The null
                // first row is skipped by the null-conditional lookups.
                if (siteDesignerSettings?.AecSettings?.ViewTemplateId != ElementId.InvalidElementId.GetValue())
                {
                  var viewTemplateData = viewTemplates.Where(data => data?.Id?.GetValue() == siteDesignerSettings.AecSettings.ViewTemplateId).FirstOrDefault();

                  if (viewTemplateData != null)
                  {
                    ViewTemplateEdit.EditValue = viewTemplateData;
                    currentViewTemplateId = viewTemplateData.Id;
                  }
                  else
                  {
                    currentViewTemplateId = ElementId.InvalidElementId;
                  }
                }
                else
                {
                  currentViewTemplateId = ElementId.InvalidElementId;
                }
                // Read-only documents show the stored template but cannot change it.
                ViewTemplateEdit.Enabled = !DocumentContextService.IsDocumentReadOnly(doc);
              }
            }
          }
        }
      }
      catch (Exception)
      {
        // ViewTemplate 로드 실패
      }
      finally
      {
        isLoading = false;
      }
    }

    private void LoadSiteDesignerSettings()
    {
      try
      {
        // Whatever path is taken, siteDesignerSettings ends up as a new object: the stored
        // settings, a fresh default when none are stored, or a fresh default after an exception.
        Document doc = projectSettings.GetActiveDocument();
        if (doc == null)
        {
          siteDesignerSettings = new SiteDesignerSettings();
          return;
        }
        UIDocument uidoc = new UIDocument(doc);
        SiteDesignerSettings setupSettings = SiteDesignerHelpers.LoadSettings(uidoc);

        if (setupSettings != null)
        {
          // read from specific site designer setting save
          siteDesignerSettings = setupSettings;
        }
        else
        {
          // create new site designer setting
          siteDesignerSettings = new SiteDesignerSettings();
        }

        // Filled in so later code can read and write AecSettings.ViewTemplateId without a null
        // check.
        if (siteDesignerSettings.AecSettings == null)
        {
          siteDesignerSettings.AecSettings = new AecSettings();
        }
      }
      catch (Exception)
      {
        siteDesignerSettings = new SiteDesignerSettings();
        if (siteDesignerSettings.AecSettings == null)
        {
          siteDesignerSettings.AecSettings = new AecSettings();
        }
      }
    }

    private void RegisterEventHandlers()
    {
      // Attached only after the initial loads; btnMigrate's click handler is attached in
      // InitializeComponent instead.
      ddStandard.EditValueChanged += OnDesignStandardChanged;
      ViewTemplateEdit.EditValueChanged += OnViewTemplateChanged;
    }

    /// <summary>
    /// 문서 컨텍스트 표시 업데이트
    /// </summary>
    private void UpdateDocumentContextDisplay()
    {
      // Status checks in order: read-only (red) wins over no project settings (orange), which wins
      // over showing the stored standard (green). Without a document all three labels show
      // placeholder text.
      Document doc = projectSettings.GetActiveDocument();
      if (doc != null)
      {
        lblDocName.Text = StringTable.bwk(-1962570212) + DocumentContextService.GetDocumentDisplayName(doc);
        lblDocPath.Text = StringTable.bwk(-1962515894) + (string.IsNullOrEmpty(doc.PathName) ? StringTable.bwk(-1962570204) : doc.PathName);
        var hasProjectSettings = DocumentContextService.HasProjectSettings(projectSettings.CommandData);
        var isReadOnly = DocumentContextService.IsDocumentReadOnly(doc);
        // The dropdown can be edited only in a writable document, and it is disabled when there is
        // no document.
        ddStandard.Enabled = !isReadOnly;
        if (isReadOnly)
        {
          lblDocStatus.Text = StringTable.bwk(-1962515899);
          lblDocStatus.ForeColor = System.Drawing.Color.Red;
          return;
        }

        if (!hasProjectSettings)
        {
          // 빈 문서
          lblDocStatus.Text = StringTable.bwk(-1962515965);
          lblDocStatus.ForeColor = System.Drawing.Color.Orange;
          return;
        }
        // 문서에서 현재 DD Standard 확인
        var udStandard = DocumentContextService.GetDesignStandard(projectSettings?.CommandData?.Application?.ActiveUIDocument?.Document); 
        lblDocStatus.Text = StringTable.bwk(-1962515722) + EnumDisplayHelper.GetDisplayName(udStandard) + StringTable.bwk(-1962515746);
        lblDocStatus.ForeColor = System.Drawing.Color.Green;
        return;
      }
      lblDocName.Text = StringTable.bwk(-1962551974);
      lblDocPath.Text = StringTable.bwk(-1962515781);
      lblDocStatus.Text = StringTable.bwk(-1962515822);
      lblDocStatus.ForeColor = System.Drawing.Color.Orange;
      ddStandard.Enabled = false;
    }

    /// <summary>
    /// UI에서 현재 설정을 로드
    /// </summary>
    public void LoadSettings()
    {
      // viewHelper decides when to call ReloadFromModel to refresh the controls from the document.
      viewHelper.LoadSettings(ReloadFromModel);
    }

    /// <summary>
    /// UI 값에서 설정을 저장
    /// </summary>
    public void SaveSettings()
    {
      // Passes both the validation step and ApplyToModel to viewHelper, which controls their
      // order.
      viewHelper.SaveSettings(() => ValidateSettings(), ApplyToModel);
    }

    /// <summary>
    /// 설정을 기본값으로 재설정
    /// </summary>
    public void ResetSettings()
    {
      viewHelper.ResetSettings(ReloadFromModel);
    }

    /// <summary>
    /// 설정 유효성 검증
    /// </summary>
    public bool ValidateSettings()
    {
      // viewHelper receives ApplyToModel, so validating can go through the same path that writes
      // the dropdown value into the model.
      return viewHelper.ValidateSettings(ApplyToModel);
    }

    /// <summary>
    /// 메시지와 함께 설정 유효성 검증
    /// </summary>
    public bool ValidateSettings(out string validationMessage)
    {
      return viewHelper.ValidateSettings(ApplyToModel, out validationMessage);
    }

    /// <summary>
    /// 모델에서 DD Standard를 다시 로드하고 UI에 반영
    /// </summary>
    private void ReloadFromModel()
    {
      // Guards against a call arriving before the constructor has set projectSettings.
      if (projectSettings == null)
      {
        return;
      }

      // LoadViewTemplates below clears this flag in its own finally, so
      // UpdateDocumentContextDisplay and ValidateDesignStandard run with it false; neither of them
      // assigns EditValue.
      isLoading = true;
      try
      {
        // 문서에서 최신 DD Standard 로드
        var hasProjectSettings = DocumentContextService.HasProjectSettings(projectSettings.CommandData);
        // As in LoadDesignStandardOptions, a document without project settings resets to None.
        if (hasProjectSettings)
        {
          // 문서에서 현재 DD Standard 확인
          var udStandard = DocumentContextService.GetDesignStandard(projectSettings?.CommandData?.Application?.ActiveUIDocument?.Document);
          ddStandard.EditValue = udStandard.ToString();
          currentDesignStandard = udStandard;
        }
        else
        {
          // 프로젝트 설정 없음: 아무 것도 선택하지 않기
          ddStandard.EditValue = null;
          currentDesignStandard = DesignStandard.None;
        }

        // Loads the settings before LoadViewTemplates, which loads them again and reads the stored
        // template id.
        LoadSiteDesignerSettings();
        LoadViewTemplates();
        UpdateDocumentContextDisplay();
        ValidateDesignStandard();
      }
      finally
      {
        isLoading = false;
      }
    }

    private void ApplyToModel()
    {
      if (projectSettings == null)
      {
        return;
      }

      // UI에서 DD Standard 가져오기
      string text = ddStandard.EditValue?.ToString();
      if (string.IsNullOrEmpty(text))
        return;

      DesignStandard udStandard;
      // Parses the enum name stored as the row value. The change notification is raised only when
      // the value differs: going from Pcvs to DoriLegacy raises it once, and selecting the same
      // value raises nothing. This method does not save; saving happens in
      // OnDesignStandardChanged.
      if (System.Enum.TryParse(text, out udStandard))
      {
        var oldVal = projectSettings.DesignStandard;
        projectSettings.DesignStandard = udStandard;
        if (oldVal != udStandard)
        {
          Document doc = projectSettings.GetActiveDocument();
          // An unsaved document has no path, so PathName is passed on as it is.
          string title = doc?.Title ?? StringTable.bwk(-1962570474);
          string path = doc?.PathName;
          global::Settings.OnProjectSettingChanged(
            StringTable.bwk(-1962570159),
            oldVal, udStandard, title, path);
        }
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Unsubscribes from the static event before disposing the owned helpers.
        global::Settings.SettingChanged -= OnSettingChanged;
        splashScreenManager?.Dispose();
        viewHelper?.Dispose();
        components?.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// 외부에서 새 문서 정보로 UI 새로고침
    /// </summary>
    public void RefreshData()
    {
      // Used when the host switches documents; it runs the same full refresh as LoadSettings does
      // through viewHelper.
      ReloadFromModel();
    }

    /// <summary>
    /// Settings에서 DD 표준이 변경될 때 처리
    /// </summary>
    private void OnSettingChanged(object sender, SettingsChangedEventArgs e)
    {
      try
      {
        // 설계 표준 변경 처리
        if (e.PropertyName == StringTable.bwk(-1962569947))
        {
          // Captures the selection and the model value before LoadDesignStandardOptions resets the
          // dropdown to the document's stored standard.
          string selectedValue = ddStandard.EditValue?.ToString();
          DesignStandard udStandard = projectSettings.DesignStandard;
          LoadDesignStandardOptions();

          {
            // These EditValue assignments come after LoadDesignStandardOptions has cleared
            // isLoading, so each one can also raise OnDesignStandardChanged.
            if (!string.IsNullOrEmpty(selectedValue))
            {
              // Live Apply: 즉시 ComboBox 업데이트
              var dataSource = ddStandard.Properties.DataSource as BindingList<DisplayUnits>;
              bool hasMatchingItem = dataSource?.Any(du => du.Value == selectedValue) ?? false;

              // The earlier selection is kept when a row with the same value still exists, for
              // example Pcvs when the list still has Pcvs.
              if (hasMatchingItem)
              {
                ddStandard.EditValue = selectedValue;
              }
              else if (selectedValue == DesignStandard.DoriLegacy.ToString() || udStandard == DesignStandard.DoriLegacy)
              {
                string fallback = DesignStandard.Dori.ToString();
                ddStandard.EditValue = fallback;
                currentDesignStandard = DesignStandard.Dori;
                projectSettings.DesignStandard = DesignStandard.Dori;
                ApplyToModel();
                ValidateDesignStandard();
              }
              else
              {
                ddStandard.EditValue = null;
                currentDesignStandard = DesignStandard.None;
                ValidateDesignStandard();
              }
            }
            else
            {
              // With nothing selected before, the dropdown follows the model: None clears it and
              // any other value selects that value.
              var newUd = projectSettings.DesignStandard;
              if (newUd == DesignStandard.None)
              {
                ddStandard.EditValue = null;
                currentDesignStandard = DesignStandard.None;
                ValidateDesignStandard();
              }
              else
              {
                ddStandard.EditValue = newUd.ToString();
                currentDesignStandard = newUd;
                ValidateDesignStandard();
              }
            }
          }
        }
      }
      catch (Exception)
      {
        // UI 업데이트 실패
      }
    }

    /// <summary>
    /// Family Symbol을 문서의 설계 표준으로 마이그레이션
    /// </summary>
    private void OnMigrateButtonClick(object sender, EventArgs e)
    {
      try
      {
        // Nothing happens without a document; the outer catch swallows failures that occur before
        // the confirmation box is shown.
        Document doc = projectSettings.GetActiveDocument();
        if (doc == null) return;

        // Family Adoption 상태 확인
        List<string> familiesNeedingAdoption = DesignStandardAdoptionChecker.GetFamiliesNeedingAdoption(doc);
        var adoptionSummary = DesignStandardAdoptionChecker.GetAdoptionSummary(doc);
        string designStandardText = DesignStandardHelper.GetDesignStandardDisplayName(adoptionSummary.DocumentDesignStandard);
        StringBuilder msgBuilder = new StringBuilder();

        msgBuilder.AppendLine($"{StringTable.bwk(-1962514449)}{adoptionSummary.ProductsNeedingAdoption}{StringTable.bwk(-1962514446)}{designStandardText}{StringTable.bwk(-1962654463)}");
        msgBuilder.AppendLine();

        // 최대 15개 Family 표시
        var familiesToShow = familiesNeedingAdoption.Take(15).ToList();
        foreach (var familyName in familiesToShow)
        {
          msgBuilder.AppendLine($"  - {familyName}");
        }
        if (familiesNeedingAdoption.Count > 15)
        {
          msgBuilder.AppendLine($"{StringTable.bwk(-1962514546)}{familiesNeedingAdoption.Count - 15}{StringTable.bwk(-1962514531)}");
        }
        msgBuilder.AppendLine();
        msgBuilder.AppendLine(StringTable.bwk(-1962515621));
        msgBuilder.AppendLine(StringTable.bwk(-1962515513));
        msgBuilder.AppendLine();
        msgBuilder.AppendLine(StringTable.bwk(-1962513330));

        var confirmResult = DevExpress.XtraEditors.XtraMessageBox.Show(
          msgBuilder.ToString(),
          StringTable.bwk(-1962516239),
          MessageBoxButtons.YesNo,
          MessageBoxIcon.Information,
          MessageBoxDefaultButton.Button1
        );

        if (confirmResult == DialogResult.Yes)
        {
          // Migration 처리 (Locker + WaitForm 패턴)
          try
          {
            // The locker is sent to the wait form so the form can request a cancel; the progress
            // callback and the result summary both check IsCanceled.
            var migrationService = new DesignStandardMigrationService();
            var locker = new AxisProductBrowser.Locker();
            var splash = SplashManager;
            // If the view is not hosted on a form, no wait form can be owned, and the click ends
            // silently after the confirmation.
            if (splash == null) return;

            // WaitForm 표시
            if (!splash.IsSplashFormVisible)
            {
              splash.ShowWaitForm();
            }
            splash.SendCommand(WaitForm1.WaitFormCommand.SendObject, locker);
            // The maximum starts at the count found before migration, and the callback replaces it
            // with the total the service reports.
            splash.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, familiesNeedingAdoption.Count);
            splash.SendCommand(WaitForm1.WaitFormCommand.SetProgress, 0);
            splash.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, $"{StringTable.bwk(-1962513350)}{familiesNeedingAdoption.Count}");
            splash.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, StringTable.bwk(-1962513353));

            try
            {
              // Migration 서비스 실행
              var migrationResult = migrationService.MigrateFamilies(
                doc,
                (familyName, currentIndex, totalCount) =>
                {
                  // After a cancel the callback stops updating the wait form; whether migration
                  // itself stops depends on the service, which also receives the locker.
                  if (((ILocked)locker).IsCanceled) return;
                  splash.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, StringTable.bwk(-1962514664) + familyName);
                  splash.SendCommand(WaitForm1.WaitFormCommand.SetProgress, currentIndex);
                  splash.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, totalCount);
                  splash.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, $"{currentIndex}{StringTable.bwk(-1962578637)}{totalCount}");
                },
                locker
              );

              // WaitForm 닫기
              if (splash.IsSplashFormVisible)
              {
                // The wait form is closed before the result box opens so the two do not overlap.
                splash.CloseWaitForm();
              }

              // 결과 표시
              var resultMessage = new System.Text.StringBuilder();
              // Example: 7 migrated, 1 failed and 2 skipped give 10, reported against a total of
              // 12 when canceled.
              var processedCount = migrationResult.FamiliesSuccessfullyMigrated + migrationResult.FamiliesFailed + migrationResult.FamiliesSkipped;
              var totalCount = migrationResult.FamiliesNeedingMigration;
              
              if (((ILocked)locker).IsCanceled)
              {
                resultMessage.AppendLine(StringTable.bwk(-1962513389));
                resultMessage.AppendLine($"{StringTable.bwk(-1962513207)}{processedCount}{StringTable.bwk(-1962607782)}{totalCount}{StringTable.bwk(-1962513192)}");
              }
              else if (migrationResult.IsFullySuccessful)
              {
                resultMessage.AppendLine($"{StringTable.bwk(-1962513233)}{migrationResult.FamiliesSuccessfullyMigrated}{StringTable.bwk(-1962513269)}{designStandardText}{StringTable.bwk(-1962609034)}");
              }
              else
              {
                resultMessage.AppendLine(StringTable.bwk(-1962513038));
                resultMessage.AppendLine($"{StringTable.bwk(-1962513057)}{migrationResult.FamiliesSuccessfullyMigrated}{StringTable.bwk(-1962513112)}");
                if (migrationResult.FamiliesSkipped > 0)
                {
                  resultMessage.AppendLine($"{StringTable.bwk(-1962513149)}{migrationResult.FamiliesSkipped}{StringTable.bwk(-1962513124)}");
                  // Skipped and failed lists show at most 10 names each, plus one line for how
                  // many more there are.
                  foreach (var familyName in migrationResult.SkippedFamilies.Take(10))
                  {
                    resultMessage.AppendLine($"{StringTable.bwk(-1962512924)}{familyName}");
                  }
                  if (migrationResult.SkippedFamilies.Count > 10)
                  {
                    resultMessage.AppendLine($"{StringTable.bwk(-1962512907)}{migrationResult.SkippedFamilies.Count - 10}{StringTable.bwk(-1962514531)}");
                  }
                }
                if (migrationResult.FamiliesFailed > 0)
                {
                  resultMessage.AppendLine($"{StringTable.bwk(-1962512936)}{migrationResult.FamiliesFailed}{StringTable.bwk(-1962512983)}");
                  foreach (var familyName in migrationResult.FailedFamilies.Take(10))
                  {
                    resultMessage.AppendLine($"{StringTable.bwk(-1962512924)}{familyName}");
                  }
                  if (migrationResult.FailedFamilies.Count > 10)
                  {
                    resultMessage.AppendLine($"{StringTable.bwk(-1962512907)}{migrationResult.FailedFamilies.Count - 10}{StringTable.bwk(-1962514531)}");
                  }
                }
                foreach (var error in migrationResult.Errors)
                {
                  resultMessage.AppendLine($"{StringTable.bwk(-1962512974)}{error}");
                }
              }

              // Errors or a cancel show a warning icon; a fully successful run shows an
              // information icon.
              var icon = migrationResult.HasErrors || ((ILocked)locker).IsCanceled ? MessageBoxIcon.Warning : MessageBoxIcon.Information;
              DevExpress.XtraEditors.XtraMessageBox.Show(
                resultMessage.ToString(),
                StringTable.bwk(-1962551722),
                MessageBoxButtons.OK,
                icon
              );

              // Family Adoption 상태 UI 업데이트
              UpdateAdoptionStatus();
            }
            catch (Exception)
            {
              // 오류 발생 시 WaitForm 닫기
              if (splash.IsSplashFormVisible)
              {
                // Closes the wait form before rethrowing, so the outer handler's message box is
                // not left behind the form.
                splash.CloseWaitForm();
              }
              throw;
            }
          }
          catch (Exception ex)
          {
            DevExpress.XtraEditors.XtraMessageBox.Show(
              StringTable.bwk(-1962513022) + ex.Message,
              StringTable.bwk(-1962643258),
              MessageBoxButtons.OK,
              MessageBoxIcon.Warning
            );
          }
        }
      }
      catch (Exception)
      {
      }
    }

    private SplashScreenManager SplashManager
    {
      get
      {
        // Returns null while the control is not placed on a form.
        System.Windows.Forms.Form ownerForm = FindForm();
        if (ownerForm == null)
        {
          return null;
        }
        // A new manager is needed when the control has moved to another form; the old one is
        // disposed first. ClosingDelay is in milliseconds.
        if (splashScreenManager == null || splashOwnerForm != ownerForm)
        {
          splashScreenManager?.Dispose();
          splashScreenManager = new SplashScreenManager(ownerForm, typeof(PelteDex.RenraBex.WaitForm1), false, false)
          {
            ClosingDelay = 500
          };
          splashOwnerForm = ownerForm;
        }
        return splashScreenManager;
      }
    }

    /// <summary>
    /// Builds the layout: a document group with three status labels, a design-standard group with
    /// the info text, adoption label, dropdown and migrate button, a view template group and a
    /// bottom spacer. Only the migrate button's click is wired here.
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      SuperToolTip viewTemplateSuperTip = new SuperToolTip();
      ToolTipTitleItem viewTemplateTipTitle = new ToolTipTitleItem();
      ToolTipItem viewTemplateTipItem = new ToolTipItem();
      layoutControl = new LayoutControl();
      lblInfo = new LabelControl();
      ViewTemplateEdit = new LookUpEdit();
      ddStandard = new LookUpEdit();
      lblDocName = new LabelControl();
      lblDocPath = new LabelControl();
      lblDocStatus = new LabelControl();
      lblAdoptionStatus = new LabelControl();
      btnMigrate = new SimpleButton();
      rootGroup = new LayoutControlGroup();
      documentGroup = new LayoutControlGroup();
      lblDocNameItem = new LayoutControlItem();
      lblDocPathItem = new LayoutControlItem();
      lblDocStatusItem = new LayoutControlItem();
      designStandardGroup = new LayoutControlGroup();
      lblAdoptionStatusItem = new LayoutControlItem();
      ddStandardItem = new LayoutControlItem();
      btnMigrateItem = new LayoutControlItem();
      lblInfoItem = new LayoutControlItem();
      ViewTemplateSettingsGroup = new LayoutControlGroup();
      ViewTemplateEditItem = new LayoutControlItem();
      spareLayoutItem = new LayoutControlItem();
      bottomEmptySpace = new EmptySpaceItem();
      validationProvider = new DXValidationProvider(components);
      ((ISupportInitialize)layoutControl).BeginInit();
      layoutControl.SuspendLayout();
      ((ISupportInitialize)ViewTemplateEdit.Properties).BeginInit();
      ((ISupportInitialize)ddStandard.Properties).BeginInit();
      ((ISupportInitialize)rootGroup).BeginInit();
      ((ISupportInitialize)documentGroup).BeginInit();
      ((ISupportInitialize)lblDocNameItem).BeginInit();
      ((ISupportInitialize)lblDocPathItem).BeginInit();
      ((ISupportInitialize)lblDocStatusItem).BeginInit();
      ((ISupportInitialize)designStandardGroup).BeginInit();
      ((ISupportInitialize)lblAdoptionStatusItem).BeginInit();
      ((ISupportInitialize)ddStandardItem).BeginInit();
      ((ISupportInitialize)btnMigrateItem).BeginInit();
      ((ISupportInitialize)lblInfoItem).BeginInit();
      ((ISupportInitialize)ViewTemplateSettingsGroup).BeginInit();
      ((ISupportInitialize)ViewTemplateEditItem).BeginInit();
      ((ISupportInitialize)spareLayoutItem).BeginInit();
      ((ISupportInitialize)bottomEmptySpace).BeginInit();
      ((ISupportInitialize)validationProvider).BeginInit();
      SuspendLayout();
      // 
      // layoutControl
      // 
      layoutControl.AllowCustomization = false;
      layoutControl.Controls.Add(lblInfo);
      layoutControl.Controls.Add(ViewTemplateEdit);
      layoutControl.Controls.Add(ddStandard);
      layoutControl.Controls.Add(lblDocName);
      layoutControl.Controls.Add(lblDocPath);
      layoutControl.Controls.Add(lblDocStatus);
      layoutControl.Controls.Add(lblAdoptionStatus);
      layoutControl.Controls.Add(btnMigrate);
      layoutControl.Dock = DockStyle.Fill;
      layoutControl.Location = new System.Drawing.Point(0, 0);
      layoutControl.Name = StringTable.bwk(-1962640766);
      layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(979, 126, 650, 400);
      layoutControl.Root = rootGroup;
      layoutControl.Size = new System.Drawing.Size(609, 419);
      layoutControl.TabIndex = 0;
      layoutControl.Text = StringTable.bwk(-1962640766);
      // 
      // lblInfo
      // 
      lblInfo.AutoSizeMode = LabelAutoSizeMode.Vertical;
      lblInfo.Location = new System.Drawing.Point(24, 141);
      lblInfo.Name = StringTable.bwk(-1962646065);
      lblInfo.Size = new System.Drawing.Size(561, 26);
      lblInfo.StyleController = layoutControl;
      lblInfo.TabIndex = 11;
      lblInfo.Text = StringTable.bwk(-1962512800);
      // 
      // ViewTemplateEdit
      // 
      ViewTemplateEdit.Location = new System.Drawing.Point(140, 271);
      ViewTemplateEdit.Name = StringTable.bwk(-1962512665);
      ViewTemplateEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
      ViewTemplateEdit.Properties.NullText = string.Empty;
      ViewTemplateEdit.Size = new System.Drawing.Size(445, 20);
      ViewTemplateEdit.StyleController = layoutControl;
      viewTemplateTipTitle.Text = StringTable.bwk(-1962512680);
      viewTemplateTipItem.Text = StringTable.bwk(-1962512731);
      viewTemplateSuperTip.Items.Add(viewTemplateTipTitle);
      viewTemplateSuperTip.Items.Add(viewTemplateTipItem);
      ViewTemplateEdit.SuperTip = viewTemplateSuperTip;
      ViewTemplateEdit.TabIndex = 8;
      // 
      // ddStandard
      // 
      ddStandard.Location = new System.Drawing.Point(140, 176);
      ddStandard.Name = StringTable.bwk(-1962512561);
      ddStandard.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
      ddStandard.Properties.NullText = string.Empty;
      ddStandard.Size = new System.Drawing.Size(445, 20);
      ddStandard.StyleController = layoutControl;
      ddStandard.TabIndex = 4;
      // 
      // lblDocName
      // 
      lblDocName.Location = new System.Drawing.Point(24, 45);
      lblDocName.Name = StringTable.bwk(-1962512560);
      lblDocName.Size = new System.Drawing.Size(80, 13);
      lblDocName.StyleController = layoutControl;
      lblDocName.TabIndex = 5;
      lblDocName.Text = StringTable.bwk(-1962512584);
      // 
      // lblDocPath
      // 
      lblDocPath.Location = new System.Drawing.Point(24, 62);
      lblDocPath.Name = StringTable.bwk(-1962512637);
      lblDocPath.Size = new System.Drawing.Size(91, 13);
      lblDocPath.StyleController = layoutControl;
      lblDocPath.TabIndex = 6;
      lblDocPath.Text = StringTable.bwk(-1962512405);
      // 
      // lblDocStatus
      // 
      lblDocStatus.Location = new System.Drawing.Point(24, 79);
      lblDocStatus.Name = StringTable.bwk(-1962512399);
      lblDocStatus.Size = new System.Drawing.Size(31, 13);
      lblDocStatus.StyleController = layoutControl;
      lblDocStatus.TabIndex = 7;
      lblDocStatus.Text = StringTable.bwk(-1962666634);
      // 
      // lblAdoptionStatus
      // 
      lblAdoptionStatus.Appearance.ForeColor = System.Drawing.Color.OrangeRed;
      lblAdoptionStatus.Appearance.Options.UseForeColor = true;
      lblAdoptionStatus.AutoSizeMode = LabelAutoSizeMode.Vertical;
      lblAdoptionStatus.Location = new System.Drawing.Point(24, 171);
      lblAdoptionStatus.Name = StringTable.bwk(-1962512441);
      lblAdoptionStatus.Size = new System.Drawing.Size(561, 1);
      lblAdoptionStatus.StyleController = layoutControl;
      lblAdoptionStatus.TabIndex = 8;
      // 
      // btnMigrate
      // 
      btnMigrate.Location = new System.Drawing.Point(24, 200);
      btnMigrate.Name = StringTable.bwk(-1962512468);
      btnMigrate.Size = new System.Drawing.Size(561, 22);
      btnMigrate.StyleController = layoutControl;
      btnMigrate.TabIndex = 9;
      btnMigrate.Appearance.BackColor = System.Drawing.Color.OrangeRed;
      btnMigrate.Text = StringTable.bwk(-1962512501);
      btnMigrate.Click += OnMigrateButtonClick;
      // 
      // rootGroup
      // 
      rootGroup.EnableIndentsWithoutBorders = DefaultBoolean.True;
      rootGroup.GroupBordersVisible = false;
      rootGroup.Items.AddRange(new BaseLayoutItem[] { documentGroup, designStandardGroup, ViewTemplateSettingsGroup, bottomEmptySpace });
      rootGroup.Name = StringTable.bwk(-1962640396);
      rootGroup.Size = new System.Drawing.Size(609, 419);
      rootGroup.TextVisible = false;
      // 
      // documentGroup
      // 
      documentGroup.Items.AddRange(new BaseLayoutItem[] { lblDocNameItem, lblDocPathItem, lblDocStatusItem });
      documentGroup.Location = new System.Drawing.Point(0, 0);
      documentGroup.Name = StringTable.bwk(-1962514335);
      documentGroup.Size = new System.Drawing.Size(589, 96);
      documentGroup.Text = StringTable.bwk(-1962514367);
      // 
      // lblDocNameItem
      // 
      lblDocNameItem.Control = lblDocName;
      lblDocNameItem.Location = new System.Drawing.Point(0, 0);
      lblDocNameItem.Name = StringTable.bwk(-1962514385);
      lblDocNameItem.Size = new System.Drawing.Size(565, 17);
      lblDocNameItem.TextSize = new System.Drawing.Size(0, 0);
      lblDocNameItem.TextVisible = false;
      // 
      // lblDocPathItem
      // 
      lblDocPathItem.Control = lblDocPath;
      lblDocPathItem.Location = new System.Drawing.Point(0, 17);
      lblDocPathItem.Name = StringTable.bwk(-1962514429);
      lblDocPathItem.Size = new System.Drawing.Size(565, 17);
      lblDocPathItem.TextSize = new System.Drawing.Size(0, 0);
      lblDocPathItem.TextVisible = false;
      // 
      // lblDocStatusItem
      // 
      lblDocStatusItem.Control = lblDocStatus;
      lblDocStatusItem.Location = new System.Drawing.Point(0, 34);
      lblDocStatusItem.Name = StringTable.bwk(-1962514201);
      lblDocStatusItem.Size = new System.Drawing.Size(565, 17);
      lblDocStatusItem.TextSize = new System.Drawing.Size(0, 0);
      lblDocStatusItem.TextVisible = false;
      // 
      // designStandardGroup
      // 
      designStandardGroup.Items.AddRange(new BaseLayoutItem[] { lblAdoptionStatusItem, ddStandardItem, btnMigrateItem, lblInfoItem });
      designStandardGroup.Location = new System.Drawing.Point(0, 96);
      designStandardGroup.Name = StringTable.bwk(-1962514239);
      designStandardGroup.Size = new System.Drawing.Size(589, 130);
      designStandardGroup.Text = StringTable.bwk(-1962514272);
      // 
      // lblAdoptionStatusItem
      // 
      lblAdoptionStatusItem.Control = lblAdoptionStatus;
      lblAdoptionStatusItem.Location = new System.Drawing.Point(0, 30);
      lblAdoptionStatusItem.Name = StringTable.bwk(-1962514294);
      lblAdoptionStatusItem.Size = new System.Drawing.Size(565, 5);
      lblAdoptionStatusItem.TextSize = new System.Drawing.Size(0, 0);
      lblAdoptionStatusItem.TextVisible = false;
      // 
      // ddStandardItem
      // 
      ddStandardItem.Control = ddStandard;
      ddStandardItem.Location = new System.Drawing.Point(0, 35);
      ddStandardItem.Name = StringTable.bwk(-1962514077);
      ddStandardItem.Size = new System.Drawing.Size(565, 24);
      ddStandardItem.Text = StringTable.bwk(-1962514272);
      ddStandardItem.TextSize = new System.Drawing.Size(104, 13);
      // 
      // btnMigrateItem
      // 
      btnMigrateItem.Control = btnMigrate;
      btnMigrateItem.Location = new System.Drawing.Point(0, 59);
      btnMigrateItem.Name = StringTable.bwk(-1962514107);
      btnMigrateItem.Size = new System.Drawing.Size(565, 26);
      btnMigrateItem.TextSize = new System.Drawing.Size(0, 0);
      btnMigrateItem.TextVisible = false;
      // 
      // lblInfoItem
      // 
      lblInfoItem.Control = lblInfo;
      lblInfoItem.Location = new System.Drawing.Point(0, 0);
      lblInfoItem.Name = StringTable.bwk(-1962635697);
      lblInfoItem.Size = new System.Drawing.Size(565, 30);
      lblInfoItem.TextSize = new System.Drawing.Size(0, 0);
      lblInfoItem.TextVisible = false;
      // 
      // ViewTemplateSettingsGroup
      // 
      ViewTemplateSettingsGroup.Items.AddRange(new BaseLayoutItem[] { ViewTemplateEditItem });
      ViewTemplateSettingsGroup.Location = new System.Drawing.Point(0, 226);
      ViewTemplateSettingsGroup.Name = StringTable.bwk(-1962514114);
      ViewTemplateSettingsGroup.Size = new System.Drawing.Size(589, 69);
      ViewTemplateSettingsGroup.Text = StringTable.bwk(-1962667919);
      // 
      // ViewTemplateEditItem
      // 
      ViewTemplateEditItem.Control = ViewTemplateEdit;
      ViewTemplateEditItem.Location = new System.Drawing.Point(0, 0);
      ViewTemplateEditItem.Name = StringTable.bwk(-1962640420);
      ViewTemplateEditItem.Size = new System.Drawing.Size(565, 24);
      ViewTemplateEditItem.Text = StringTable.bwk(-1962513937);
      ViewTemplateEditItem.TextSize = new System.Drawing.Size(104, 13);
      // 
      // spareLayoutItem
      // 
      spareLayoutItem.Location = new System.Drawing.Point(0, 0);
      spareLayoutItem.Name = StringTable.bwk(-1962640453);
      spareLayoutItem.Size = new System.Drawing.Size(0, 0);
      spareLayoutItem.TextSize = new System.Drawing.Size(50, 20);
      // 
      // bottomEmptySpace
      // 
      bottomEmptySpace.AllowHotTrack = false;
      bottomEmptySpace.Location = new System.Drawing.Point(0, 295);
      bottomEmptySpace.Name = StringTable.bwk(-1962640510);
      bottomEmptySpace.Size = new System.Drawing.Size(589, 104);
      bottomEmptySpace.TextSize = new System.Drawing.Size(0, 0);
      // 
      // validationProvider
      // 
      validationProvider.ValidationMode = ValidationMode.Auto;
      // 
      // ProjectSettingsView
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      Controls.Add(layoutControl);
      Name = StringTable.bwk(-1962513932);
      Size = new System.Drawing.Size(609, 419);
      ((ISupportInitialize)layoutControl).EndInit();
      layoutControl.ResumeLayout(false);
      ((ISupportInitialize)ViewTemplateEdit.Properties).EndInit();
      ((ISupportInitialize)ddStandard.Properties).EndInit();
      ((ISupportInitialize)rootGroup).EndInit();
      ((ISupportInitialize)documentGroup).EndInit();
      ((ISupportInitialize)lblDocNameItem).EndInit();
      ((ISupportInitialize)lblDocPathItem).EndInit();
      ((ISupportInitialize)lblDocStatusItem).EndInit();
      ((ISupportInitialize)designStandardGroup).EndInit();
      ((ISupportInitialize)lblAdoptionStatusItem).EndInit();
      ((ISupportInitialize)ddStandardItem).EndInit();
      ((ISupportInitialize)btnMigrateItem).EndInit();
      ((ISupportInitialize)lblInfoItem).EndInit();
      ((ISupportInitialize)ViewTemplateSettingsGroup).EndInit();
      ((ISupportInitialize)ViewTemplateEditItem).EndInit();
      ((ISupportInitialize)spareLayoutItem).EndInit();
      ((ISupportInitialize)bottomEmptySpace).EndInit();
      ((ISupportInitialize)validationProvider).EndInit();
      ResumeLayout(false);
    }

    /// <summary>
    /// 검증 상태 변경 전달
    /// </summary>
    private void OnValidationStateChanged(object sender, EventArgs e)
    {
      // Passes viewHelper's validation changes on to this view's subscribers, using the original
      // sender.
      ValidationStateChanged?.Invoke(sender, e);
    }

    /// <summary>
    /// ComboBox 변경 핸들러 - 실시간 설정 적용
    /// </summary>
    private void OnViewTemplateChanged(object sender, EventArgs e)
    {
      // Skips values assigned by LoadViewTemplates and ReloadFromModel.
      if (isLoading)
        return;

      try
      {
        ViewTemplateData viewTemplateData = ViewTemplateEdit.EditValue as ViewTemplateData;

        // The null first row maps to InvalidElementId, so choosing it clears the stored template.
        ElementId newId = viewTemplateData?.Id ?? ElementId.InvalidElementId;

        // Compares numeric ids, so choosing the template that is already stored does not write
        // anything.
        if (newId.GetValue() == currentViewTemplateId.GetValue())
          return;

        if (siteDesignerSettings?.AecSettings != null)
          siteDesignerSettings.AecSettings.ViewTemplateId = newId.GetValue();

        Document doc = projectSettings.GetActiveDocument();
        if (doc != null)
        {
          UIDocument uidoc = new UIDocument(doc);
          SiteDesignerHelpers.StoreSettings(uidoc, siteDesignerSettings);
          // Updated only after the store succeeds, and only when a document is open.
          currentViewTemplateId = newId;

          SettingsChanged?.Invoke(this, EventArgs.Empty);
        }
      }
      catch (Exception)
      {
        // 설정 적용 실패 시 이전 상태는 유지
      }
    }

    /// <summary>
    /// Live Apply: 드롭다운 변경 시 즉시 설정 적용
    /// </summary>
    private void OnDesignStandardChanged(object sender, EventArgs e)
    {
      // Ignores values assigned by the loaders while isLoading is set.
      if (isLoading)
        return;

      string dd = ddStandard.EditValue?.ToString();
      // An empty or unparsable value counts as None for the comparison below.
      DesignStandard udStandard = DesignStandard.None;

      if (!string.IsNullOrEmpty(dd) && Enum.TryParse<DesignStandard>(dd, out DesignStandard val))
      {
        udStandard = val;
      }

      // Nothing happens when the selection equals the last applied standard.
      if (udStandard != currentDesignStandard)
      {
        // Captured before ApplyToModel writes the new value, so the notification below carries the
        // real old value.
        var oldVal = projectSettings.DesignStandard;

        // 드롭다운을 프로젝트 설정 모델에 즉시 적용
        ApplyToModel();

        // Parses again; for a valid value the model is saved to the document and the labels,
        // adoption status and validation are refreshed. If Save throws, currentDesignStandard
        // keeps the old value.
        if (!string.IsNullOrEmpty(dd) && Enum.TryParse<DesignStandard>(dd, out udStandard))
        {
          // Document를 지원되는 DD 표준인 경우 즉시 저장
          try
          {
            projectSettings.Save();
            currentDesignStandard = udStandard;

            Document doc = projectSettings.GetActiveDocument();
            string title = doc?.Title ?? StringTable.bwk(-1962570474);
            string path = doc?.PathName;
            global::Settings.OnProjectSettingChanged(
              StringTable.bwk(-1962570159),
              oldVal, udStandard, title, path);
            UpdateDocumentContextDisplay();
            UpdateAdoptionStatus();
            ValidateDesignStandard();
          }
          catch (Exception)
          {
            // 설정 적용 실패 시 이전 상태는 유지
          }
        }
        else if (string.IsNullOrEmpty(dd))
        {
          // null은 DDStandard.None과 같음
          currentDesignStandard = DesignStandard.None;

          Document udDoc = projectSettings.GetActiveDocument();
          string title = udDoc?.Title ?? StringTable.bwk(-1962570474);
          string path = udDoc?.PathName;
          global::Settings.OnProjectSettingChanged(
            StringTable.bwk(-1962570159),
            oldVal, DesignStandard.None, title, path);

          UpdateAdoptionStatus();
          ValidateDesignStandard();
        }
      }
    }
  }
}
