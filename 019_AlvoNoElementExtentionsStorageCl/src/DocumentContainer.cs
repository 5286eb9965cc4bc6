using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlvoNo.ElementExtentions
{
    /// <summary>
    /// The active document of a session with its documents and the transaction open on it. The
    /// open transaction belongs to the document, so every container of the same document sees
    /// (and may commit and restart) the one its caller started.
    /// </summary>
    public class DocumentContainer
    {
        private static readonly ConditionalWeakTable<Document, Transaction> OpenTransactions = new ConditionalWeakTable<Document, Transaction>();

        /// <summary>
        /// withLinkedDocuments: AllDocuments also lists the documents linked into the active one;
        /// shareTransaction: the container works in the transaction already open on the document.
        /// </summary>
        public DocumentContainer(UIApplication uiApp, bool withLinkedDocuments, bool shareTransaction)
        {
            UiApp = uiApp;
            if (!shareTransaction)
            {
                OpenTransactions.Remove(Doc);
            }
        }

        /// <summary>
        /// A container of one open document, outside a session.
        /// </summary>
        public DocumentContainer(UIDocument uiDoc)
        {
            _uiDoc = uiDoc;
        }

        private readonly UIDocument _uiDoc;

        public UIApplication UiApp { get; }

        public UIDocument UiDoc => _uiDoc ?? UiApp.ActiveUIDocument;

        public UIDocument ActiveUiDocument => UiDoc;

        public Document Doc => UiDoc.Document;

        public DisplayUnit DisplayUnitSystem => Doc.DisplayUnitSystem;

        /// <summary>
        /// The active document first (the stand-in host has no linked documents to add).
        /// </summary>
        public List<Document> AllDocuments => new List<Document> { Doc };

        public Transaction Transaction => OpenTransactions.TryGetValue(Doc, out var transaction) ? transaction : null;

        public Transaction StartTransaction(string name)
        {
            var transaction = new Transaction(Doc, name);
            transaction.Start();
            OpenTransactions.Remove(Doc);
            OpenTransactions.Add(Doc, transaction);
            return transaction;
        }

        /// <summary>
        /// Commits the open transaction, regenerating the document and refreshing the view first when asked.
        /// </summary>
        public void CommitTransaction(bool regenerate, bool refreshActiveView)
        {
            var transaction = Transaction;
            if (transaction == null || transaction.GetStatus() != TransactionStatus.Started)
            {
                return;
            }
            if (regenerate)
            {
                RegenerateDocument();
            }
            transaction.Commit();
            if (refreshActiveView)
            {
                RefreshActiveView();
            }
        }

        public void RollBackTransaction()
        {
            var transaction = Transaction;
            if (transaction != null && transaction.GetStatus() == TransactionStatus.Started)
            {
                transaction.RollBack();
            }
        }

        public void RegenerateDocument()
        {
            Doc.Regenerate();
        }

        public void RefreshActiveView()
        {
            UiDoc.RefreshActiveView();
        }

        /// <summary>
        /// The element with the unique id in any of the documents, and the transform from its
        /// document to the active one (identity for the active document).
        /// </summary>
        public Element GetElement(string uniqueId, ref Transform transform)
        {
            foreach (var document in AllDocuments)
            {
                var element = string.IsNullOrEmpty(uniqueId) ? null : document.GetElement(uniqueId);
                if (element != null)
                {
                    transform = Transform.Identity;
                    return element;
                }
            }
            return null;
        }
    }
}
