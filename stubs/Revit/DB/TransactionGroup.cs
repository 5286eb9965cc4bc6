// Stand-in for Revit's Autodesk.Revit.DB.TransactionGroup: transactions that commit or roll back together.
namespace Autodesk.Revit.DB
{
    public class TransactionGroup : TransactionBase
    {
        private string _name;

        public TransactionGroup(Document document) : base(document) { }

        public void SetName(string name) => _name = name;

        public TransactionStatus Start(string name)
        {
            _name = name;
            return Begin();
        }

        /// <summary>Commits the group's transactions as one.</summary>
        public TransactionStatus Assimilate() => Commit();
    }
}
