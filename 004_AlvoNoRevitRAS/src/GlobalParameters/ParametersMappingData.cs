/*
 * Holds the list of ParameterMapedData entries read from the types files and resolves a name to an
 * element parameter through it. Add refuses null and exact duplicates, and the lookup methods scan
 * the list by Name or ToolTipName in insertion order. The static GetParameterByMappingData uses
 * the first entry whose Name matches, and falls back to the element's own parameter of that name
 * when there is none. Add, the lookups and GetParameterByMappingData catch any exception and
 * return false or null instead of throwing.
 */
using AlvoNo.ElementUtils;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace AlvoNo.Revit.RAS.GlobalParameters
{
    /// <summary>
    /// This class represents parameters mapping data.
    /// </summary>
    public class ParametersMappingData
    {

        #region fields
        /// <summary>
        /// Backing list; it may be null until the getter first runs, so read it only through the
        /// property.
        /// </summary>
        private List<ParameterMapedData> _prametersMappingData = null;
        /// <summary>
        /// Parameter mapping data.
        /// </summary>
        public List<ParameterMapedData> ParameterMappingData
        {
            get 
            {
                // The getter replaces null with a new empty list, so callers never see null, even
                // after the setter or the list constructor assigns null.
                if (_prametersMappingData == null)
                {
                    _prametersMappingData = new List<ParameterMapedData>();
                }
                return _prametersMappingData;
            }
            set 
            {
                // The list is stored as given, not copied, so later changes to the caller's list
                // show up here.
                _prametersMappingData = value;
            }
        }
        #endregion

        #region constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ParametersMappingData()
        {

        }
        /// <summary>
        /// Constructor with initialization parameters.
        /// </summary>
        /// <param name="parametersMappedDataList">Parameters mapping data.</param>
        public ParametersMappingData(List<ParameterMapedData> parametersMappedDataList)
        {
            // Goes through the setter, so a null list is accepted and becomes an empty list on
            // first read.
            ParameterMappingData = parametersMappedDataList;
        }
        #endregion

        #region Add

        /// <summary>
        /// Add parameter data.
        /// </summary>
        /// <param name="parameterData">Parameter data.</param>
        /// <returns>True if added.</returns>
        public bool Add(ParameterMapedData parameterData)
        {
            // Stays false for null input, for a duplicate found by Contains, and for any
            // exception.
            bool result = false;
            try
            {
                if (parameterData != null)
                {
                    if (!Contains(parameterData))
                    {
                        ParameterMappingData.Add(parameterData);
                        result = true;
                    }
                }
            }
            catch { }
            return result;
        }
        #endregion

        #region Contains
        /// <summary>
        /// Check if data contains .
        /// </summary>
        /// <param name="parameterData">Parameter data.</param>
        /// <returns>True if data contains.</returns>
        public bool Contains(ParameterMapedData parameterData)
        {
            bool result = false;
            try
            {
                if (parameterData != null)
                {
                    // A linear scan, so each Add costs one pass over the list.
                    foreach (ParameterMapedData paramData in ParameterMappingData)
                    {
                        // All three fields must match; two entries with the same Name but a
                        // different tooltip name are both kept, and the name lookups then return
                        // the earlier one.
                        if ((paramData.Name == parameterData.Name) && (paramData.ToolTipName == parameterData.ToolTipName) && (paramData.builtInParameter == parameterData.builtInParameter))
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
            catch { }
            return result;
        }
        #endregion
        #region ContainsByColumnName
        /// <summary>
        /// Check if parameter data contains column by name.
        /// </summary>
        /// <param name="columnName">Column name. </param>
        /// <returns></returns>
        public bool ContainsByColumnName(string columnName)
        {
            bool result = false;
            try
            {
                // Compares Name only, with ordinal case-sensitive string equality.
                var vote = from paramData in ParameterMappingData
                           where paramData.Name == columnName
                           select paramData;
                // Count() walks the whole list even after a match has been found.
                if ((vote!=null)&&(vote.Count()>0))
                {
                    result = true;
                }
            }
            catch { }
            return result;
        }
        #endregion
        #region ContainsByToolTipName
        /// <summary>
        /// Check if parameter data contains by tool tip name.
        /// </summary>
        /// <param name="toolTipName">Tool tip name.</param>
        /// <returns></returns>
        public bool ContainsByToolTipName(string toolTipName)
        {
            bool result = false;
            try
            {
                // Compares ToolTipName only, with ordinal case-sensitive string equality.
                var vote = from paramData in ParameterMappingData
                           where paramData.ToolTipName == toolTipName
                           select paramData;
                if ((vote != null) && (vote.Count() > 0))
                {
                    result = true;
                }
            }
            catch { }
            return result;
        }
        #endregion
        #region GetParameterMapedDataByColumnName
        /// <summary>
        /// Get parameter mapped data by column name.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <returns>Parameter data.</returns>
        public ParameterMapedData GetParameterMapedDataByColumnName(string name)
        {
            ParameterMapedData result = null;
            try
            {
                var vote = from paramData in ParameterMappingData
                           where paramData.Name == name
                           select paramData;
                if ((vote != null) && (vote.Count() > 0))
                {
                    // First match in insertion order; null when there is none.
                    result = vote.FirstOrDefault();
                }
            }
            catch { }
            return result;
        }
        #endregion
        #region GetParameterMapedDataByToolTipName
        /// <summary>
        /// Get parameter mapped data class by tool tip name.
        /// </summary>
        /// <param name="name">Tool tip name.</param>
        /// <returns>Parameter data.</returns>
        public ParameterMapedData GetParameterMapedDataByToolTipName(string name)
        {
            ParameterMapedData result = null;
            try
            {
                var vote = from paramData in ParameterMappingData
                           where paramData.ToolTipName == name
                           select paramData;
                if ((vote != null) && (vote.Count() > 0))
                {
                    // First match in insertion order; null when there is none.
                    result = vote.FirstOrDefault();
                }
            }
            catch { }
            return result;
        }
        #endregion
        #region GetParameterByMappingData
        /// <summary>
        /// Get parameter by mapping data.
        /// </summary>
        /// <param name="e">Element.</param>
        /// <param name="parametersMappingData">Parameter mapping data.</param>
        /// <param name="name">Name.</param>
        /// <returns>Parameter.</returns>
        public static Parameter GetParameterByMappingData(Element e, ParametersMappingData parametersMappingData, string name)
        {
            Parameter parameter = null;
            try
            {
                // The ContainsByColumnName check ensures that GetParameterMapedDataByColumnName
                // finds an entry, so the chained call below does not get null.
                if ((parametersMappingData != null) &&
                    (parametersMappingData.ParameterMappingData != null) &&
                    (parametersMappingData.ParameterMappingData.Count > 0) &&
                    (parametersMappingData.ContainsByColumnName(name)))
                {
                    // The entry tries its built-in parameter, then its Name, then its ToolTipName
                    // on the element; for example an entry with Name "X" and tooltip ROOM_AREA
                    // resolves "X" to the built-in ROOM_AREA parameter first.
                    parameter = parametersMappingData.GetParameterMapedDataByColumnName(name).GetParameterByMappingData(e);
                }
                else
                {
                    // With no mapping or no matching entry, the name itself is looked up on the
                    // element.
                    parameter = e.GetParameter(name);
                }
            }
            catch { }
            // Any exception raised during the lookup yields null.
            return parameter;
        }
        #endregion
    }
}
