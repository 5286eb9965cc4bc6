/*
 * Drives interactive picking of floor supports in the user interface. An instance wraps a
 * UIDocument, a selection filter and a prompt, and Select or SelectOne hand them to the picking
 * extensions. The static helpers build a filter from the floor's faces, the excluded UniqueIds and
 * the existing support curves, run the prompt, and wrap picked elements as inner SupportInfo
 * objects. For a joined split line the first pick narrows the second: its UniqueId is excluded,
 * and its floor face and center line configure InnerSecondSupportSelectionFilter.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using AlvoNo.ElementUtils;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Selection;
using AlvoNo.Geometry;
using AlvoNo.Utilities.Extensions;
using Mui = Ac.Mui.Localization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit
{
    internal class SupportSelector
    {
        /// <summary>
        /// Keys looked up through Mui.GetString to get the localized prompt text.
        /// </summary>
        internal const String MessageSelectFloor = "messageSelectFloor";
        internal const String MessageSelectSupports = "messageSelectSupports";
        internal const String MessageSelectSupport = "messageSelectSupport";
        internal const String MessageSelectFirstSupport = "messageSelectFirstSupport";
        internal const String MessageSelectSecondSupport = "messageSelectSecondSupport";

        private UIDocument _uIdoc;
        private ISelectionFilter _selectionFilter;
        private String _prompt;
        /// <summary>
        /// Prompt may be changed between calls; null is allowed and passed on unchanged.
        /// </summary>
        public String Prompt { get => _prompt; set => _prompt = value; }

        public SupportSelector(UIDocument uIdoc, ISelectionFilter selectionFilter):this(uIdoc,selectionFilter,null)
        {

        }

        public SupportSelector(UIDocument uIdoc, ISelectionFilter selectionFilter, String prompt)
        {
            if (uIdoc == null)
            {
                throw new ArgumentNullException(nameof(uIdoc));
            }

            if (selectionFilter == null)
            {
                throw new ArgumentNullException(nameof(selectionFilter));
            }

            this._uIdoc = uIdoc;
            this._selectionFilter = selectionFilter;
            this._prompt = prompt;
        }

        public IList<Element> Select()
        {
            return _uIdoc.PromptUserToSelectInModelMultiEscape(ObjectType.Element, this._selectionFilter, this._prompt, true, 0, false);
        }

        public Element SelectOne()
        {
            return _uIdoc.PromptUserToSelectInModel(ObjectType.Element, this._selectionFilter, this._prompt, true);
        }

        public static IList<SupportInfo>? SelectInnerSupports(
            UIDocument uIDoc,
            Floor floor, 
            List<String> exludIng, 
            List<Curve> existingSupportCurves)
        {
            var filter = new InnerSupportSelectionFilter(exludIng,floor.GetFaces(LayerType.ByLayerAll), existingSupportCurves);
            var selector = new SupportSelector(uIDoc, filter, Mui.GetString(MessageSelectSupports));
            var selection = new List<Element>();
            selection.AddRange( selector.Select());

            // An empty pick returns a new empty list without calling SupportInfoManager.
            if(selection.Count == 0)
            {
                return new List<SupportInfo>();
            }

            return SupportInfoManager.GetFromElements(selection, SupportType.Inner);
        }

        /// <summary>
        /// Single-pick variant using the same filter and prompt key as SelectInnerSupports; returns
        /// null when nothing is picked.
        /// </summary>
        public static SupportInfo? SelectInnerSupport(UIDocument uIDoc, Floor floor, List<String> exludIng, List<Curve> existingSupportCurves)
        {
            var filter = new InnerSupportSelectionFilter(exludIng, floor.GetFaces(LayerType.ByLayerAll), existingSupportCurves);
            var selector = new SupportSelector(uIDoc, filter, Mui.GetString(MessageSelectSupports));
            var selection = selector.SelectOne();

            if (selection != null)
            { 
                return new SupportInfo(selection, SupportType.Inner);
            }

            return null;
        }

        /// <summary>
        /// Two-step pick that returns exactly two SupportInfo objects, first pick then second, or
        /// null if either pick yields nothing.
        /// </summary>
        public static List<SupportInfo>? SelectTwoInnerSupportForJoinedSplitLine(UIDocument uIDoc, Floor floor, List<String> exludIng, List<Curve> existingSupportCurves)
        {
            var filter = new InnerSupportSelectionFilter(exludIng, floor.GetFaces(LayerType.ByLayerAll), existingSupportCurves);
            var selector = new SupportSelector(uIDoc, filter, Mui.GetString(MessageSelectFirstSupport));
            var selected = selector.SelectOne();

            if (selected != null)
            {
                var firstInfo = new SupportInfo(selected, SupportType.Inner);

                if(firstInfo != null)
                {
                    // Adds the first support's Guid to the caller's exclusion list so it cannot be
                    // picked again; the caller's list keeps this entry even when the method later
                    // returns null.
                    exludIng.Add(firstInfo.Guid);
                    var faces = floor.GetFaces(LayerType.ByLayerAll);
                    
                    // The face is the first floor face onto which every distinct point of the
                    // first support's core center line projects; the second filter then only
                    // accepts supports lying on that face.
                    var curvePoints = firstInfo.CoreCenterLine.GetCurvePointsAll().GetDistinctPoints();
                    var face = faces.Find(ff => curvePoints.All(p => ff.GetPointProjected(p) != null));
                    // The second filter compares candidates with the first support's core center
                    // line and still checks them against the existing support curves.
                    var secondfilter = new InnerSecondSupportSelectionFilter(exludIng, face,firstInfo.CoreCenterLine,existingSupportCurves);
                    var secondselector = new SupportSelector(uIDoc, secondfilter, Mui.GetString(MessageSelectSecondSupport));
                    var secondselected = secondselector.SelectOne();
                    if (secondselected != null)
                    {
                        var secondInfo = new SupportInfo(secondselected, SupportType.Inner);
                        if (secondInfo != null)
                        {
                            return new List<SupportInfo> { firstInfo, secondInfo };
                        }
                    }
                }
            }

            return null;
        }
    }
}
