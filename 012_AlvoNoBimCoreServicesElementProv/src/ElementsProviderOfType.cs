/*
 * Returns a list of elements for a Revit document, looked up by CollectorUtils with a Type fixed
 * when the provider is constructed.
 */
using Autodesk.Revit.DB;
using AlvoNo.ElementUtils;
using AlvoNo.Common.ValueProviders.Interfaces;
using System;
using System.Collections.Generic;

namespace AlvoNo.BimCore.Services.ElementProviders;

public class ElementsProviderOfType : IValueProvider<Document, List<Element>>
{
    /// <summary>
    /// Set once by the constructor and reused on every Provide call.
    /// </summary>
    private Type _type;

    public ElementsProviderOfType(Type type)
    {
        _type = type;
    }

    public List<Element> Provide(Document doc)
    {
        return CollectorUtils.GetElementsOfCategoryClass(doc, _type);
    }
}
