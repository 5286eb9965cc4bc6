/*
 * Keeps a single modeless menu window open over Revit and runs queued actions on Revit's Idling
 * event. ShowModelessMenu passes EnqueueTask to TaskExecutor under a fixed domain name, builds the
 * window and subscribes to Idling, view-activation and document-closing events. While the window
 * is open, each Idling event shows it if it is hidden and runs one queued action. Closing the
 * window only sets the static Closed flag; the next Idling event then drains the queue, drops the
 * window and unsubscribes the handlers. The view and document handlers warn the window before a
 * document switch or close it, which leads into that teardown.
 */
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using System.Windows.Media.Imaging;
using System;
using System.Collections.Generic;
using AlvoNo.Common.Excecutors.AppDomainBasedStatic;
using AlvoNo.Common.UI;
using AlvoNo.CommonControls.Models.Commands;
using System.Windows;

namespace AlvoNo.FloorPanelLayout.ModelessMenu;

public class ModelessPlaceByRoomMenuManager
{
    /// <summary>
    /// The window shared by all instances; it is set to null during teardown, so handlers reach it
    /// through null-conditional calls.
    /// </summary>
    public static ModelessMenuWindow Fmw;
    public static string ModelessDomainName = "712FE25B-32FB-434B-B02B-D138DDE5BF8C";
    /// <summary>
    /// Holds the actions given to EnqueueTask; only ProceedTasks removes them, and both sides lock
    /// on the queue object.
    /// </summary>
    private static Queue<Action> _tasks = new Queue<Action>();

    /// <summary>
    /// Starts true so the first ShowModelessMenu builds the window; while it is false, later calls
    /// do nothing. It becomes true again when the window closes.
    /// </summary>
    protected static bool Closed = true;
    protected bool CanShowForm;

    /// <summary>
    /// The setter swaps the queue object that later enqueues, locks and drains use.
    /// </summary>
    public static Queue<Action> Tasks
    {
        get { return _tasks; }
        set { _tasks = value; }
    }

    /// <summary>
    /// This is the delegate handed to TaskExecutor; the lock keeps an enqueue from overlapping a
    /// drain.
    /// </summary>
    public static void EnqueueTask(Action task)
    {
        lock (_tasks)
        {
            _tasks.Enqueue(task);
        }
    }

    public void ShowModelessMenu(UIApplication uiApp,  ActionCommandProvider commandProvider, string caption)
    {
        try
        {
            if (Closed)
            {
                TaskExecutor.SetModellesTaskExecutor(EnqueueTask, ModelessDomainName);
                BitmapImage image = new BitmapImage(new Uri("pack://application:,,,/AlvoNo.FloorPanelLayout;component/Resources/FloorPanelLayout 16x16.png", UriKind.RelativeOrAbsolute));
                Fmw = new ModelessMenuWindow(uiApp, commandProvider,  image, true);
                Fmw.Width = 290;
                // Collapses a multi-line caption, so "Place by" + NewLine + "Room" becomes "Place
                // by Room"; a bare line feed on Windows is left as is.
                Fmw.Title = caption.Replace(Environment.NewLine, " ");

                Fmw.ModelessDomainName = ModelessDomainName;

                // These subscriptions stay until an Idling event finds Closed true and removes
                // them all.
                Fmw.Closed += fSA_Closed;
                uiApp.Idling += revitApp_Idling;
                uiApp.ViewActivated += revitApp_ViewActivated;
                uiApp.ViewActivating += revitApp_ViewActivating;
                uiApp.Application.DocumentClosing += Application_DocumentClosing;
                uiApp.Application.DocumentClosed += Application_DocumentClosed;
                // The flags are set only after every step above has succeeded; a throwing step
                // leaves Closed true, and the empty catch hides the error.
                Closed = false;
                CanShowForm = true;
            }
        }
        catch (Exception)
        {
        }
    }


    /// <summary>
    /// Teardown happens later, on the next Idling event, not here.
    /// </summary>
    private void fSA_Closed(object sender, EventArgs e)
    {
        Closed = true;
    }

    protected void revitApp_Idling(object sender, IdlingEventArgs e)
    {

        if (Closed)
        {
            UIApplication uiapp = (UIApplication)sender;
            // Runs every remaining action before the Idling subscription is removed, because no
            // other handler drains the queue.
            ProceedTasks(true);
            Fmw = null;
            uiapp.Idling -= revitApp_Idling;
            uiapp.ViewActivated -= revitApp_ViewActivated;
            uiapp.ViewActivating -= revitApp_ViewActivating;
            uiapp.Application.DocumentClosing -= Application_DocumentClosing;
            uiapp.Application.DocumentClosed -= Application_DocumentClosed;
        }
        else if (Fmw != null)
        {

            if (CanShowForm)
            {
                // This check shows the new window on the first Idling event after it is created,
                // and again whenever it is hidden; the owner is set before Show.
                if (Fmw.Visibility == Visibility.Hidden || Fmw.Visibility == Visibility.Collapsed)
                {
                    RevitOwnerWindowHandler.SetOwner(Fmw);
                    Fmw.Show();
                }
            }
            // Only one action runs per Idling event, so a queue of three actions needs three
            // Idling events.
            ProceedTasks(false);
        }
    }

    /// <summary>
    /// With runAll the queue is drained, otherwise at most one action runs. Actions run while the
    /// lock is held, so an EnqueueTask call from another thread waits until they finish. The same
    /// thread can still enqueue because the lock is re-entrant, and a drain also runs those new
    /// actions. An exception from an action is swallowed and ends the pass; the later actions stay
    /// queued.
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
                        var a = _tasks.Dequeue();
                        a();
                    }
                }

            }
            else
            {
                lock (_tasks)
                {
                    if (_tasks.Count > 0)
                    {
                        var a = _tasks.Dequeue();
                        a();
                    }
                }
            }
        }
        catch { }
    }

    /// <summary>
    /// Documents are compared by GetHashCode. A difference warns the window that the active
    /// document is about to change, and any failure in the comparison closes the window.
    /// </summary>
    private void revitApp_ViewActivating(object sender, ViewActivatingEventArgs e)
    {
        try
        {
            var newV = e.NewActiveView;
            var curV = e.CurrentActiveView;
            if (newV != null && curV != null)
            {
                int newDocHash = newV.Document.GetHashCode(); ;
                int curDocHash = curV.Document.GetHashCode();
                if (newDocHash != curDocHash)
                {
                    try
                    {
                        Fmw?.DocumentIsAboutToChange(true);
                    }
                    catch { }
                }
            }
        }
        catch
        {
            try
            {
                Fmw?.Close();
            }
            catch { }
        }
    }

    /// <summary>
    /// After a view in another document becomes active, closing the window raises its Closed event,
    /// and teardown follows on the next Idling event.
    /// </summary>
    private void revitApp_ViewActivated(object sender, ViewActivatedEventArgs e)
    {
        try
        {
            var prevV = e.PreviousActiveView;
            var curV = e.CurrentActiveView;
            if (prevV != null && curV != null)
            {
                int prevDocHash = prevV.Document.GetHashCode(); ;
                int curDocHash = curV.Document.GetHashCode();
                if (prevDocHash != curDocHash)
                {
                    try
                    {
                        Fmw?.Close();
                    }
                    catch { }
                }
            }
        }
        catch 
        {
            try
            {
                Fmw?.Close();
            }
            catch { }
        }
    }

    /// <summary>
    /// The window is warned and then closed before the document goes away.
    /// </summary>
    private void Application_DocumentClosing(object sender, DocumentClosingEventArgs e)
    {
        try
        {
            Fmw?.DocumentIsAboutToChange(true);
            Fmw?.Close();
        }
        catch { }            
    }
    /// <summary>
    /// The window may already be closed or null here; the null-conditional call skips a null
    /// window, and the catch absorbs errors from a second Close.
    /// </summary>
    private void Application_DocumentClosed(object sender, DocumentClosedEventArgs e)
    {
        try
        {           
            Fmw?.Close();
        }
        catch { }
    }
}
