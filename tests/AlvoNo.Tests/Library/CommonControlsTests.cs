using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using AlvoNo.CommonControls.Filtering.View.MetricUserControls.Helpers;
using AlvoNo.CommonControls.HelperClasses;
using AlvoNo.CommonControls.LoadFamilies;
using AlvoNo.Revit.FramingExtensions4D.Classes.Library;
using Newtonsoft.Json;
using Xunit;

namespace AlvoNo.Tests.Library
{
    public class CommonControlsTests
    {
        public class Family
        {
            public string Name { get; set; }
            public Family Parent { get; set; }
        }

        private static string WriteTemp(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void JsonDeserializer_ReadsWhatSerializeWroteFromAFileUrlAPathAndAList()
        {
            string json = JsonDeserializer<Family>.Serialize(new Family { Name = "Door" });
            string one = WriteTemp(json), list = WriteTemp("[" + json + ",{\"Name\":\"Window\"}]");

            Assert.Equal("Door", JsonDeserializer<Family>.DeserializeJsonFromUrl(new Uri(one).AbsoluteUri).Name);
            Assert.Equal("Door", JsonDeserializer<Family>.DeserializeJsonFromPath(one).Name);
            Assert.Equal(new[] { "Door", "Window" }, JsonDeserializer<Family>.DeserializeJsonFromPathList(list).ConvertAll(f => f.Name));
            File.Delete(one);
            File.Delete(list);
        }

        [Fact]
        public void JsonDeserializer_BadJsonGivesDefaultFromUrlAndStringButThrowsFromPath()
        {
            string bad = WriteTemp("{\"Name\":");

            Assert.Null(JsonDeserializer<Family>.DeserializeJsonFromUrl(new Uri(bad).AbsoluteUri));
            Assert.Null(JsonDeserializer<Family>.DeserializeJson("{\"Name\":"));
            Assert.ThrowsAny<JsonException>(() => JsonDeserializer<Family>.DeserializeJsonFromPath(bad));
            File.Delete(bad);

            var loop = new Family { Name = "Loop" };
            loop.Parent = loop;
            Assert.Null(JsonDeserializer<Family>.Serialize(loop));
        }

        [Fact]
        public void SelectItemModel_LocalAndWebLoadExcludeEachOtherAndBothRefresh()
        {
            var model = new SelectItemModel<string>("Door", true, true);
            Assert.False(model.IsSelectedLoad);
            Assert.True(model.IsSelectedWebLoad);

            var changed = new List<string>();
            model.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            model.IsSelectedLoad = true;
            Assert.True(model.IsSelectedLoad);
            Assert.False(model.IsSelectedWebLoad);
            Assert.Equal(new[] { "IsSelectedLoad", "IsSelectedWebLoad" }, changed);

            model.IsSelectedLoad = false;
            Assert.False(model.IsSelectedLoad || model.IsSelectedWebLoad);
        }

        [Fact]
        public void MultiSelectItemsWithColumnCaptions_ReplacingItemsNotifiesItsSubscribers()
        {
            var items = new MultiSelectItemsWithColumnCaptions<string>();
            string changed = null;
            items.PropertyChanged += (s, e) => changed = e.PropertyName;

            items.Items = new List<MultiSelectItemModel<string>>();
            Assert.Equal("Items", changed);
        }

        [Fact]
        public void RangeSelectionMode_DescribesEachModeForDisplay()
        {
            var texts = new List<string>();
            foreach (RangeSelectionMode mode in Enum.GetValues(typeof(RangeSelectionMode)))
            {
                var field = typeof(RangeSelectionMode).GetField(mode.ToString());
                texts.Add(((DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute))).Description);
            }
            Assert.Equal(new[] { "Greater than or equal", "Less than or equal", "Between two values" }, texts);
        }
    }
}
