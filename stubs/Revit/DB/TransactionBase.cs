// Shared part of the stand-in's Transaction, SubTransaction and TransactionGroup: start, then commit
// (keep the changes) or roll back (undo them) in the document.
using System;

namespace Autodesk.Revit.DB
{
    public abstract class TransactionBase : IDisposable
    {
        protected TransactionBase(Document document) { Document = document; }

        public Document Document { get; }
        protected TransactionStatus Status = TransactionStatus.Uninitialized;

        public TransactionStatus GetStatus() => Status;

        protected TransactionStatus Begin()
        {
            if (Status == TransactionStatus.Started)
                throw new InvalidOperationException("The transaction has already been started.");
            Document.BeginMark();
            return Status = TransactionStatus.Started;
        }

        protected TransactionStatus End(bool rollBack)
        {
            if (Status != TransactionStatus.Started)
                throw new InvalidOperationException("The transaction has not been started.");
            Document.EndMark(rollBack);
            return Status = rollBack ? TransactionStatus.RolledBack : TransactionStatus.Committed;
        }

        public virtual TransactionStatus Commit() => End(false);
        public virtual TransactionStatus RollBack() => End(true);

        /// <summary>An open transaction that is disposed is rolled back, as in Revit.</summary>
        public void Dispose()
        {
            if (Status == TransactionStatus.Started)
                RollBack();
        }
    }
}
