using AlvoNo.ElementExtentions;
using AlvoNo.ElementExtentions.StorageClasses;

using Autodesk.Revit.DB;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util
{
	/// <summary>
	/// Хранилище для семейств Primary и их ключей
	/// </summary>
	public class ElementAndKeyValue
	{
		/// <summary>
		/// Public and writable, so it can be replaced after construction.
		/// </summary>
		public Element Element;
		/// <summary>
		/// дополнительное хранилище с ключами
		/// </summary>
		public KeyValue KeyValue;

		/// <summary>
		/// Stores both references exactly as given, with no null check and no copy, so a caller
		/// that later changes the Element or KeyValue object will see it here too.
		/// </summary>
		public ElementAndKeyValue(Element element, KeyValue keyValue)
		{
			Element = element;
			KeyValue = keyValue;
		}
	}
}
