using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using AlvoNo.Common.Excecutors;
using AppDomainBasedStatic = AlvoNo.Common.Excecutors.AppDomainBasedStatic;
using AlvoNo.Common.UI;
using AlvoNo.CommonControls.Models.Commands;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

namespace AlvoNo.FloorPanelLayout.ModelessMenu;
using View = Autodesk.Revit.DB.View;
/// <summary>
/// Manages one modeless panel window whose queued tasks run only from Revit's Idling event, where
/// API calls are allowed. State is static and kept apart from the other manager by its own queue
/// and domain name.
/// </summary>
public class ModelessMenuManager
{
    #region Fields

    /// <summary>
    /// Domain name
    /// </summary>
    public static string ModelessDomainName = "984BB607-FFA4-4762-B8C1-FC9F5769D405";

    /// <summary>
    /// The modeless menu
    /// </summary>
    public static ModelessMenuWindow Fmw;

    /// <summary>
    /// The tasks
    /// </summary>
    private static Queue<Action> _tasks = new();

    /// <summary>
    /// Indicates the form is closed
    /// </summary>
    protected static bool Closed = true;

    /// <summary>
    /// Flag checking Can Show Form
    /// </summary>
    protected bool CanShowForm;
    #endregion

    #region Properties

    /// <summary>
    /// Tasks
    /// </summary>
    public static Queue<Action> Tasks
    {
        get => _tasks;
        set => _tasks = value;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Adds a task
    /// </summary>
    /// <param name="task">The task</param>
    public static void EnqueueTask(Action task)
    {
        // Commands enqueue from the window while Idling dequeues, so every access to the queue
        // takes this same lock.
        lock (_tasks)
        {
            _tasks.Enqueue(task);
        }
    }

    /// <summary>
    /// Creates the manager
    /// </summary>
    public ModelessMenuManager()
    {

    }

    /// <summary>
    /// Shows thw ModelessMenuWindow
    /// </summary>
    /// <param name="uiApp">The UIApplication</param>
    /// <param name="commandProvider">The command provider</param>
    /// <param name="caption">The caption</param>
    public void ShowModelessMenu(
        UIApplication uiApp,
        ActionCommandProvider commandProvider,
        string caption)
    {
        try
        {
            if (Closed)
            {
                // Registers EnqueueTask under this domain name so that commands launched from the
                // window land in this queue rather than running at once.
                AppDomainBasedStatic.TaskExecutor.SetModellesTaskExecutor(EnqueueTask, ModelessDomainName);

                var icon = new BitmapImage(
                    new Uri(
                        "pack://application:,,,/AlvoNo.FloorPanelLayout;component/Resources/FloorPanelLayout 16x16.png",
                        UriKind.RelativeOrAbsolute));

                Fmw = new ModelessMenuWindow(uiApp, commandProvider, icon, false) { Width = 440 };
                Fmw.Title = caption.Replace(Environment.NewLine, " ");
                Fmw.ModelessDomainName = ModelessDomainName;
                // Closing the window only sets the flag; unhooking the events and draining the
                // queue wait for the next Idling call.
                Fmw.Closed += Fsa_Closed;

                // These handlers stay attached until Idling sees Closed, so a second
                // ShowModelessMenu while open does nothing and subscribes nothing twice.
                uiApp.Idling += revitApp_Idling;
                uiApp.ViewActivated += RevitApp_ViewActivated;
                uiApp.ViewActivating += RevitApp_ViewActivating;
                uiApp.Application.DocumentClosing += Application_DocumentClosing!;
                uiApp.Application.DocumentClosed += Application_DocumentClosed!;
                // Set last, so a throw earlier in the block leaves Closed true and the next call
                // retries from the start.
                Closed = false;
                CanShowForm = true;
            }
        }
        catch (Exception)
        {
        }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Handle the modeless manager is closed
    /// </summary>
    /// <param name="sender">The Sender</param>
    /// <param name="e">The args</param>
    private void Fsa_Closed(object? sender, EventArgs e)
    {
        Closed = true;
    }

    /// <summary>
    /// Handle revit idling
    /// </summary>
    /// <param name="sender">The sender</param>
    /// <param name="e">The args</param>
    protected void revitApp_Idling(object? sender, IdlingEventArgs e)
    {
        // This needs to run within a valid Revit API context, is also invoked by the Revit.IsIdealing event.

        if (Closed)
        {
            var uiApp = (UIApplication)sender!;
            // Remaining tasks run before the handlers detach, so work queued just before the
            // window closed still executes.
            ProceedTasks(true);
            Fmw = null;
            uiApp.Idling -= revitApp_Idling;
            uiApp.ViewActivated -= RevitApp_ViewActivated;
            uiApp.ViewActivating -= RevitApp_ViewActivating;
            uiApp.Application.DocumentClosing -= Application_DocumentClosing!;
            uiApp.Application.DocumentClosed -= Application_DocumentClosed!;
        }
        else
        {
            if (Fmw != null)
            {
                // The window is first shown here on Idling, not in ShowModelessMenu, after Revit
                // is set as owner so it stays above the main window.
                if (CanShowForm
                    && (Fmw.Visibility == System.Windows.Visibility.Hidden || Fmw.Visibility == System.Windows.Visibility.Collapsed))
                {
                    RevitOwnerWindowHandler.SetOwner(Fmw);
                    Fmw.Show();
                }

                // Only one task runs per Idling call, which keeps each call short; a backlog
                // drains over several calls.
                ProceedTasks();
            }
        }
    }

    /// <summary>
    /// Proceed with the tasks
    /// </summary>
    private void ProceedTasks(bool runAll = false)
    {
        try
        {
            if (runAll)
            {
                lock (_tasks)
                {
                    while (_tasks.Count > 0)
                    {
                        // A throwing task ends the loop, and the catch below drops any tasks still
                        // queued until the next call.
                        _tasks.Dequeue().Invoke();
                    }
                }
            }
            else
            {
                lock (_tasks)
                {
                    if (_tasks.Count > 0)
                    {
                        _tasks.Dequeue().Invoke();
                    }
                }
            }
        }
        catch { }
    }

    /// <summary>
    /// Handles ViewActivating revit event
    /// </summary>
    /// <param name="sender">The sender</param>
    /// <param name="e">The args</param>
    private void RevitApp_ViewActivating(object? sender, ViewActivatingEventArgs e)
    {
        try
        {
            // This needs to run within a valid Revit API context, is also invoked by the Revit.ViewActivating event.
            View newView = e.NewActiveView;
            View curView = e.CurrentActiveView;

            if (newView != null && curView != null)
            {
                int newDocHash = newView.Document.GetHashCode();
                int curDocHash = curView.Document.GetHashCode();
                // Views from different documents mean a document switch, so hidden elements are
                // restored while the old document is still active.
                if (newDocHash != curDocHash)
                {
                    try
                    {
                        Fmw?.DocumentIsAboutToChange(true);
                    }
                    catch
                    {
                    }
                }
            }
        }
        catch
        {
            // Close the form.
            try
            {
                Fmw?.Close();
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Handles the ViewActivated revit event
    /// </summary>
    /// <param name="sender">The sender</param>
    /// <param name="e">The args</param>
    private void RevitApp_ViewActivated(object? sender, ViewActivatedEventArgs e)
    {
        // This needs to run within a valid Revit API context, is also invoked by the Revit.ViewActivated event.
        try
        {
            View oldView = e.PreviousActiveView;
            View newView = e.CurrentActiveView;
            // Check that the two views share the same parent document.
            if (oldView != null && newView != null)
            {
                // Documents are compared by hash code, so two views of one document count as the
                // same and leave the window open.
                int oldDocHash = oldView.Document.GetHashCode();
                int newDocHash = newView.Document.GetHashCode();
                if (oldDocHash != newDocHash)
                {
                    // Close the form.
                    try
                    {
                        Fmw?.Close();
                    }
                    catch
                    {
                    }
                }
            }
        }
        catch
        {
            // Close the form.
            try
            {
                Fmw?.Close();
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Handle document closing revit event
    /// </summary>
    /// <param name="sender">The sender</param>
    /// <param name="e">The args</param>
    private void Application_DocumentClosing(object? sender, DocumentClosingEventArgs e)
    {
        try
        {
            if (Fmw != null)
            {
                // Unhides before closing because once the document is gone its hidden elements can
                // no longer be restored.
                Fmw.DocumentIsAboutToChange(true);
                Fmw.Close();
            }
        }
        catch { }
    }

    /// <summary>
    /// Handle document closed revit event
    /// </summary>
    /// <param name="sender">The sender</param>
    /// <param name="e">The args</param>
    private void Application_DocumentClosed(object? e, DocumentClosedEventArgs e2)
    {
        try
        {
            if (Fmw != null) { Fmw.Close(); }
        }
        catch { }
    }
    #endregion Private Methods
}
