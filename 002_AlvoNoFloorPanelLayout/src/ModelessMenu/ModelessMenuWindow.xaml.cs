using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using AlvoNo.Common.Excecutors;
using AppDomainBasedStatic = AlvoNo.Common.Excecutors.AppDomainBasedStatic;
using AlvoNo.CommonControls.Models.Commands;
using AlvoNo.ElementExtentions;
using AlvoNo.Global;
using AlvoNo.Revit.Extentions.BIDGUI.ElementViewController;
using AlvoNo.Wpf.Controls.CustomControls.ToolTips;
using AlvoNo.Wpf.Extensions.Converters;
using AlvoNo.Wpf.Preload;
using UIApplication = Autodesk.Revit.UI.UIApplication;
using UIDocument = Autodesk.Revit.UI.UIDocument;

namespace AlvoNo.FloorPanelLayout.ModelessMenu;
/// <summary>
/// Class containing the modeless menu window
/// </summary>
public partial class ModelessMenuWindow
{
    #region Fields

    // ReSharper disable once InconsistentNaming
    private bool _ExecuteTaskModalOrModlessWithExternalEvent;
    private bool _loaded;

    // Document handler
    private readonly DocumentContainer _docH;

    // Element Controller
    private readonly ElementViewControl _elementViewController;

    private string _modelessDomainName = "";
    private List<Control> _managerMenuItems = new();
    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the ModelessDomainName
    /// </summary>
    public string ModelessDomainName
    {
        get => _modelessDomainName;
        set
        {
            _modelessDomainName = value;
            // The setter can run before the constructor creates the controller, so the null check
            // is needed.
            if (_elementViewController != null)
            {
                _elementViewController.ModelessDomainName = value;
            }
        }
    }

    /// <summary>
    /// Gets or sets the ManagerMenu Items
    /// </summary>
    public List<Control> ManagerMenuItems
    {
        get => _managerMenuItems;
        set => _managerMenuItems = value;
    }
    #endregion

    #region ctor

    /// <summary>
    /// Constructor, sets the window for use with Revit and a specified domain
    /// </summary>
    /// <param name="uiApp">The UIApplication</param>
    /// <param name="commandProvider">The command provider</param>
    /// <param name="icon">The icon</param>
    /// <param name="executeTaskModalOrModlessWithExternalEvent">Indicates to use task modal or modless with external event</param>
    public ModelessMenuWindow(
        UIApplication uiApp,
        ActionCommandProvider commandProvider,
        BitmapImage icon,
        bool executeTaskModalOrModlessWithExternalEvent)
    {
        Preloader.Load();
        // ReSharper disable once InconsistentNaming
        _ExecuteTaskModalOrModlessWithExternalEvent = executeTaskModalOrModlessWithExternalEvent;
        // Call to set the form icon.
        Icon = icon;

        // The controller built next depends on this container, so this must come first.
        _docH = new DocumentContainer(uiApp, false, true);

        _elementViewController = new ElementViewControl(_docH)
        {
            FormDialogType = FormDialogType.Modeless,
            ModelessDomainName = ModelessDomainName,
            UnhideOnIsolate = false,
            UnhideCategoriesOnly = true
        };

        InitializeComponent();

        var enumConverter = new EnumMatchToBooleanConverter();

        // Must follow InitializeComponent because the width binding uses listViewCommands as its
        // source.
        InitMenuItems(commandProvider);

        DataContext = this;
        var helpBinding = new CommandBinding(ApplicationCommands.Help);
        helpBinding.CanExecute += (_, e) =>
        {
            e.CanExecute = true;
        };
        helpBinding.Executed += (_, e) =>
        {
            AlvoNo.Utilities.WebUtils.HttpLinkLauncher.OpenLink(AlvoNo.Utilities.AppDomainUtils.ConfigAppDomain.GetHelpUrl(""));
            e.Handled = true;
        };
        CommandBindings.Add(helpBinding);
    }

    /// <summary>
    /// Cleanup stuff before the current doc is about to change
    /// </summary>
    /// <param name="callingFromRevitEvent"></param>
    public void DocumentIsAboutToChange(bool callingFromRevitEvent)
    {
        try
        {
            // From a Revit event the API context is already valid, so unhiding runs at once;
            // otherwise, as on window closing, it is sent through the task executor.
            if (callingFromRevitEvent)
            {
                _elementViewController.UnhideHiddenElementsWithoutTask();
            }
            else
            {
                _elementViewController.UnhideHiddenElementsWithTask();
            }
        }
        catch
        {
        }
    }


    #endregion

    #region Private Methods

    /// <summary>
    /// Handles preview mouse wheel event
    /// </summary>
    /// <param name="sender">The sender</param>
    /// <param name="e">The args</param>
    private void ScrollViewer_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
    {
        //handle the mouse wheel event in the scroll viewer
        var view = sender as ScrollViewer;
        if (e.Delta > 0)
        {
            view.LineUp();
            view.LineUp();
            view.LineUp();
        }
        else
        {
            view.LineDown();
            view.LineDown();
            view.LineDown();

        }
        e.Handled = true;
    }

    /// <summary>
    /// Initialize menu commands items
    /// </summary>
    /// <param name="commandProvider">The command provider</param>
    void InitMenuItems(ActionCommandProvider commandProvider)
    {
        var widthBinding = new Binding("ActualWidth");
        widthBinding.Mode = BindingMode.OneWay;
        widthBinding.Source = listViewCommands;
        var converter = new ActualWidthCalculate();
        // Each item's width follows the list's ActualWidth through the converter, adjusted by this
        // offset, so items resize with the window.
        converter.Offset = 2;

        widthBinding.Converter = converter;

        //Default thickness of margin to negative to push contents to the left and double the usual value to push contents to the right.
        var thickness = new Thickness(-20, 3, -45, 3);

        ManagerMenuItems.Add(new Separator());

        foreach (var command in commandProvider.Commands)
        {
            // This name is a marker for a divider, not a real command.
            if (command.Name == "--Separator--")
            {
                ManagerMenuItems.Add(new System.Windows.Controls.Separator());
            }
            else
            {
                AddMenuItem(command, thickness, widthBinding);
            }
        }

        _loaded = true;
    }

    void AddMenuItem(ActionCommandItem command, Thickness defaultThickness, Binding b)
    {
        //Add a custom tooltip to each menu item
        var ml = new System.Windows.Controls.MenuItem
        {
            Name = command.Name,
            Header = command.DisplayName,
            ToolTip = new CustomTooltip(command.DisplayName, command.Tooltip),
            Padding = defaultThickness,

        };
        ml.SetBinding(MenuItem.WidthProperty, b);

        //NOTE: Since we're not going to use the MVVM pattern, we can handle WPF commands with the event handlers
        ml.Icon = command.Icon;
        ml.Click += (s, e) => LaunchCommand(command.CommandActionCallback);

        ManagerMenuItems.Add(ml);
    }

    /// <summary>
    /// Executes the given callback
    /// </summary>
    /// <param name="command">The command</param>
    private void LaunchCommand(Action<UIDocument> command)
    {
        if (command != null)
        {
            // Disabled until the task runs, so repeated clicks cannot queue the same command
            // twice; the finally blocks re-enable it even when the command throws.
            IsEnabled = false;
            if (_ExecuteTaskModalOrModlessWithExternalEvent)
            {
                AppDomainBasedStatic.TaskExecutor.ExecuteTaskModalOrModlessWithExternalEvent(
                    () =>
                    {
                        try
                        {
                            // The active document is read when the task runs, not when the item is
                            // clicked.
                            command(_docH.ActiveUiDocument);
                        }
                        finally
                        {
                            IsEnabled = true;
                        }

                    },
                    ModelessDomainName);
            }
            else
            {
                AppDomainBasedStatic.TaskExecutor.ExecuteTaskModalOrModless(
                    () =>
                    {
                        try
                        {
                            command(_docH.ActiveUiDocument);
                        }
                        finally
                        {
                            IsEnabled = true;
                        }
                    },
                    ModelessDomainName);
            }
        }
    }

    private void Window_Closing(object sender, CancelEventArgs e)
    {
        try
        {
            DocumentIsAboutToChange(false);
        }
        catch { }
    }

    private void listViewCommands_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
    }
    #endregion
}
