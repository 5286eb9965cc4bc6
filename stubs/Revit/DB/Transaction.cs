// Stand-in for Revit's Autodesk.Revit.DB.Transaction: a named change of the document that commits or rolls back.
namespace Autodesk.Revit.DB
{
    public class Transaction : TransactionBase
    {
        private string _name;
        private FailureHandlingOptions _options = new FailureHandlingOptions();

        public Transaction(Document document) : base(document) { }
        public Transaction(Document document, string name) : base(document) { _name = name; }

        public string GetName() => _name;

        public TransactionStatus Start() => Begin();

        public TransactionStatus Start(string name)
        {
            _name = name;
            return Begin();
        }

        public FailureHandlingOptions GetFailureHandlingOptions() => _options;
        public void SetFailureHandlingOptions(FailureHandlingOptions options) => _options = options;
    }
}
