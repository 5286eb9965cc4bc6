/*
 * Persisted description of one support: its Guid, widths, category, materials, support type and
 * two lines. Each line has two serialized forms: a SerializableCurve property whose setter
 * rebuilds the matching SerializableCurveGeneral, and that general curve itself. The Specified
 * properties return false, which XmlSerializer reads as "omit this element", so only
 * CoreCenterCurve and LocationCurve are written to XML and reloaded.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using AlvoNo.ElementUtils;
using AlvoNo.ElementUtils.StorageClasses;
using AlvoNo.Utilities.SerializationUtils;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance
{
    public class Support
    {
        [XmlElement(ElementName = "CoreCenterLine", IsNullable = true)]
        public SerializableCurve CoreCenterLine
        {
            get { return _coreCenterLine; }
            set
            {
                _coreCenterLine = value;
                if (!(_coreCenterLine is null))
                {
                    // A non-null line overwrites the general curve's SerializedCurve with one
                    // built from GetLine(); assigning null leaves the general curve as it was.
                    CoreCenterCurve.SerializedCurve = 
                        AlvoNo.ElementUtils.StorageClasses.SerializableCurveFactory.Create(_coreCenterLine.GetLine());
                }
            }
        }

        [XmlIgnore]
        public bool CoreCenterLineSpecified
        {
            // Constant false, so XmlSerializer never writes CoreCenterLine, and after a load it
            // stays null unless set in code.
            get { return false; }
        }

        public string Guid { get; set; }

        public double CoreWidth { get; set; }

        public double Width { get; set; }

        [XmlElement(ElementName = "LocationLine", IsNullable = true)]
        public SerializableCurve LocationLine
        {
            get { return _locationLine; }
            set
            {
                _locationLine = value;
                if (!(_locationLine is null))
                {
                    // Same rebuild as for the core center line: a non-null value replaces
                    // LocationCurve's serialized curve, null leaves it untouched.
                    LocationCurve.SerializedCurve = 
                        AlvoNo.ElementUtils.StorageClasses.SerializableCurveFactory.Create(_locationLine.GetLine());
                }
            }
        }

        /// <summary>
        /// Public field, so XmlSerializer still includes it; Boundary when the value is absent.
        /// </summary>
        public SupportType TypeOfSupport = SupportType.Boundary;

        [XmlIgnore]
        public bool LocationLineSpecified
        {
            get { return false; }
        }

        public BuiltInCategory Category { get; set; }
        
        public List<String> Materials { get; set; }

        public SerializableCurveGeneral CoreCenterCurve
        {
            get
            {
                // Recreated on read if it was set to null, so the line setters can always assign
                // into it.
                if (_coreCenterCurve is null)
                {
                    _coreCenterCurve = new SerializableCurveGeneral();
                }
                return _coreCenterCurve;
            }
            set { _coreCenterCurve = value; }
        }

        public SerializableCurveGeneral LocationCurve
        {
            get
            {
                // Same lazy recreation as CoreCenterCurve, protecting the LocationLine setter.
                if (_locationCurve is null)
                {
                    _locationCurve = new SerializableCurveGeneral();
                }
                return _locationCurve;
            }
            set { _locationCurve = value; }
        }

        private SerializableCurveGeneral _coreCenterCurve =
            new SerializableCurveGeneral();

        private SerializableCurveGeneral _locationCurve =
            new SerializableCurveGeneral();

        private SerializableCurve _coreCenterLine;

        private SerializableCurve _locationLine;


    }
}
