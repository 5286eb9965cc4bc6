/*
 * Builds the sheathing trimming tree node and keeps its tabs in step with the configuration's item
 * list. The chained setters store the visibility settings, image path, configuration and a shared
 * tab builder, and the factory method stores the main window; Provide then makes one tab for each
 * config item. Each tab carries AddTab and RemoveTab as weak actions. These edit ConfigItems and
 * the window's root tab list together and rebind the window's tab control. ForConfiguration and
 * UsingTabBuilder must be called before Provide, because Provide and CreateTab use both values.
 */
using System;

using AlvoNo.CommonControls.UI.TreeConfiguration;
using AlvoNo.CommonControls.UI.TreeConfiguration.Classes;
using AlvoNo.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using AlvoNo.Revit.FramingExtensions4D.Classes.CNC.ExportConfig;
using AlvoNo.Revit.FramingExtensions4D.Classes.Utils;
using AlvoNo.Wpf.Extensions.EventsHandlers.WeakAction;
using AlvoNo.Wpf.Extensions.ObservableCollections;


using System.Windows.Controls;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
	public class SheathingTrimmingTreeNodeBuilder
	{
		private readonly TreeConfigMainWindow _mainView;
		private SheathingTrimmingConfiguration _config;
		private AddRemoveConfigurationTabBuilder _tabBuilder;
		private string _treeImagesBasePath;
		/// <summary>
		/// Static, so the last UsingVisibilitySettings call on any instance sets the value that
		/// every builder passes to its node.
		/// </summary>
		private static AdvancedExportSettingsVisibility _visibilitySettings;

		private SheathingTrimmingTreeNodeBuilder(TreeConfigMainWindow mainView)
		{
			_mainView = mainView;
		}

		public static SheathingTrimmingTreeNodeBuilder ForTreeConfigMainWindow(TreeConfigMainWindow mainView)
		{
			return new SheathingTrimmingTreeNodeBuilder(mainView);
		}

		public SheathingTrimmingTreeNodeBuilder UsingVisibilitySettings(AdvancedExportSettingsVisibility settings)
		{
			_visibilitySettings = settings;
			return this;
		}

		public SheathingTrimmingTreeNodeBuilder SetTabImageBasePath(string treeImagesBasePath)
		{
			_treeImagesBasePath = treeImagesBasePath;
			return this;
		}

		public SheathingTrimmingTreeNodeBuilder ForConfiguration(SheathingTrimmingConfiguration configuration)
		{
			_config = configuration;
			return this;
		}

		public SheathingTrimmingTreeNodeBuilder UsingTabBuilder(AddRemoveConfigurationTabBuilder tabBuilder)
		{
			_tabBuilder = tabBuilder;
			return this;
		}

		public TreeViewNodeProvider Provide()
		{
			var rootNode = new TreeViewNodeProvider(Ac.Mui.Localization.GetString("globalCaptionSheetingTrimmingConfig", "Sheathing Trimming"),
				new ObservableCollectionEx<ITreeViewTabProvider>(), "SheetingTrimmingConfig");
			rootNode.VisibilitySettings = _visibilitySettings;
			rootNode.ImageResourceName = _treeImagesBasePath + "OpeningTrimmingTree.png";
			rootNode.Data = rootNode;

			//Adding tabs
			foreach (var configItem in _config.ConfigItems)
			{
				// Tabs are added in ConfigItems order, so tab positions match item positions at
				// build time.
				rootNode.TabsProvider.Add(CreateTab(configItem));
			}
			return rootNode;
		}

		private ITreeViewTabProvider CreateTab(SheetingTrimmingConfig configItem)
		{
			// The shared builder is reused for every tab; each call overwrites all of its settable
			// values, so nothing from the previous tab carries into the next.
			return _tabBuilder
				.SetAddTabAction(new WeakAction<TreeViewTabProviderWithAddRemove>(AddTab, true))
				.SetRemoveTabAction(new WeakAction<TreeViewTabProviderWithAddRemove>(RemoveTab, true))
				.SetTagName("SheetingTrimmingConfigTab")
				.SetDisplayName(FramingLocalizationUtils.GetString("globalCaptionSheetingTrimming", "Sheathing Trimming"))
				.SetTabInnerImage("pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\SheathingTrimming_Tab_2D.png")
				.SetDataContext(configItem)
				.Build();
		}

		public void AddTab(TreeViewTabProviderWithAddRemove tabsProvider)
		{
			// Any exception ends the method silently, and the steps already done are kept.
			try
			{
				// Adding stops once there are exactly ten items.
				if (_config.ConfigItems.Count == 10)
				{
					return;
				}

				// The root is read from the window's current node rather than the node Provide
				// returned.
				var root = _mainView.NodeData as TreeViewNodeProvider;
				if (root == null)
				{
					return;
				}

				//Cloning
				var newItem = ObjectCopier.CloneXML(tabsProvider.Data as SheetingTrimmingConfig);
				if (newItem == null)
				{
					return;
				}

				// A fresh Uid keeps the copy distinct from the item it was cloned from.
				newItem.Uid = Guid.NewGuid().ToString();
				newItem.ValidForLayers.InverseUtilizedLayers();
				_config.ConfigItems.Add(newItem);
				ITreeViewTabProvider newTab = CreateTab(newItem);

				root.TabsProvider.Add(newTab);

				// Resetting ItemsSource and then selecting the new tab makes the tab control show
				// it.
				_mainView.tc.ItemsSource = root.TabsProvider;
				_mainView.tc.SelectedItem = newTab;
			}
			catch
			{
			}
		}

		public void RemoveTab(TreeViewTabProviderWithAddRemove tabsProvider)
		{
			try
			{
				// At least one item is kept, so the last remaining tab can't be removed.
				if (_config.ConfigItems.Count == 1)
				{
					return;
				}

				var root = _mainView.NodeData as TreeViewNodeProvider;
				if (root == null)
				{
					return;
				}

				_config.ConfigItems.Remove(tabsProvider.Data as SheetingTrimmingConfig);
				// The index is read before removal so the neighbouring tab can be selected
				// afterwards.
				int index = root.TabsProvider.IndexOf(tabsProvider);
				root.TabsProvider.Remove(tabsProvider);

				_mainView.tc.ItemsSource = root.TabsProvider;
				// Selects the tab before the removed one: removing index 2 selects 1, and removing
				// index 0 selects the new first tab. A tab not found gives -1, which clears the
				// selection.
				_mainView.tc.SelectedIndex = index > 0 ? index - 1 : index;
			}
			catch
			{
			}
		}
	}
}
