/*
 * Builds any MouseMoveChangeImageTabBase subtype from values gathered by chained setters. Build
 * creates the instance through reflection and then overwrites its tag, captions and image
 * settings. T needs a public parameterless constructor, which Activator.CreateInstance calls. That
 * constructor runs first, so the builder's values replace the ones it set, including null for
 * names that were never set.
 */
using System;

using AlvoNo.CommonControls.UI.TreeConfiguration.Classes.Interfaces;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
	public class TreeConfigTabBuilder<T> where T : MouseMoveChangeImageTabBase
	{
		private string _tagName;
		private string _displayName;
		private string _baseImagePath = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";
		/// <summary>
		/// Default image base name, used unless SetBaseImageName replaces it.
		/// </summary>
		private string _baseImageName = "CNC_Mark_Tab";
		private bool _tabOutterImageVisible;
		private string _groupBoxDisplayName;
		private object _dataContext;

		public TreeConfigTabBuilder<T> SetTagName(string tagName)
		{
			_tagName = tagName;
			return this;
		}

		public TreeConfigTabBuilder<T> SetDisplayName(string displayName)
		{
			_displayName = displayName;
			return this;
		}

		public TreeConfigTabBuilder<T> SetBaseImagePath(string baseImagePath)
		{
			_baseImagePath = baseImagePath;
			return this;
		}

		public TreeConfigTabBuilder<T> SetBaseImageName(string baseImageName)
		{
			_baseImageName = baseImageName;
			return this;
		}

		public TreeConfigTabBuilder<T> SetTabOutterImageVisible(bool tabOutterImageVisible)
		{
			_tabOutterImageVisible = tabOutterImageVisible;
			return this;
		}

		public TreeConfigTabBuilder<T> SetGroupBoxDisplayName(string groupBoxDisplayName)
		{
			_groupBoxDisplayName = groupBoxDisplayName;
			return this;
		}

		public TreeConfigTabBuilder<T> SetDataContext(object dataContext)
		{
			_dataContext = dataContext;
			return this;
		}

		public T Build()
		{
			var treeViewTabProviderBase = (T)Activator.CreateInstance(typeof(T));

			treeViewTabProviderBase.TAG = _tagName;
			treeViewTabProviderBase.DisplayName = _displayName;
			treeViewTabProviderBase.BaseImagePath = _baseImagePath;
			treeViewTabProviderBase.BaseImageName = _baseImageName;
			treeViewTabProviderBase.TabOutterImageVisible = _tabOutterImageVisible;
			treeViewTabProviderBase.GroupBoxDisplayName = _groupBoxDisplayName;
			// Called after the image path and name are replaced, so the images follow the
			// builder's values rather than those chosen by T's constructor.
			treeViewTabProviderBase.SetDefaultImages();

			// A null data context leaves Data as the new instance had it.
			if (_dataContext != null)
			{
				treeViewTabProviderBase.Data = _dataContext;
			}

			return treeViewTabProviderBase;
		}
	}
}
