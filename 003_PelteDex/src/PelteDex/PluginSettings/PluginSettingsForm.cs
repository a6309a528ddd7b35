using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraBars.Navigation;
using Autodesk.Revit.UI;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.PluginSettings.Core.Managers;
using PelteDex.PluginSettings.Views;
using PelteDex.PluginSettings.Views.Base;

namespace PelteDex.PluginSettings
{
	/// <summary>
	/// Main settings form using DevExpress XtraForm and AccordionControl for navigation
	/// </summary>
	public class PluginSettingsForm : XtraForm
	{
		#region Services and Managers

		private readonly ISettingsStorageService settingsStorageService;
		private readonly IViewManager viewManager;
		private readonly ExternalCommandData commandData;
        private string sequence = string.Empty;

        #endregion

		#region Designer Fields

		private IContainer components = null;
		private AccordionControl accordionControl;
		private AccordionControlElement accordionGroupGeneral;
		private AccordionControlElement accordionElementGeneralSettings;
		private AccordionControlElement accordionElementOther;
		private PanelControl layoutControlPanel;
		private LayoutControl layoutControl;
		private SimpleButton btnSave;
		private SimpleButton btnCancel;
		private LayoutControlGroup Root;
		private LayoutControlItem layoutControlItemPanel;
		private LayoutControlItem layoutControlItemAccordion;
		private EmptySpaceItem emptySpaceItem1;
		private LayoutControlItem layoutControlItemSave;
		private LayoutControlItem layoutControlItemCancel;
		private EmptySpaceItem emptySpaceItem2;
		private EmptySpaceItem emptySpaceItem3;

		#endregion

        #region Constructor

        public PluginSettingsForm(ExternalCommandData commandData)
		{
			InitializeComponent();

			this.commandData = commandData;

			// Configure event handlers
			ConfigureEventHandlers();

			// Initialize services
			settingsStorageService = new RegistrySettingsStorage();
			// ViewManager hosts the views inside layoutControlPanel, so it can only be created
			// after InitializeComponent has built that panel.
			viewManager = new ViewManager(layoutControlPanel);

			// Subscribe to Settings changes event
			Settings.SettingChanged += Settings_SettingChanged;

			// Subscribe to document changes event
			DocumentContextService.DocumentChanged += DocumentContextService_DocumentChanged;

			// Register views
			RegisterViews();

			// Configure AccordionControl for DevExpress
			ConfigureAccordionControl();

			// Load views
			viewManager.LoadAllViews();

			// Select first view
			SelectFirstView();
		}

		#endregion

		#region Helper Methods for Finding Elements

		/// <summary>
		/// Finds the Developer group element in the AccordionControl
		/// </summary>
		private AccordionControlElement FindDeveloperGroupElement()
		{
			// This depends on the Name given in ConfigureAccordionControl. It returns null if
			// renamed or if called before the groups are built, and every caller checks for null.
			return accordionControl.Elements.FirstOrDefault(e => e.Name == "group_Developer");
		}

		/// <summary>
		/// Finds the Project group element in the AccordionControl
		/// </summary>
		private AccordionControlElement FindProjectGroupElement()
		{
			// This relies on the group name set in ConfigureAccordionControl and returns null if
			// it is absent.
			return accordionControl.Elements.FirstOrDefault(e => e.Name == "group_ProjectInformation");
		}

		#endregion

		/// <summary>
		/// Registers all settings views with the view manager
		/// </summary>
		private void RegisterViews()
		{
			try
			{
				var generalView = new GeneralSettingsView(settingsStorageService, commandData);
				viewManager.RegisterView(generalView);

				var collisionView = new CollisionCategoriesSettingsView(settingsStorageService, commandData);
				viewManager.RegisterView(collisionView);

				var threeDView = new ThreeDViewSettingsView(settingsStorageService, commandData);
				viewManager.RegisterView(threeDView);

				var aboutView = new AboutSettingsView(settingsStorageService, commandData);
				viewManager.RegisterView(aboutView);

				var projectView = new ProjectSettingsView(settingsStorageService, commandData);
				viewManager.RegisterView(projectView);

				var developerView = new DeveloperSettingsView(settingsStorageService, commandData);
				viewManager.RegisterView(developerView);

				viewManager.ViewChanged += OnViewChanged;
				viewManager.SettingsChanged += OnSettingsChanged;
			}
			catch (Exception ex)
			{
				// An exception stops registration at that point. Views registered before it stay
				// registered, and the ones after it are never added.
				XtraMessageBox.Show(
					this,
					$"Error registering views: {ex.Message}",
					"Initialization Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Configures the AccordionControl with DevExpress
		/// </summary>
		private void ConfigureAccordionControl()
		{
			try
			{
				// This clears the designer's placeholder elements. After it, every item is backed
				// by a registered view, and its Tag holds that view's name.
				accordionControl.Elements.Clear();

				// Create group for General
				var groupGeneral = new AccordionControlElement
				{
					Name = "group_General",
					Text = "General",
					Style = ElementStyle.Group,
					Expanded = true
				};

				// Create group for Project Information (only visible when document is open)
				var groupProject = new AccordionControlElement
				{
					Name = "group_ProjectInformation",
					Text = "Project Information",
					Style = ElementStyle.Group,
					Expanded = true,
					Visible = DocumentContextService.HasActiveDocument(commandData)
				};

				// Create group for Troubleshoot (hidden until secret shortcut)
				var groupTroubleshoot = new AccordionControlElement
				{
					Name = "group_Developer",
					Text = "Troubleshoot",
					Style = ElementStyle.Group,
					Expanded = true,
					Visible = false // Hidden until secret shortcut is pressed
				};

				// Organize elements by available views
				foreach (var view in viewManager.AllViews)
				{
					// Tag carries ViewName, and the click handler and the selection lookups match
					// on it. An element without a Tag string is ignored on click.
					var element = new AccordionControlElement
					{
						Name = "element_" + view.ViewName,
						Text = view.ViewDisplayName,
						Style = ElementStyle.Item,
						Tag = view.ViewName
					};

					// Distribute views into appropriate groups
					if (view.ViewName == "DeveloperSettingsView")
					{
						groupTroubleshoot.Elements.Add(element);
					}
					else if (view.ViewName == "ProjectSettingsView")
					{
						groupProject.Elements.Add(element);
					}
					else
					{
						groupGeneral.Elements.Add(element);
					}
				}

				// Reorder items within General group in the desired order
				var orderedGeneralItems = groupGeneral.Elements
					.Cast<AccordionControlElement>()
					.OrderBy(e => GetGeneralItemOrder(e.Tag?.ToString()))
					.ToList();

				// Clear and re-add items in the correct order
				groupGeneral.Elements.Clear();
				foreach (var item in orderedGeneralItems)
				{
					groupGeneral.Elements.Add(item);
				}

				// Add groups to the AccordionControl (General first, then Project, then Troubleshoot)
				accordionControl.Elements.Add(groupGeneral);
				// The Project group is always added, even when hidden, so
				// RefreshProjectGroupVisibility can still find it by name when a document opens
				// later.
				accordionControl.Elements.Add(groupProject);
				accordionControl.Elements.Add(groupTroubleshoot);

				// Configure Developer group visibility based on the session flag
				ConfigureProjectGroupVisibility();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Returns the sort order for General group items
		/// </summary>
		private int GetGeneralItemOrder(string viewName)
		{
			// Unknown names get 99 and sort after the known ones. OrderBy is stable, so items with
			// equal keys keep their registration order.
			switch (viewName)
			{
				case "GeneralSettingsView":
					return 0;
				case "FavoritesSettingsView":
					return 1;
				case "LookupTableSettingsView":
					return 2;
				case "CollisionCategoriesSettingsView":
					return 3;
				case "ThreeDViewSettingsView":
					return 4;
				default:
					return 99; // Unknown items at the end
			}
		}

		/// <summary>
		/// Configures Developer group visibility.
		/// Becomes visible if the developer flag is set for this Revit session.
		/// </summary>
		private void ConfigureProjectGroupVisibility()
		{
			try
			{
				string windowsUsername = Environment.UserDomainName;
				string username = windowsUsername.ToLower();

				bool isDeveloperUser = Global.DeveloperSettingsVisibleThisRevitSession;
				var developerGroup = FindDeveloperGroupElement();
				if (developerGroup != null)
				{
					// Visibility follows the session flag in both directions, so clearing the flag
					// hides the group again.
					developerGroup.Visible = isDeveloperUser;
				}
			}
			catch (Exception)
			{
				// On error, hide the group for safety
				var developerGroup = FindDeveloperGroupElement();
				if (developerGroup != null)
				{
					developerGroup.Visible = false;
				}
			}
		}

		/// <summary>
		/// Selects the first available view
		/// </summary>
		private void SelectFirstView()
		{
			// GeneralSettingsView is preferred. Otherwise the first registered view is used, and
			// if none are registered nothing is shown.
			var firstView = viewManager.AllViews.FirstOrDefault(v => v.ViewName == "GeneralSettingsView");
			if (firstView == null)
			{
				firstView = viewManager.AllViews.FirstOrDefault();
			}

			if (firstView != null)
			{
                viewManager.ShowView(firstView.ViewName);
                // The search goes only one level below the groups, which matches how
                // ConfigureAccordionControl nests items.
                var element = accordionControl.Elements
                    .SelectMany(a => a.Elements)
                    .FirstOrDefault(a => a.Tag is not null && a.Tag.ToString() == firstView.ViewName);
                if (element != null)
                    accordionControl.SelectedElement = element;
            }
		}

		/// <summary>
		/// Configures event handlers for AccordionControl elements
		/// </summary>
		private void ConfigureEventHandlers()
		{
			// Element click handler - using explicit click instead of selection change
			accordionControl.ElementClick -= AccordionControl_ElementClick;
			// The -= first removes the handler that InitializeComponent already attached. Each
			// event therefore ends up with exactly one subscription, and a single click never runs
			// the handler twice.
			accordionControl.ElementClick += AccordionControl_ElementClick;

			// Form closing event
			FormClosing -= PluginSettingsForm_FormClosing;
			FormClosing += PluginSettingsForm_FormClosing;

			// Secret keyboard shortcut detection
			KeyDown -= PluginSettingsForm_KeyDown;
			KeyDown += PluginSettingsForm_KeyDown;
            btnSave.Click -= btnSave_Click;
            btnSave.Click += btnSave_Click;
			btnCancel.Click -= btnCancel_Click;
			btnCancel.Click += btnCancel_Click;
		}

		/// <summary>
		/// Handles element click events
		/// </summary>
		private void AccordionControl_ElementClick(object sender, ElementClickEventArgs e)
		{
			var selectedElement = e.Element;
			var viewName = selectedElement.Tag as string;

			if (!string.IsNullOrEmpty(viewName))
			{
				try
				{
					// Validate current view before switching
					if (viewManager.CurrentView?.HasUnsavedChanges == true)
					{
						if (!viewManager.CurrentView.ValidateSettings())
						{
							XtraMessageBox.Show(
								this,
								$"Cannot switch to another view because {viewManager.CurrentView.ViewDisplayName} has errors.\nPlease correct the errors before continuing.",
								"Validation Error",
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);
							// The view does not change and the selection is left as it was, so the
							// user stays on the view with errors.
							return;
						}

						// Save changes in current view
						viewManager.CurrentView.SaveSettings();
					}

					// Change to new view
					viewManager.ShowView(viewName);
					// The element is selected only after ShowView has succeeded. If ShowView
					// throws, the highlighted item and the shown view still agree.
					accordionControl.SelectedElement = e.Element;
				}
				catch (Exception ex)
				{
					XtraMessageBox.Show(
						this,
						$"Error changing view to '{viewName}': {ex.Message}",
						"Error",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Handles view change events
		/// </summary>
		private void OnViewChanged(object sender, ViewChangedEventArgs e)
		{
			// Update form title
			if (e.CurrentView != null)
			{
				// This rewrites the whole title, which drops any " *" suffix until
				// UpdateUnsavedIndicator runs again.
				Text = $"Daily Normal Settings - {e.CurrentView.ViewDisplayName}";
			}
		}

		/// <summary>
		/// Handles settings changed events. Triggered in ISettingView views
		/// to update unsaved changes indicator when any configuration value changes.
		/// </summary>
		private void OnSettingsChanged(object sender, EventArgs e)
		{
			UpdateUnsavedIndicator();
		}

		/// <summary>
		/// Updates the title bar to show/hide the unsaved changes indicator.
		/// Should be called after any setting change to keep the UI in sync.
		/// </summary>
		private void UpdateUnsavedIndicator()
		{
			bool hasUnsavedChanges = viewManager.HasUnsavedChanges;
			string baseTitle = Text;

			// Remove existing indicator if present
			if (baseTitle.EndsWith(" *"))
			{
				// Exactly the two characters " *" are removed before it is re-added, so repeated
				// calls never stack markers. For example, "Daily Normal Settings - General *"
				// becomes "Daily Normal Settings - General" and gets " *" back only while changes
				// remain.
				baseTitle = baseTitle.Substring(0, baseTitle.Length - 2);
			}

			// Add indicator if there are unsaved changes
			Text = hasUnsavedChanges ? baseTitle + " *" : baseTitle;
		}

		/// <summary>
		/// Handles form closing events with a validation for unsaved changes.
		/// </summary>
		private void PluginSettingsForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// If dialog was cancelled (DialogResult = DialogResult.Cancel),
			// changes are discarded so no validation is needed.
			if (DialogResult != DialogResult.Cancel)
			{
				try
				{
					// When every view is valid, all views are saved without a prompt. Saving
					// happens only on this path.
					if (viewManager.ValidateAllViews(out string invalidViews))
					{
						// All views are valid, save and close without asking
						viewManager.SaveAllViews();
					}
					else
					{
						// Ask user what they want to do with unsaved changes
						var result = XtraMessageBox.Show(
							this,
							$"The following views have unsaved changes with errors:\n{invalidViews}\n\nDo you want to close without saving?",
							"Validation Error",
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Warning);

						// No cancels the close and keeps the dialog open. Yes closes without
						// calling SaveAllViews, so no view is saved on that path.
						if (result == DialogResult.No)
						{
							e.Cancel = true;
							return;
						}
					}
				}
				catch (Exception ex)
				{
					// Report error but allow to close
					XtraMessageBox.Show(
						this,
						$"Error validating changes when closing: {ex.Message}",
						"Warning",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}

			// If the form is closing (not cancelled), detach event handlers
			if (!e.Cancel)
			{
				// These are static events. Detaching them stops the closed form from being kept
				// alive and from handling events after its views are disposed.
				Settings.SettingChanged -= Settings_SettingChanged;
				// This is detached together with SettingChanged so document switches no longer
				// reach a closed form.
				DocumentContextService.DocumentChanged -= DocumentContextService_DocumentChanged;

				// Release resources from all views
				viewManager?.DisposeAllViews();
			}
		}

		/// <summary>
		/// Handles save button click
		/// </summary>
		private void btnSave_Click(object sender, EventArgs e)
		{
			// Closing goes through FormClosing, where validation and saving happen. Setting OK is
			// what keeps that handler from treating the close as a discard.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Handles cancel button click
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Cancel makes FormClosing skip validation and SaveAllViews entirely.
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Selects a view programmatically by its name.
		/// Allows external code to navigate directly to a specific settings panel
		/// (e.g., ProjectSettingsView, DeveloperSettingsView).
		/// </summary>
		public void SelectView(string viewName)
		{
			try
			{
				// If ShowView throws, for example for an unregistered name, the accordion
				// selection is left unchanged.
				viewManager.ShowView(viewName);

				// Find and select corresponding AccordionControl element
				var element = accordionControl.Elements
					.SelectMany(group => group.Elements)
					.FirstOrDefault(el => el.Tag != null && el.Tag.ToString() == viewName);

				if (element != null)
				{
					accordionControl.SelectedElement = element;
				}
			}
			catch (Exception)
			{
				// Silent if view doesn't exist
			}
		}

		/// <summary>
		/// Gets the view manager instance.
		/// </summary>
		public IViewManager ViewManager => viewManager;

		/// <summary>
		/// Refreshes the visibility of the Troubleshoot group based on the session flag.
		/// </summary>
		public void RefreshDeveloperGroupVisibility()
		{
			// This re-reads Global.DeveloperSettingsVisibleThisRevitSession, so it picks up
			// changes made from outside this form.
			ConfigureProjectGroupVisibility();
		}

		/// <summary>
		/// Sets the visibility of the Developer group for this Revit session.
		/// </summary>
		public void SetDeveloperGroupVisible(bool visible)
		{
			// Store visibility state for this session
			Global.DeveloperSettingsVisibleThisRevitSession = visible;

			// Update visible UI element
			ConfigureProjectGroupVisibility();
		}

		/// <summary>
		/// Checks if the Developer group is currently visible.
		/// Returns true if visible, false if hidden.
		/// </summary>
		public bool IsDeveloperGroupVisible()
		{
			// This reports the session flag, not the element's Visible property.
			return Global.DeveloperSettingsVisibleThisRevitSession;
		}

		/// <summary>
		/// Refreshes Project Information group visibility based on whether there is an active document.
		/// Called when documents are opened, closed, or switch.
		/// </summary>
		public void RefreshProjectGroupVisibility()
		{
			// Only modify visibility if group already exists
			var developerGroup = FindProjectGroupElement();
			if (developerGroup != null)
			{
				// Visibility is re-evaluated on every document event, so closing the last model
				// hides the group while the dialog is open.
				bool isProjectDocument = DocumentContextService.HasActiveDocument(commandData);
				developerGroup.Visible = isProjectDocument;
			}
		}

		/// <summary>
		/// Handles events when a document changes (open, close, new)
		/// </summary>
		private void DocumentContextService_DocumentChanged(object sender, DocumentChangedEventArgs e)
		{
			// Exceptions are swallowed so a document event never surfaces an error while the
			// dialog is open.
			try
			{
				// Update visibility of Project Information group
				RefreshProjectGroupVisibility();

				// If ProjectSettingsView is currently active, update it
				if (viewManager.CurrentView?.ViewName == "ProjectSettingsView")
				{
					// Force refresh of ProjectSettingsView
					viewManager.ReloadView("ProjectSettingsView");
				}
			}
			catch (Exception)
			{
				// Ignore errors to avoid disrupting the user experience
			}
		}

		/// <summary>
		/// Detects secret keyboard shortcut to show Developer group.
		/// Shortcut: Type "siu" to show the hidden Developer group in the AccordionControl.
		/// </summary>
		private void PluginSettingsForm_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				string windowsUsername = Environment.UserDomainName;
				string username = windowsUsername.ToLower();
				var accessDeveloperSettings = Global.AccessDeveloperSettings;
				// The gate is a string comparison that ignores case. Any value other than "true",
				// including an empty one, disables the shortcut.
				bool isDeveloperUser = accessDeveloperSettings.ToLower() == "true";

				// Hidden secret - only works for developer users
				if (!isDeveloperUser)
					return;

				// Detects the sequence by typing "siu" only for developer users
				sequence += Convert.ToChar(e.KeyData);

				// Keys accumulate in the sequence, so earlier keystrokes count. Once "siu" appears
				// anywhere in it, every later key press matches as well.
				if (sequence.ToLower().Contains("siu"))
				{
					// Find the Developer group and make it visible
					var developerGroup = FindDeveloperGroupElement();
					// The session flag is set here so a form opened later in the same Revit
					// session shows the group through ConfigureProjectGroupVisibility.
					if (developerGroup != null)
					{
						// Update session state to persist visibility
						Global.DeveloperSettingsVisibleThisRevitSession = true;
						developerGroup.Visible = true;

						// Visual feedback: refresh the form to show the newly visible group
						this.Refresh();
					}
				}
			}
			catch (Exception)
			{
				// Silent error handling for secret feature
			}
		}

		/// <summary>
		/// Handles settings changes from the Settings class.
		/// </summary>
		private void Settings_SettingChanged(object sender, SettingsChangedEventArgs e)
		{
			try
			{
				var changedProperty = e.PropertyName;

				return;
			}
			catch (Exception)
			{
				// Silent fallback to avoid breaking the UI
				return;
			}
		}

		#region Designer

		protected override void Dispose(bool disposing)
		{
			// components stays null unless the designer adds container-owned components. The
			// controls themselves are disposed through base.Dispose.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			accordionControl = new AccordionControl();
			accordionGroupGeneral = new AccordionControlElement();
			accordionElementGeneralSettings = new AccordionControlElement();
			accordionElementOther = new AccordionControlElement();
			layoutControl = new LayoutControl();
			layoutControlPanel = new PanelControl();
			btnSave = new SimpleButton();
			btnCancel = new SimpleButton();
			Root = new LayoutControlGroup();
			layoutControlItemPanel = new LayoutControlItem();
			layoutControlItemAccordion = new LayoutControlItem();
			emptySpaceItem1 = new EmptySpaceItem();
			layoutControlItemSave = new LayoutControlItem();
			layoutControlItemCancel = new LayoutControlItem();
			emptySpaceItem2 = new EmptySpaceItem();
			emptySpaceItem3 = new EmptySpaceItem();
			((ISupportInitialize)accordionControl).BeginInit();
			((ISupportInitialize)layoutControl).BeginInit();
			layoutControl.SuspendLayout();
			((ISupportInitialize)layoutControlPanel).BeginInit();
			((ISupportInitialize)Root).BeginInit();
			((ISupportInitialize)layoutControlItemPanel).BeginInit();
			((ISupportInitialize)layoutControlItemAccordion).BeginInit();
			((ISupportInitialize)emptySpaceItem1).BeginInit();
			((ISupportInitialize)layoutControlItemSave).BeginInit();
			((ISupportInitialize)layoutControlItemCancel).BeginInit();
			((ISupportInitialize)emptySpaceItem2).BeginInit();
			((ISupportInitialize)emptySpaceItem3).BeginInit();
			SuspendLayout();
			// 
			// accordionControl
			// 
			accordionControl.AllowItemSelection = true;
			accordionControl.Elements.AddRange(new AccordionControlElement[] { accordionGroupGeneral });
			accordionControl.ExpandGroupOnHeaderClick = false;
			accordionControl.ExpandItemOnHeaderClick = false;
			accordionControl.Location = new Point(12, 12);
			accordionControl.Name = "accordionControl";
			accordionControl.OptionsMinimizing.AllowMinimizeMode = DefaultBoolean.False;
			accordionControl.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Touch;
			accordionControl.ShowGroupExpandButtons = false;
			accordionControl.ShowItemExpandButtons = false;
			accordionControl.Size = new Size(221, 632);
			accordionControl.StyleController = layoutControl;
			accordionControl.TabIndex = 0;
			accordionControl.ElementClick += AccordionControl_ElementClick;
			// 
			// accordionGroupGeneral
			// 
			accordionGroupGeneral.Elements.AddRange(new AccordionControlElement[] { accordionElementGeneralSettings, accordionElementOther });
			accordionGroupGeneral.Expanded = true;
			accordionGroupGeneral.Name = "accordionGroupGeneral";
			accordionGroupGeneral.Text = "General";
			// 
			// accordionElementGeneralSettings
			// 
			accordionElementGeneralSettings.Name = "accordionElementGeneralSettings";
			accordionElementGeneralSettings.Style = ElementStyle.Item;
			accordionElementGeneralSettings.Text = "GeneralSettingsView";
			// 
			// accordionElementOther
			// 
			accordionElementOther.Name = "accordionElementOther";
			accordionElementOther.Style = ElementStyle.Item;
			accordionElementOther.Text = "Other";
			// 
			// layoutControl
			// 
			layoutControl.Controls.Add(layoutControlPanel);
			layoutControl.Controls.Add(accordionControl);
			layoutControl.Controls.Add(btnSave);
			layoutControl.Controls.Add(btnCancel);
			layoutControl.Dock = DockStyle.Fill;
			layoutControl.Location = new Point(0, 0);
			layoutControl.Name = "layoutControl";
			layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(3955, 455, 650, 400);
			layoutControl.Root = Root;
			layoutControl.Size = new Size(1024, 683);
			layoutControl.TabIndex = 2;
			// 
			// layoutControlPanel
			// 
			layoutControlPanel.Location = new Point(237, 12);
			layoutControlPanel.Name = "layoutControlPanel";
			layoutControlPanel.Size = new Size(775, 632);
			layoutControlPanel.TabIndex = 1;
			// 
			// btnSave
			// 
			btnSave.DialogResult = DialogResult.OK;
			btnSave.Location = new Point(866, 648);
			btnSave.Name = "btnSave";
			btnSave.Size = new Size(66, 23);
			btnSave.StyleController = layoutControl;
			btnSave.TabIndex = 5;
			btnSave.Text = "Save";
			btnSave.Click += btnSave_Click;
			// 
			// btnCancel
			// 
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(946, 648);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(66, 23);
			btnCancel.StyleController = layoutControl;
			btnCancel.TabIndex = 6;
			btnCancel.Text = "Cancel";
			btnCancel.Click += btnCancel_Click;
			// 
			// Root
			// 
			Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
			Root.GroupBordersVisible = false;
			Root.Items.AddRange(new BaseLayoutItem[] { layoutControlItemPanel, layoutControlItemAccordion, emptySpaceItem1, layoutControlItemSave, layoutControlItemCancel, emptySpaceItem2, emptySpaceItem3 });
			Root.Name = "Root";
			Root.Size = new Size(1024, 683);
			Root.TextVisible = false;
			// 
			// layoutControlItemPanel
			// 
			layoutControlItemPanel.Control = layoutControlPanel;
			layoutControlItemPanel.Location = new Point(225, 0);
			layoutControlItemPanel.Name = "layoutControlItemPanel";
			layoutControlItemPanel.Size = new Size(779, 636);
			layoutControlItemPanel.TextVisible = false;
			// 
			// layoutControlItemAccordion
			// 
			layoutControlItemAccordion.Control = accordionControl;
			layoutControlItemAccordion.Location = new Point(0, 0);
			layoutControlItemAccordion.Name = "layoutControlItemAccordion";
			layoutControlItemAccordion.Size = new Size(225, 636);
			layoutControlItemAccordion.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			emptySpaceItem1.Location = new Point(0, 636);
			emptySpaceItem1.Name = "emptySpaceItem1";
			emptySpaceItem1.Size = new Size(844, 27);
			// 
			// layoutControlItemSave
			// 
			layoutControlItemSave.AppearanceItemCaption.Font = new Font("Tahoma", 8.25F);
			layoutControlItemSave.AppearanceItemCaption.Options.UseFont = true;
			layoutControlItemSave.Control = btnSave;
			layoutControlItemSave.ControlAlignment = ContentAlignment.TopLeft;
			layoutControlItemSave.CustomizationFormText = "layoutControlItemSave";
			layoutControlItemSave.Location = new Point(854, 636);
			layoutControlItemSave.MaxSize = new Size(70, 27);
			layoutControlItemSave.MinSize = new Size(70, 27);
			layoutControlItemSave.Name = "layoutControlItemSave";
			layoutControlItemSave.Size = new Size(70, 27);
			layoutControlItemSave.SizeConstraintsType = SizeConstraintsType.Custom;
			layoutControlItemSave.TextLocation = Locations.Left;
			layoutControlItemSave.TextVisible = false;
			// 
			// layoutControlItemCancel
			// 
			layoutControlItemCancel.AppearanceItemCaption.Font = new Font("Tahoma", 8.25F);
			layoutControlItemCancel.AppearanceItemCaption.Options.UseFont = true;
			layoutControlItemCancel.Control = btnCancel;
			layoutControlItemCancel.ControlAlignment = ContentAlignment.TopLeft;
			layoutControlItemCancel.CustomizationFormText = "layoutControlItemCancel";
			layoutControlItemCancel.Location = new Point(934, 636);
			layoutControlItemCancel.MaxSize = new Size(70, 27);
			layoutControlItemCancel.MinSize = new Size(70, 27);
			layoutControlItemCancel.Name = "layoutControlItemCancel";
			layoutControlItemCancel.Size = new Size(70, 27);
			layoutControlItemCancel.SizeConstraintsType = SizeConstraintsType.Custom;
			layoutControlItemCancel.TextLocation = Locations.Left;
			layoutControlItemCancel.TextVisible = false;
			// 
			// emptySpaceItem2
			// 
			emptySpaceItem2.AppearanceItemCaption.Font = new Font("Tahoma", 8.25F);
			emptySpaceItem2.AppearanceItemCaption.Options.UseFont = true;
			emptySpaceItem2.CustomizationFormText = "emptySpaceItem1";
			emptySpaceItem2.Location = new Point(924, 636);
			emptySpaceItem2.MaxSize = new Size(10, 27);
			emptySpaceItem2.MinSize = new Size(10, 27);
			emptySpaceItem2.Name = "emptySpaceItem2";
			emptySpaceItem2.Size = new Size(10, 27);
			emptySpaceItem2.SizeConstraintsType = SizeConstraintsType.Custom;
			emptySpaceItem2.Text = "emptySpaceItem1";
			// 
			// emptySpaceItem3
			// 
			emptySpaceItem3.AppearanceItemCaption.Font = new Font("Tahoma", 8.25F);
			emptySpaceItem3.AppearanceItemCaption.Options.UseFont = true;
			emptySpaceItem3.CustomizationFormText = "emptySpaceItem2";
			emptySpaceItem3.Location = new Point(844, 636);
			emptySpaceItem3.Name = "emptySpaceItem3";
			emptySpaceItem3.Size = new Size(10, 27);
			emptySpaceItem3.Text = "emptySpaceItem2";
			// 
			// PluginSettingsForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(1024, 683);
			Controls.Add(layoutControl);
			IconOptions.Image = PelteDex.Properties.Resources.General_Settings_32x32_yellow;
			KeyPreview = true;
			Name = "PluginSettingsForm";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Daily Normal Settings";
			FormClosing += PluginSettingsForm_FormClosing;
			KeyDown += PluginSettingsForm_KeyDown;
			((ISupportInitialize)accordionControl).EndInit();
			((ISupportInitialize)layoutControl).EndInit();
			layoutControl.ResumeLayout(false);
			((ISupportInitialize)layoutControlPanel).EndInit();
			((ISupportInitialize)Root).EndInit();
			((ISupportInitialize)layoutControlItemPanel).EndInit();
			((ISupportInitialize)layoutControlItemAccordion).EndInit();
			((ISupportInitialize)emptySpaceItem1).EndInit();
			((ISupportInitialize)layoutControlItemSave).EndInit();
			((ISupportInitialize)layoutControlItemCancel).EndInit();
			((ISupportInitialize)emptySpaceItem2).EndInit();
			((ISupportInitialize)emptySpaceItem3).EndInit();
			ResumeLayout(false);
		}

		#endregion
	}
}
