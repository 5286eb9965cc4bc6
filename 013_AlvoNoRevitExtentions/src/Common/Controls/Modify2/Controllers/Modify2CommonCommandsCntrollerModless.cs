using Autodesk.Revit.DB;

namespace AlvoNo.Revit.Extentions.Common.Controls.Modify2.Controllers;

/// <summary>
/// The controller of the modeless element browser: the common commands of the browser, run from
/// the modeless window.
/// </summary>
public class Modify2CommonCommandsCntrollerModless : Modify2CommonCommandsCntroller
{
    /// <summary>
    /// Whether the browser offers the classification menus.
    /// </summary>
    public bool createClassificationMenu;
    public bool createClassificationMenuCuneco;

    /// <summary>
    /// Whether the commands run from a modeless window, in a transaction of their own.
    /// </summary>
    public bool isModlessForm;

    private Transaction _transaction;

    /// <summary>
    /// The browser this controller serves, as the modeless browser it is.
    /// </summary>
    public new ElementBrowserModify2 _elementBrowser
    {
        get => (ElementBrowserModify2)base._elementBrowser;
        set => base._elementBrowser = value;
    }

    /// <summary>
    /// Binds the controller to the browser it serves; derived controllers add their commands.
    /// </summary>
    public virtual void InitController(ref ElementBrowserModify2 elementBrowser)
    {
        _elementBrowser = elementBrowser;
    }

    /// <summary>
    /// Opens the transaction of a command run from the modeless window.
    /// </summary>
    public void StartTransactionForModeless(string transactionName)
    {
        if (isModlessForm)
        {
            _transaction = new Transaction(_elementBrowser.uiApp.ActiveUIDocument.Document, transactionName);
            _transaction.Start();
        }
    }

    /// <summary>
    /// Commits (or rolls back) the transaction opened by StartTransactionForModeless.
    /// </summary>
    public void CommitModelessTransaction(bool rollBack = false)
    {
        if (isModlessForm && _transaction != null)
        {
            if (rollBack)
            {
                _transaction.RollBack();
            }
            else
            {
                _transaction.Commit();
            }
        }
    }
}
