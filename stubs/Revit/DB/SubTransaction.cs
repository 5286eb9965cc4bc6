// Stand-in for Revit's Autodesk.Revit.DB.SubTransaction: a part of an open transaction that commits or rolls back.
namespace Autodesk.Revit.DB
{
    public class SubTransaction : TransactionBase
    {
        public SubTransaction(Document document) : base(document) { }

        public TransactionStatus Start() => Begin();
    }
}
