/*
 * Finds void spacing family instances in a Revit document and matches them to the floors that host
 * them. A family type counts as a void when its name is in the set returned by
 * DirectoryVoidSpacingsExtractor.GetFileNames. GetVoidSpacesInstancec gathers the placed instances
 * of such types. The lookup methods then pick an instance or type for one floor by comparing host
 * ids, either in that gathered list or among the floor's own inserts. One lookup removes its match
 * from the caller's list, so each void is handed out once.
 */
namespace AlvoNo.Revit.SmartFloors.Functions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Revit.DB;
    using AlvoNo.ElementUtils;
    using AlvoNo.Utilities.Extensions;
    

    public class VoidSpacingExtractor
    {
        public VoidSpacingExtractor() 
        { 
            
        }
        /// <summary>
        /// Returns an empty list when the name set is empty or when no FamilySymbol in the document
        /// has a matching name. For each matching type, a fresh collector with a
        /// FamilyInstanceFilter gathers that type's placed instances, so the result lists instances
        /// type by type.
        /// </summary>
        public static List<FamilyInstance> GetVoidSpacesInstancec(Document document)
        {
            FilteredElementCollector collector = new FilteredElementCollector(document);
            collector = collector.OfClass(typeof(FamilySymbol));
            List<FamilyInstance> elementInstances = new List<FamilyInstance>();
            HashSet<string> voidNames = DirectoryVoidSpacingsExtractor.GetFileNames();
            if (voidNames != null && voidNames.Count > 0)
            {
                var result = collector.Where(element => voidNames.Contains(element.Name));
                if (result != null && result.Count() > 0)
                {
                    List<Element> symbols = result.ToList();
                    if (symbols != null)
                    {
                        for (int i = 0; i < result.Count(); i++)
                        {
                            ElementId symbolId = symbols[i].Id;
                            FamilyInstanceFilter familyInstanceFilter = new FamilyInstanceFilter(document, symbolId);
                            collector = new FilteredElementCollector(document);
                            ICollection<Element> collection = collector.WherePasses(familyInstanceFilter).ToElements();
                            if (collection != null)
                            {
                                foreach (Element element in collection)
                                {
                                    if (element != null)
                                    {
                                        FamilyInstance elementInstance = element as FamilyInstance;
                                        if (elementInstance != null)
                                        {
                                            elementInstances.Add(elementInstance);
                                        }
                                    }
                                }
                            }
                        }
                    }
                   
                }
            }
            return elementInstances;
        }
        /// <summary>
        /// Adds to the set the first void instance hosted by each element already in the set. The
        /// set is the same object as the ref argument; a snapshot of it is enumerated while it grows.
        /// </summary>
        public static void FindAppropriateVoidForFloor(List<FamilyInstance> elementInstances, ref ElementSet elementsIntersection)
        {
            ElementSet set = elementsIntersection;
            if (elementInstances != null && elementInstances.Count > 0)
            {
                foreach (Element element in set.Cast<Element>().ToList())
                {
                    foreach (var elementInstance in elementInstances)
                    {
                        // Ids are compared by numeric value, and the break means only the first
                        // matching instance in list order is added for each host element.
                        if (elementInstance != null && elementInstance.Host != null && elementInstance.Host.Id.IntOrLong() == element.Id.IntOrLong())
                        {
                            elementsIntersection.Insert(elementInstance);
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the type of the first instance, in list order, whose host id equals the floor
        /// id, or null if there is none. An item that throws during the check is skipped and the
        /// search continues.
        /// </summary>
        public static FamilySymbol FindAppropriateVoidSymbolForFloor(List<FamilyInstance> elementInstances, Floor floor)
        {
            FamilySymbol voidSymbol = null;
            if (floor != null && elementInstances != null && elementInstances.Count > 0)
            {

                for (int i = 0; i < elementInstances.Count; i++)
                {
                    try
                    {
                        if (elementInstances[i] != null && elementInstances[i].Host !=null && elementInstances[i].Host.Id != null && floor.Id !=null && elementInstances[i].Host.Id.IntOrLong() == floor.Id.IntOrLong())
                        {
                            voidSymbol = elementInstances[i].Symbol;
                            break;
                        }
                    }
                    catch
                    {
                       
                    }
                }
            }
            return voidSymbol;
        }
        /// <summary>
        /// Searches the floor's own inserts, with openings, shadows, embedded walls and shared
        /// inserts all included, instead of a gathered list. An insert matches when it is a family
        /// instance whose Name is in the void name set. There is no break, so when several inserts
        /// match, the last one wins. Returns null when nothing matches.
        /// </summary>
        public static VoidSpacingPair FindAppropriateVoidSymbolForFloor(List<FamilyInstance> elementInstances, Floor floor, Document doc)
        {
            VoidSpacingPair pair = null;
            if (floor !=null)
            {
                List<ElementId> ids = floor.FindInserts(true, true, true, true).ToList();
                if (ids != null && ids.Count > 0)
                {
                    HashSet<string> voidNames = DirectoryVoidSpacingsExtractor.GetFileNames();
                    for (int i = 0; i < ids.Count; i++)
                    {
                        FamilyInstance elementInstance = CollectorUtils.GetElement(doc, ids[i]) as FamilyInstance;
                        if (elementInstance != null && elementInstance.Symbol !=null && voidNames.Contains(elementInstance.Name))
                        {
                            pair = new VoidSpacingPair(elementInstance, elementInstance.Symbol);
                        }
                    }
                }
            }
            return pair;
        }
        /// <summary>
        /// Matches the same way as FindAppropriateVoidSymbolForFloor, but removes the match from
        /// the caller's list. A second call for the same floor therefore returns the next hosted
        /// void, or null. The removal is followed at once by break, so the loop never indexes past
        /// the shortened list.
        /// </summary>
        public static FamilyInstance FindAppropriateVoidInstanceForFloor(ref List<FamilyInstance> elementInstances, Floor floor)
        {
            FamilyInstance voidInstance = null;
            if (floor != null && elementInstances != null && elementInstances.Count > 0)
            {

                for (int i = 0; i < elementInstances.Count; i++)
                {
                    try
                    {
                        if (elementInstances[i] != null && elementInstances[i].Host != null && elementInstances[i].Host.Id != null && floor.Id != null && elementInstances[i].Host.Id.IntOrLong() == floor.Id.IntOrLong())
                        {
                            voidInstance = elementInstances[i];
                            elementInstances.RemoveAt(i);
                            break;
                        }
                    }
                    catch
                    {

                    }
                }
            }
            return voidInstance;
        }
        /// <summary>
        /// Finds the same match without changing the list. C# picks this overload whenever the
        /// caller passes the list without ref.
        /// </summary>
        public static FamilyInstance FindAppropriateVoidInstanceForFloor(List<FamilyInstance> elementInstances, Floor floor)
        {
            FamilyInstance voidInstance = null;
            if (floor != null && elementInstances != null && elementInstances.Count > 0)
            {

                foreach (FamilyInstance instance in  elementInstances)
                {
                    try
                    {
                        if (instance != null && instance.Host != null && instance.Host.Id != null && floor.Id != null && instance.Host.Id.IntOrLong() == floor.Id.IntOrLong())
                        {
                            voidInstance = instance;
                            break;
                        }
                    }
                    catch
                    {

                    }
                }
            }
            return voidInstance;
        }

    }
}
