/*
 * Implements the cut precollector without any analysis: it ignores the element and faces and
 * returns the list held in Cuts.
 */
using System.Collections.Generic;
using AlvoNo.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using AlvoNo.GeometryAnalyzer.Models;

namespace AlvoNo.GeometryAnalyzer.GeometryParsers.CutParsing.Cuts;

public class CutsPrecollectorEmpty : ICutsPrecollector
{
    public List<CutInfo> Cuts { get; set; } = new();

    public List<CutInfo> CollectPossibleCuts(
        IParsedElement parsedElement,
        List<FaceInfo> allFacesCur)
    {
        // Returns the stored list itself, so changes to the result also change Cuts; it is empty
        // unless something was assigned.
        return Cuts;
    }
}
