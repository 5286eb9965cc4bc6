using System.Collections.Generic;
using AlvoNo.GeometryAnalyzer.Models;

namespace AlvoNo.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;

/// <summary>
/// Collects the cuts that may apply to a parsed element from its faces.
/// </summary>
public interface ICutsPrecollector
{
    List<CutInfo> CollectPossibleCuts(IParsedElement parsedElement, List<FaceInfo> allFacesCur);
}
