/*
 * Holds the state the partial InsertionFunction class works on: the constructor derives the Revit
 * document, UI document, creation factory and application from the active UI document, then copies
 * the floor settings into fields that the class's other members read.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Autodesk.Revit.UI;
using AlvoNo.ElementUtils;
using AlvoNo.Common;
using AlvoNo.Geometry;
using Autodesk.Revit.Creation;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using AlvoNo.Revit.SmartFloors.Common;

using Application = Autodesk.Revit.ApplicationServices.Application;
using AutodeskPoint = Autodesk.Revit.DB.XYZ;

using Environment = System.Environment;
using Line = Autodesk.Revit.DB.Line;
using Plane = Autodesk.Revit.DB.Plane;
using PlanarFace = Autodesk.Revit.DB.PlanarFace;
using Color = System.Drawing.Color;

namespace AlvoNo.Revit.SmartFloors.Functions {
    public partial class InsertionFunction {
        /// <summary>
        /// The caller's list is stored by reference, not copied, so any later changes the caller
        /// makes to it are seen here.
        /// </summary>
        private List<AlvoNo.Revit.SmartFloors.Common.PointCollection> _floorContourPointsCollection;
        private Autodesk.Revit.DB.Document _document;
        private UIDocument _uidoc;
        private bool _notParallel;
        private Autodesk.Revit.Creation.Application _appCreation;
        private AutodeskPoint _normalVector;
        private AutodeskPoint _layoutDirection;
        private string _contourType;
        private UIApplication _uiApp;
        private FloorInsertionInformation _floorInformation;
        private Autodesk.Revit.ApplicationServices.Application _applicationServices;
        private string _groupId;
        private InsertionSupportInformation _insertionInformation;
        /// <summary>
        /// The constructor sets neither noSupports nor insertedFloor, so they start as false and
        /// null, while VoidName starts as an empty string.
        /// </summary>
        public bool noSupports;
        public string VoidName { get; set; } = string.Empty;
        public Floor insertedFloor;

        /// <summary>
        /// COnstructor.
        /// </summary>
        /// <param name="uiApp">Revit ui app</param>
        /// <param name="floorInformation">FloorInsertionInformation</param>
        /// <param name="floorContourPointsCollection">list of PointCollection</param>
        /// <param name="groupID">An unique id of a intial polyline</param>
        /// <param name="insertionInformation">InsertionSupportInformation</param>
        public InsertionFunction(UIApplication uiApp, FloorInsertionInformation floorInformation, List<AlvoNo.Revit.SmartFloors.Common.PointCollection> floorContourPointsCollection, string groupID, InsertionSupportInformation insertionInformation) {
            this._uiApp = uiApp;
            // The document comes from ActiveUIDocument, so building this with no active document
            // throws a NullReferenceException.
            this._document = this._uiApp.ActiveUIDocument.Document;
            // This new UIDocument wraps the same document, so _uidoc and _document refer to one
            // model.
            this._uidoc = new UIDocument(_document);
            this._appCreation = this._document.Application.Create;
            this._applicationServices = this._uidoc.Application.Application;
            this._floorInformation = floorInformation;
            this._floorContourPointsCollection = floorContourPointsCollection;
            // These four settings are read once, so reassigning the matching fields on
            // floorInformation afterwards does not change them here.
            this._notParallel = floorInformation.notParallel;
            this._normalVector = floorInformation.normalVector;
            this._layoutDirection = floorInformation.layoutDirection;
            this._contourType = floorInformation.contourType;
            // groupID is stored as given, with no null or uniqueness check.
            this._groupId = groupID;
            this._insertionInformation = insertionInformation;
          
        }
    }
}
