using Xunit;

// The product keeps session state in statics and AppDomain data, as Revit's one process does.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
