/*
 * Collects settings for a tab that has add and remove actions through chained setters, each of
 * which stores one value and returns the same builder, and then Build copies them into a new
 * TreeViewTabProviderWithAddRemove. Values stay in the fields between Build calls, so one instance
 * can make several tabs, each taking whatever values are current when Build runs.
 */
using AlvoNo.CommonControls.UI.TreeConfiguration.Classes;
using AlvoNo.Wpf.Extensions.EventsHandlers.WeakAction;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
	public class AddRemoveConfigurationTabBuilder
	{
		private string _tagName;
		private string _displayName;
		/// <summary>
		/// Default inner image, used unless SetTabInnerImage replaces it.
		/// </summary>
		private string _tabInnerImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\SidingNailing_Tab_2D.png";
		private bool _tabOutterImageVisible;
		private string _groupBoxDisplayName;
		private WeakAction<TreeViewTabProviderWithAddRemove> _addTabAction;
		private WeakAction<TreeViewTabProviderWithAddRemove> _removeTabAction;
		private object _dataContext;

		public static AddRemoveConfigurationTabBuilder InitNew()
		{
			return new AddRemoveConfigurationTabBuilder();
		}

		public AddRemoveConfigurationTabBuilder SetTagName(string tagName)
		{
			_tagName = tagName;
			return this;
		}

		public AddRemoveConfigurationTabBuilder SetDisplayName(string displayName)
		{
			_displayName = displayName;
			return this;
		}

		public AddRemoveConfigurationTabBuilder SetTabInnerImage(string tabInnerImage)
		{
			_tabInnerImage = tabInnerImage;
			return this;
		}

		public AddRemoveConfigurationTabBuilder SetAddTabAction(WeakAction<TreeViewTabProviderWithAddRemove> action)
		{
			_addTabAction = action;
			return this;
		}

		public AddRemoveConfigurationTabBuilder SetRemoveTabAction(WeakAction<TreeViewTabProviderWithAddRemove> action)
		{
			_removeTabAction = action;
			return this;
		}

		public AddRemoveConfigurationTabBuilder SetDataContext(object dataContext)
		{
			_dataContext = dataContext;
			return this;
		}

		/// <summary>
		/// The two actions go to the constructor and the other properties come from the fields;
		/// values never set keep their defaults, which is null or false for the outer-image flag.
		/// </summary>
		public TreeViewTabProviderWithAddRemove Build()
		{
			return new TreeViewTabProviderWithAddRemove(_addTabAction, _removeTabAction)
			{
				TAG = _tagName,
				DisplayName = _displayName,
				TabInnerImage = _tabInnerImage,
				TabOutterImageVisible = _tabOutterImageVisible,
				GroupBoxDisplayName = _groupBoxDisplayName,
				Data = _dataContext
			};
		}
	}
}
