using System.Collections.Generic;
using System.Linq;
using AlvoNo.CommonControls.UI.TreeConfiguration.Classes;
using AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses;
using AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;
using AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings;
using AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Openings;
using AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.Opening;
using AlvoNo.Revit.FramingExtensions4D.Classes.Framing.CustomJoins;
using AlvoNo.Revit.FramingExtensions4D.Classes.Framing.Update;
using AlvoNo.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.Services.Miter;
using AlvoNo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using AlvoNo.Revit.FramingExtensions4D.Classes.Mark.Numbering;
using AlvoNo.Revit.FramingExtensions4D.Classes.Utils;
using AlvoNo.Revit.FramingExtensions4D.Forms;
using AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.MessageViewModels;
using AlvoNo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc;
using AlvoNo.Revit.FramingExtensions4D.Forms.RP;
using AlvoNo.Wpf.Extensions.ObservableCollections;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Xunit;

namespace AlvoNo.Tests.Framing
{
    public class FramingExtensionsTests
    {
        [Fact]
        public void TreeNodesInfoVM_RoofSetTakesRoofPreviewsAndIcons_SteelWallSwapsToBridging()
        {
            var roof = new TreeNodesInfoVM(FrameHostType.RoofFrame);
            Assert.Equal(FrameHostType.RoofFrame, roof.Ft);
            Assert.Equal("RoofOpeningFrame", roof.OpeningFraming.PreviewResourceImage);
            Assert.Equal("Bridging", roof.Nogging2.PreviewResourceImage);
            Assert.EndsWith("\\Tree\\RoofFrame\\Noging.png", roof.Nogging.ResourceImage);
            Assert.False(roof.LConnection.IsVisible);

            var steelWall = new TreeNodesInfoVM(FrameHostType.WallFrame, StructuralMaterialType.Steel);
            Assert.EndsWith("\\Tree\\Bridging.png", steelWall.Nogging.ResourceImage);
            Assert.Equal("Bridging", steelWall.Nogging.PreviewResourceImage);
        }

        [Fact]
        public void TreeNodesInfoVM_GetPreviewImage_PrefixesByConfigurationAndFallsBackForDoors()
        {
            var batten = new TreeNodesInfoVM { Ct = Config.ConfigurationType.Batting };
            Assert.Equal("BattenWindowFraming_King_Studs", batten.GetPreviewImage("WindowFraming", StudType.KingStud));
            Assert.Equal("BattenDoorFraming_Header", batten.GetPreviewImage("DoorFraming", StudType.TopSupportHeaderStud));
            // Doors have no bottom-cripple picture: the door node's preview is used.
            Assert.Equal(batten.DoorFraming.PreviewResourceImage, batten.GetPreviewImage("DoorFraming", StudType.BottomCripleStud));

            var floor = new TreeNodesInfoVM { Ct = Config.ConfigurationType.Wood, Ft = FrameHostType.FloorFrame };
            Assert.Equal("FloorWallFraming_Bottom_Plate_Cut", floor.GetPreviewImage("Bottom_Plate_Cut", StudType.BottomStud));
            Assert.Equal("FloorNogging", floor.GetPreviewImage("Nogging", StudType.NoggingStud));
        }

        [Fact]
        public void TreeNodesInfoVM_SetTo_PushesNodesByTagAndKeepsVisibilityWhenTheWholeTreeIsOpen()
        {
            var info = new TreeNodesInfoVM(FrameHostType.FloorFrame);
            var lNode = new NameIRuleParameterProviderExtended { TAG = "LConnection" };
            var bridging = new NameIRuleParameterProviderExtended { TAG = "Bridging" };
            var tree = new ObservableCollectionEx<NameIRuleParameterProviderExtended> { lNode, bridging, null };

            info.SetTo(tree);
            Assert.Equal(info.LConnection.DisplayName, lNode.Name);
            Assert.False(lNode.IsVisible);
            Assert.Equal(info.Nogging.ResourceImage, bridging.ImageResourceName);

            var hidden = new NameIRuleParameterProviderExtended { TAG = "LConnection" };
            GLOBAL_SETTINGS.OPEN_ALL_TREE = true;
            try
            {
                info.SetTo(new ObservableCollectionEx<NameIRuleParameterProviderExtended> { hidden });
            }
            finally
            {
                GLOBAL_SETTINGS.OPEN_ALL_TREE = false;
            }
            Assert.True(hidden.IsVisible);
        }

        [Fact]
        public void TreeNodesInfoVM_SetTabNames_NamesTabsByStudTypeAndNumbersNoggings()
        {
            var nogging = new NoggingInfoVM { TAG = "Nogging", StudsType = StudType.NoggingStud, Index = 1 };
            var custom = new NoggingBlockVm { TAG = "CustomDisplayName", StudsType = StudType.KingStud, DisplayName = "Mine" };
            var invalid = new NoggingBlockVm { TAG = "Other", GroupName = "Group", StudsType = StudType.INVALID };
            var inner = new NoggingBlockVm { TAG = "Inner", StudsType = StudType.SillStud, Index = 2 };
            var opening = new DoubleTabOpeningRuleParameterProviderBase { TAG = "CustomHeaderSill", DisplayName = "Header" };
            opening.RuleParameters.Add(new RuleParameter { ValueObject = new ObservableCollectionEx<IRuleParameterExtendedProvider> { inner } });
            var node = new NameIRuleParameterProviderExtended
            {
                TAG = "Nogging",
                RuleParamProvider = new ObservableCollectionEx<IRuleParameterExtendedProvider> { nogging, custom, invalid, opening }
            };

            new TreeNodesInfoVM().SetTabNames(new ObservableCollectionEx<NameIRuleParameterProviderExtended> { node }, StructuralMaterialType.Wood);

            Assert.Equal("NoggingStud II", nogging.DisplayName);
            Assert.Equal("Mine", custom.DisplayName);
            Assert.Equal("Group", invalid.DisplayName);
            Assert.Equal("Header", opening.DisplayName);
            Assert.Equal("SillStud 3", inner.DisplayName);
        }

        [Fact]
        public void SortAndNumberingConfiguration_FixItemsSort_MovesTheFirstConnectionsByMarkStepLast()
        {
            var first = new MultiSelectSortNumberItemModel(SortAndNumberingType.SortStrConnectionsByMark, true);
            var second = new MultiSelectSortNumberItemModel(SortAndNumberingType.SortStrConnectionsByMark, false);
            var config = new SortAndNumberingConfiguration { Items = new List<MultiSelectSortNumberItemModel> { first, null, second } };

            config.FixItemsSort();

            Assert.Equal(new[] { null, second, first }, config.Items);
            Assert.Equal("SortStrConnectionsByMark", first.DisplayName);
        }

        [Fact]
        public void GetValueViewModel_OkNeedsAChangedFreeValidName_AndClosesWithTrue()
        {
            var vm = new GetValueViewModel("Walls");
            vm.SetReservedValues(new[] { "Taken" });
            int changes = 0;
            vm.OkCommand.CanExecuteChanged += (s, e) => changes++;
            bool? closed = null;
            vm.Close += result => closed = result;

            Assert.False(vm.OkCommand.CanExecute(null));
            vm.Value = "Taken";
            Assert.False(vm.OkCommand.CanExecute(null));
            vm.Value = "a:b";
            Assert.False(vm.OkCommand.CanExecute(null));
            vm.Value = "Floors";
            Assert.True(vm.OkCommand.CanExecute(null));
            Assert.Equal(3, changes);

            vm.OkCommand.Execute(null);
            Assert.True(closed);
        }

        [Fact]
        public void SmallRules_SingleSegmentEmptyValidatorTypeMatchAndJoinPoints()
        {
            Assert.True(new LeftRightManager(1, 0).IsTopOrBottomSegmentSingleOne());
            Assert.True(new LeftRightManager(0, 1).IsTopOrBottomSegmentSingleOne());
            Assert.False(new LeftRightManager(1, 1).IsTopOrBottomSegmentSingleOne());
            Assert.True(new EmptyValidator().IsCurveValidForFrame(null));

            var missing = new OriginalTypeInfoNotFoundInCurrentProject("Fam", "2x4", "uid", 1, 2);
            Assert.True(missing.IsEqaulTo(new CommonTypeInfoBase { TypeFamilyName = "Fam", TypeName = "2x4", TypeUID = "uid", Width = 5 }));
            Assert.False(missing.IsEqaulTo(new SerializedType { TypeFamilyName = "Fam", TypeName = "2x6", TypeUID = "uid" }));
            Assert.False(missing.IsEqaulTo((SerializedType)null));

            var item = new CustomJoinItemAnalyzedData { MidPoint = new XYZ(1, 2, 3), EndPoint = new XYZ(4, 5, 6) };
            Assert.True(item.ContainsPoint(new XYZ(1, 2, 3)));
            Assert.False(item.ContainsPoint(new XYZ(0, 0, 0)));
        }

        [Fact]
        public void EndLengthen_CreateOrSetToPoint_ShiftsOriginAlongNormal_AndKeepsSettings()
        {
            var lengthen = EndLengthen.CreateOrSetToPoint(null, new XYZ(1, 0, 0), new XYZ(0, 0, 1), 2);
            Assert.True(lengthen.Plane.Origin.IsAlmostEqualTo(new XYZ(1, 0, 2)));
            Assert.Equal(EndLengthenType.ExternallyLengthenedByOtherElements, lengthen.LengthenType);

            Assert.Null(lengthen.Settings);
            lengthen.SetSetting("offset", 1.5);
            Assert.Contains("1.5", lengthen.Settings.SerializedSettings["offset"]);
        }

        [Fact]
        public void FamilySymbolAndDimensionDataProvider_SizesARotatedItemByTheJoiningLayerAndRestoresTheDepthFlag()
        {
            var doc = new Document();
            var stud = new Family(doc, "Stud").AddSymbol("45x150");
            stud.AddParameter("b", StorageType.Double, 150 / 304.8);
            var type = new JoinItemTypeDefinition { Symbol = stud };
            var item = new CustomJoinItemWithType
            {
                JoinItemDefinition = new JoinItemDefinition { Rotate90 = true, RotatedPosition = JoinItemRotatedPositionType.AutomaticDepthByJoining },
                TypeDefinition = type
            };
            var provider = new FamilySymbolAndDimensionDataProvider();

            var sized = provider.GetCustomItemSymbol(item, doc, 150 / 304.8, 45 / 304.8).Symbol;

            Assert.Same(stud.Family, sized.Family);
            Assert.Equal(45 / 304.8, sized.LookupParameter("b").AsDouble(), 9);
            Assert.Same(sized, provider.GetCustomItemSymbol(item, doc, 150 / 304.8, 45 / 304.8).Symbol);
            Assert.False(type.IsDepthDefinedByExternalSources);
        }

        [Fact]
        public void TabBuilders_BuildFromTheirOwnValues()
        {
            var builder = AddRemoveConfigurationTabBuilder.InitNew().SetTagName("T").SetDisplayName("One").SetDataContext(1);
            var first = builder.Build();
            var second = builder.SetDisplayName("Two").Build();
            Assert.Equal(new[] { "One", "Two" }, new[] { first.DisplayName, second.DisplayName });
            Assert.Equal("T", second.TAG);
            Assert.EndsWith("SidingNailing_Tab_2D.png", second.TabInnerImage);

            var tab = new TreeConfigTabBuilder<SidingTrimmingConfigTab>().SetTagName("Tag").SetBaseImageName("Name").Build();
            Assert.Equal("Tag", tab.TAG);
            Assert.Null(tab.DisplayName);
            Assert.EndsWith("\\CNC\\Name_2D.png", tab.TabInnerImage);
        }
    }
}
