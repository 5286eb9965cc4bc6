/*
 * Lets the user edit a PanelSettings object for floor panel layout against a Revit document held
 * in a DocumentContainer. The full constructor clears global shared parameter names that the
 * document lacks, fills both floor type combo boxes, lists hole type files from the active
 * location (excluding the two layout line names), and turns hole insertion off when no files are
 * found. It then binds the window to itself. The width and length buttons replace a parameter name
 * only when a non-empty name comes back. Save persists the settings only outside modify mode and
 * closes with DialogResult true.
 */
using Ac.Mui;
using Localization = Ac.Mui.Localization;
using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.FloorPanelLayout.Common;
using AlvoNo.FloorPanelLayout.Helpers;
using AlvoNo.SplitExtentions.Persistance;
using AlvoNo.SplitExtentions.View.Converters;
using AlvoNo.Wpf.Extensions.Converters;
using AlvoNo.Wpf.Preload;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace AlvoNo.FloorPanelLayout.View.Panel;

/// <summary>
/// Interaction logic for PanelSettingWindow.xaml.
/// </summary>
public partial class PanelSettingWindow : Window
{
    public DocumentContainer DocHolder { get; set; }
    public PanelSettings PanelSettings { get; set; }
    public PanelSettingVisibilitySettings VisibilitySettings { get; set; }

    public bool ModifyMode { get; set; }
    public bool IsSharedParamButtonsEnabled => !ModifyMode;

    public PanelSettingWindow(PanelSettingVisibilitySettings panelSettingVisibilitySettings)
    {
        // Runs before InitializeComponent, so whatever it loads is in place when the XAML is
        // parsed.
        Preloader.Load();

        VisibilitySettings = panelSettingVisibilitySettings;
        _ = new EnumMatchToBooleanConverter();
        _ = new AllPropertiesValidConvertor();

        InitializeComponent();
    }

    /// <summary>
    /// Chains to the first constructor, so InitializeComponent has already created buttonSave and
    /// the combo boxes before this body uses them.
    /// </summary>
    public PanelSettingWindow(DocumentContainer docH, PanelSettings panelSettings, PanelSettingVisibilitySettings panelSettingVisibilitySettings, bool modifyMode = false)
        : this(panelSettingVisibilitySettings)
    {
        ModifyMode = modifyMode;
        if (modifyMode)
        {
            buttonSave.Content = Localization.GetString("buttonUpdate");
        }

        DocHolder = docH;
        PanelSettings = panelSettings;
        // Overwrites any incoming list; LoadHoleTypes passes this same list on so the two layout
        // line names are not offered as hole types.
        panelSettings.ExcludedFiles = [
            GlobalParameters.NameRegionLayoutLine,
            GlobalParameters.NamePanelLayoutLine
        ];

        // Order matters: SetCheckBoxInsertHoles reads HoleTypeFiles, which LoadHoleTypes fills,
        // and DataContext is set only after all settings are adjusted.
        SetGlobalSharedParameters(docH.Doc, panelSettings);
        LoadFloorTypes(docH.Doc);
        LoadHoleTypes(panelSettings.ExcludedFiles);
        SetCheckBoxInsertHoles();

        DataContext = this;
    }  

    private void SetCheckBoxInsertHoles()
    {
        // With no hole type files, InsertHoles is forced false; otherwise the stored value is
        // kept.
        if (PanelSettings.HoleTypeFiles.Count == 0)
        {
            PanelSettings.InsertHoles = false;
        }
    }

    /// <summary>
    /// Check if selected global parameters exist in project.
    /// If not exist, is set to null
    /// </summary>
    private void SetGlobalSharedParameters(Document doc, PanelSettings panelSettings)
    {
        // A name not found as a global shared parameter (for example one saved from another
        // project) is reset to null.
        if (!doc.ExistsSelectedGlobalSharedParameter(panelSettings.SharedParameterWidthName))
        {
            panelSettings.SharedParameterWidthName = null;
        }
        if (!doc.ExistsSelectedGlobalSharedParameter(panelSettings.SharedParameterLengthName))
        {
            panelSettings.SharedParameterLengthName = null;
        }
    }

    private void LoadHoleTypes(List<string> excludedFiles)
    {
        var directory = DocHolder.GetActiveLocation();
        // HoleTypeFiles is replaced on every load; HoleType defaults to the first file only when
        // empty, so an existing HoleType is kept even if it is not in the new list.
        PanelSettings.HoleTypeFiles = DirectoryVoidSpacingsExtractor.GetFileNames(directory, excludedFiles);

        if (PanelSettings.HoleTypeFiles.Count > 0 && string.IsNullOrEmpty(PanelSettings.HoleType))
        {
            PanelSettings.HoleType = PanelSettings.HoleTypeFiles.First();
        }
    }

    private void buttonSave_Click(object sender, RoutedEventArgs e)
    {
        // In modify mode nothing is saved here; the changes stay only in the PanelSettings
        // instance the caller passed in.
        if (!ModifyMode)
        {
            PanelSettings.Save();
        }

        DialogResult = true;
        Close();
    }

    private void buttonClose_Click(object sender, RoutedEventArgs e)
    {
        // Closes without setting DialogResult, so a modal ShowDialog returns false.
        Close();
    }

    private void ButtonWidthParameter_Click(object sender, RoutedEventArgs e)
    {
        var name = DocHolder.Doc.GetGlobalSharedParameter(SpecTypeId.Length, Localization.GetString("globalCaptionParameterWidth"));
        // A null or empty result, such as when nothing is chosen, leaves the current width name
        // unchanged.
        if (!string.IsNullOrEmpty(name))
        {
            PanelSettings.SharedParameterWidthName = name;
        }
    }

    private void ButtonLengthParameter_Click(object sender, RoutedEventArgs e)
    {
        var name = DocHolder.Doc.GetGlobalSharedParameter(SpecTypeId.Length, Localization.GetString("globalCaptionParameterLength"));
        if (!string.IsNullOrEmpty(name))
        {
            PanelSettings.SharedParameterLengthName = name;
        }
    }

    private void LoadFloorTypes(Document doc)
    {
        // Types are sorted by name, foundation slabs are skipped, and the Contains checks keep a
        // repeated name from being added twice.
        var floorTypes = FloorUtils.FloorTypes(doc).OrderBy(t => t.Name).ToList();
        foreach (FloorType item in floorTypes)
        {
            if (!item.IsFoundationSlab)
            {
                if (!comboBoxPrecastFloorType.Items.Contains(item.Name))
                {
                    comboBoxPrecastFloorType.Items.Add(item.Name);
                }
                if (!comboBoxCastInPlaceFloorType.Items.Contains(item.Name))
                {
                    comboBoxCastInPlaceFloorType.Items.Add(item.Name);
                }
            }
        }
        if (comboBoxPrecastFloorType.Items.Count > 0)
        {
            if (string.IsNullOrEmpty(PanelSettings.PrecastFloorType))
            {
                PanelSettings.PrecastFloorType = (string)comboBoxPrecastFloorType.Items[0];
            }
            if (string.IsNullOrEmpty(PanelSettings.CastInPlaceFloorType))
            {
                // Both combo boxes receive the same items, so the first precast item is also the
                // first cast-in-place item.
                PanelSettings.CastInPlaceFloorType = (string)comboBoxPrecastFloorType.Items[0];
            }
        }
    }
}
