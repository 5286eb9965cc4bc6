// Stand-in for Revit's failure-handling API (Autodesk.Revit.DB failures): failure messages and the
// IFailuresPreprocessor that reviews them (the stand-in's transactions post none).
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public interface IFailuresPreprocessor
    {
        FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor);
    }

    public enum FailureProcessingResult
    {
        Continue = 0,
        ProceedWithRollBack = 1,
    }

    public enum FailureResolutionType
    {
        Default = 1,
    }

    public enum FailureSeverity
    {
        Warning = 1,
    }

    public class FailureDefinitionId
    {
        public FailureDefinitionId(Guid guid) { Guid = guid; }
        public Guid Guid { get; }
        public override bool Equals(object obj) => obj is FailureDefinitionId f && f.Guid == Guid;
        public override int GetHashCode() => Guid.GetHashCode();
        public static bool operator ==(FailureDefinitionId a, FailureDefinitionId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(FailureDefinitionId a, FailureDefinitionId b) => !(a == b);
    }

    public class FailureMessage
    {
        public FailureMessage(FailureDefinitionId id) { Id = id; }
        public FailureDefinitionId Id { get; }
    }

    public class FailureMessageAccessor
    {
        private readonly FailureMessage _message;
        internal FailureMessageAccessor(FailureMessage message) { _message = message; }
        internal List<FailureResolutionType> Attempted { get; } = new List<FailureResolutionType>();
        public FailureDefinitionId GetFailureDefinitionId() => _message.Id;
        public FailureSeverity GetSeverity() => FailureSeverity.Warning;
    }

    public class FailuresAccessor
    {
        private readonly string _transactionName;
        private readonly List<FailureMessageAccessor> _messages;

        public FailuresAccessor(string transactionName, IEnumerable<FailureMessage> messages)
        {
            _transactionName = transactionName;
            _messages = new List<FailureMessageAccessor>();
            foreach (var m in messages) _messages.Add(new FailureMessageAccessor(m));
        }

        public IList<FailureMessageAccessor> GetFailureMessages() => _messages;
        public string GetTransactionName() => _transactionName;
        public IList<FailureResolutionType> GetAttemptedResolutionTypes(FailureMessageAccessor message) => message.Attempted;
        public void DeleteWarning(FailureMessageAccessor message) => _messages.Remove(message);
    }

    public static class BuiltInFailures
    {
        public static class FamilyFailures
        {
            public static FailureDefinitionId CannotMakeTypeCB { get; } =
                new FailureDefinitionId(new Guid("2f1b0c3e-5a3b-4a4e-9d61-0c6a1f0b7c01"));
        }
    }
}
