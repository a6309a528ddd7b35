using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using PelteDex.PridaDor.Functions.AllaZa.Forms;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using Image = System.Drawing.Image;
using TelnoBex.Classes;
using Newtonsoft.Json;

namespace PelteDex.TelvonexCameras.Functions.AllaZa.Classes.SiteDesignerSettings;

/// <summary>
/// Represents a camera settings item for display in the Site Designer UI,
/// combining data from the JSON settings file and optional resource from ProductNew
/// </summary>
public class SiteDesignerSettingsItem : INotifyPropertyChanged
{
    /// <summary>
    /// Both arguments are stored as given; the ProductNew setter runs here, so the item subscribes
    /// to a non-null product's PropertyChanged from construction on.
    /// </summary>
    public SiteDesignerSettingsItem(SettingsItem item, ProductNew productNew)
    {
        // Most pass-through getters below dereference SettingsItem without a null check, so a null
        // item makes them throw when read.
        SettingsItem = item;
        ProductNew = productNew;
    }

    #region Properties

    /// <summary>
    /// Raised when any property value changes (INotifyPropertyChanged implementation)
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raises the PropertyChanged event for the specified property
    /// </summary>
    private void OnPropertyChanged(string propertyName)
    {
        // Null-conditional invoke: with no subscribers, raising a change does nothing.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #region SettingsItem Properties

    /// <summary>
    /// Gets the original SettingsItem loaded from JSON settings file
    /// Allows setting the underlying settings item
    /// </summary>
    [Browsable(false)]
    public SettingsItem SettingsItem { get; set; }

    /// <summary>
    /// Gets or sets whether this settings item is currently selected in the UI
    /// </summary>
    public bool Selected { get; set; }

    /// <summary>
    /// Gets the network settings configuration for this camera item
    /// </summary>
    [Browsable(false)]
    public List<Networksetting> NetworkSettings => SettingsItem.networkSettings;

    /// <summary>
    /// Gets the unique identifier for this settings item
    /// </summary>
    [Browsable(false)]
    public string Id => SettingsItem.id;

    /// <summary>
    /// Gets or sets the Revit element ID associated with this settings item
    /// Can be null if not yet associated with a Revit element
    /// </summary>
    public long? ElementId
    {
        // Reads and writes go straight to the wrapped SettingsItem, so placement state lives in
        // the settings data and raises no PropertyChanged here.
        get => SettingsItem.ElementId;
        set => SettingsItem.ElementId = value;
    }

    /// <summary>
    /// Gets the revision identifier for this settings item
    /// </summary>
    [Browsable(false)]
    public string Revision => SettingsItem.revision;

    /// <summary>
    /// Gets the camera name
    /// </summary>
    public string Name => PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.SiteDesignerSettings.GetCameraName(SettingsItem);

    /// <summary>
    /// Gets the camera number
    /// </summary>
    public string Number => PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.SiteDesignerSettings.GetCameraNumber(SettingsItem);

    /// <summary>
    /// Gets the description of this camera item
    /// </summary>
    public string Description => SettingsItem.description;

    /// <summary>
    /// Gets additional notes associated with this camera item
    /// </summary>
    public string Notes => SettingsItem.notes;

    /// <summary>
    /// Gets the quantity of this camera item
    /// </summary>
    [Browsable(false)]
    public int Quantity => SettingsItem.quantity;

    /// <summary>
    /// Gets the child items (accessories) associated with this camera item
    /// </summary>
    public List<Accessory> Accessories => SettingsItem.accessories;

    /// <summary>
    /// Gets the ID of the linked settings item
    /// </summary>
    [Browsable(false)]
    public string LinkedId => SettingsItem.linkedId;

    /// <summary>
    /// Gets the mounting environment requirements for this camera item
    /// </summary>
    public MountingEnvironment Environment => SettingsItem.environment;

    /// <summary>
    /// Gets the name of the product model for this settings item
    /// </summary>
    public string ModelName => SettingsItem.modelName;

    /// <summary>
    /// Gets a shortened name of the product model for display purposes
    /// </summary>
    public string ModelShortName => SettingsItem.modelShortName;

    /// <summary>
    /// Gets the product variant name for this settings item
    /// </summary>
    public string ProductVariantName => SettingsItem.productVariantName;

    /// <summary>
    /// Gets the PIA identifier of the product
    /// </summary>
    public long? PiaId => SettingsItem.piaId;

    /// <summary>
    /// Gets the recording scenario name for this settings item
    /// </summary>
    public string RecordingScenarioName => SettingsItem.recordingScenarioName;
    
    /// <summary>
    /// Gets the recording scenario name, or returns "Unknown" if it is not available
    /// </summary>
    public string RecordingScenario
    {
        get
        {
            // An empty string is treated the same as null and falls back to the placeholder.
            if (!string.IsNullOrEmpty(RecordingScenarioName))
            {
                return RecordingScenarioName;
            }
            else
            {
                return "Unknown";
            }
        }
    }

    /// <summary>
    /// Gets a formatted string containing detailed information about this settings item
    /// </summary>
    public string DetailInfo
    {
        get
        {
            List<string> items = new List<string>();

            // Only the environment name contributes today; an empty list joins to an empty string
            // rather than null.
            if (Environment != null && !string.IsNullOrEmpty(Environment.name))
            {
                items.Add(GetFormattedString(Environment.name));
            }

            return string.Join(", ", items);
        }
    }
    
    /// <summary>
    /// Formats a camelCase string into a human-readable format with spaces and proper capitalization
    /// </summary>
    /// <param name="value">The camelCase string to format</param>
    /// <returns>A human-readable formatted string with spaces between words</returns>
    private string GetFormattedString(string value)
    {
        // Null, empty and whitespace-only input all return an empty string, so callers never get
        // null back.
        if (string.IsNullOrWhiteSpace(value))
        {
            return string.Empty;
        }

        // First split camelCase/PascalCase into separate words
        var splitWords = new System.Text.StringBuilder();
        for (int i = 0; i < value.Length; i++)
        {
            char c = value[i];
            // A space goes in only on a lower-to-upper transition, so runs of capitals stay
            // joined, e.g. "indoorHDR" becomes "indoor HDR" and then "Indoor Hdr".
            if (char.IsUpper(c) && i > 0)
            {
                char prevChar = value[i - 1];
                // Add a space before uppercase letters (except at the beginning)
                if (char.IsLower(prevChar) && prevChar != ' ' && prevChar != '_' && prevChar != '-')
                {
                    splitWords.Append(' ');
                }
            }
            splitWords.Append(c);
        }

        // Now split by spaces and support other separators
        var words = splitWords.ToString().Split(new[] { ' ', '_', '-' }, System.StringSplitOptions.RemoveEmptyEntries);
        // Reached when the input has only separators, for example "-_-".
        if (words.Length == 0)
        {
            return string.Empty;
        }

        var sb = new System.Text.StringBuilder();
        for (int i = 0; i < words.Length; i++)
        {
            //Capitalize the first letter of each word
            if (i > 0)
            {
                sb.Append(' ');
            }
            
            string word = words[i];
            if (word.Length > 0)
            {
                sb.Append(char.ToUpperInvariant(word[0]));
                if (word.Length > 1)
                {
                    // The rest of each word is lowercased, so acronyms lose their capitals, e.g.
                    // "PTZ" becomes "Ptz".
                    sb.Append(word.Substring(1).ToLowerInvariant());
                }
            }
        }

        return sb.ToString();
    }

    #endregion

    #region ProductNew Properties

    // Store as private to handle PropertyChanged on ProductNew changes
    private ProductNew _productNew;

    /// <summary>
    /// Gets or sets property with reference to the ProductNew resource (if available)
    /// Subscribes to ProductNew.PropertyChanged to update the model when images are loaded and assigned
    /// </summary>
    public ProductNew ProductNew
    {
        get => _productNew;
        set
        {
            // Unsubscribe from old product
            if (_productNew != null)
            {
                // Detaching from the previous product first stops it from keeping this item alive
                // and raising stale photo updates.
                _productNew.PropertyChanged -= OnProductNewPropertyChanged;
            }

            // Set new product
            _productNew = value;

            // Subscribe to new product
            if (_productNew != null)
            {
                // Setting the same instance again unsubscribes and then resubscribes, so the
                // handler is never attached twice.
                _productNew.PropertyChanged += OnProductNewPropertyChanged;
            }

            // Notify UI that ProductNew property changed
            OnPropertyChanged(nameof(ProductNew));
        }
    }

    private int _photoVersion = 0;

    /// <summary>
    /// Gets the current version of the product photo
    /// Increments whenever the photo is changed
    /// </summary>
    public int PhotoVersion
    {
        get => _photoVersion;
        private set
        {
            _photoVersion = value;
            OnPropertyChanged(nameof(PhotoVersion));
        }
    }

    /// <summary>
    /// Increments the photo version and notifies the UI that the product has changed
    /// </summary>
    public void RaisePhotoChanged()
    {
        // Bumping the counter raises a change for PhotoVersion, so bindings see a new value even
        // when the Image reference is the same.
        PhotoVersion++;
        // ProductNew is raised again so that bindings on the product re-read it after the image
        // changes.
        OnPropertyChanged(nameof(ProductNew)); // Trigger binding to re-read the product data
    }

    /// <summary>
    /// Handles property changes in the ProductNew model
    /// Raises photo change notification when ImageInternal changes
    /// </summary>
    private void OnProductNewPropertyChanged(
        object sender,
        PropertyChangedEventArgs e
    )
    {
        // Matches on the literal property name; if ProductNew renames ImageInternal, photo
        // refreshes stop without any error.
        if (e.PropertyName == "ImageInternal")
        {
            RaisePhotoChanged();
        }
    }

    /// <summary>
    /// Gets the product photo from the ProductNew resource
    /// Returns null if ProductNew is null or no image is available
    /// </summary>
    public Image Photo =>
        ProductNew?.ImageInternal != null ? ProductNew.ImageInternal : null;

    #endregion

    #region Placement and Availability Status 

    /// <summary>
    /// Placed means only that an element id is set; whether that element still exists in the model
    /// is not checked.
    /// </summary>
    public bool IsUnplaced => !SettingsItem.ElementId.HasValue;
    public PlacementStatus PlacingStatus => IsUnplaced
        ? PlacementStatus.NotPlaced
        : PlacementStatus.Placed;

    /// <summary>
    /// Gets or sets whether this item can be placed based on model availability checks
    /// Defaults to Unknown
    /// </summary>
    public ModelAvailability ModelAvailability { get; set; } = 
        ModelAvailability.Unknown;

    /// <summary>
    /// Gets or sets whether this camera model has any lenses that are not available for PIA phase
    /// </summary>
    public bool HasUnavailableLens { get; set; } = false;
    
    #endregion
    
    #region Default items

    /// <summary>
    /// "Loading..." shows only while a product exists whose image has not been set yet; with no
    /// product the tooltip is empty.
    /// </summary>
    public string PhotoTooltip => Photo == null && ProductNew != null
        ? "Loading..."
        : string.Empty;

    /// <summary>
    /// Checks whether this item was created by Revit origin (start with RevitOrigin)
    /// </summary>
    public bool IsRevitOrigin
    {
        get
        {
            // A null linkedId counts as not Revit origin; an empty string also fails the prefix
            // test.
            switch (SettingsItem.linkedId)
            {
                case null:
                    return false;
                default:
                    // Ordinal comparison, so the prefix is case-sensitive and does not depend on
                    // culture.
                    return SettingsItem.linkedId.StartsWith(
                        "RevitOrigin",
                        System.StringComparison.Ordinal
                    );
            }
        }
    }

    #endregion
    #endregion
}
