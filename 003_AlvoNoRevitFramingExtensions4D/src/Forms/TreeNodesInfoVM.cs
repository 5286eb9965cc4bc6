/*
 * Holds the caption, icon, preview key and visibility of every node in a framing settings tree,
 * and applies them to the live tree tabs. Static factories start from a fresh instance and retune
 * the nodes for one configuration. Siding builds on the log setup, and vertical siding and batten
 * build on siding. The host-type constructor copies a floor or roof setup into itself through
 * SetTo, which shares node objects rather than cloning them. The collection overload of SetTo
 * pushes node data onto tabs matched by TAG, while GetPreviewImage and SetTabNames derive preview
 * keys and tab captions from Ct and Ft. Visibility also reads GLOBAL_STATE and
 * GLOBAL_SETTINGS.OPEN_ALL_TREE.
 */
using System;
using System.Linq;
using System.Text;
using AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses;
using AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel;
using AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings;
using AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Openings;
using AlvoNo.Revit.FramingExtensions4D.Classes.Mark;
using AlvoNo.Revit.FramingExtensions4D.Classes.Utils;
using AlvoNo.Revit.FramingExtensions4D.Forms.RP;
using AlvoNo.Wpf.Extensions.ObservableCollections;
using Autodesk.Revit.DB.Structure;

namespace AlvoNo.Revit.FramingExtensions4D.Forms
{
    /// <summary>
    /// Twenty named tree nodes, each a TreeNodeInfoVM created by the field initializers below.
    /// Alongside them sit the host type Ft and the configuration type Ct, which steer
    /// GetPreviewImage and SetTabNames. Callers edit the nodes in place, so two instances linked
    /// through SetTo see each other's node edits.
    /// </summary>
    public class TreeNodesInfoVM
    {
        /// <summary>
        /// Starts as FloorFrame, so an instance made with the parameterless constructor and never
        /// given a host type gets the Floor preview prefix from GetPreviewImage when Ct is Wood.
        /// </summary>
        private FrameHostType _ft = FrameHostType.FloorFrame;

        /// <summary>
        /// Stays at its enum default until a factory or SetTo assigns it. GetPreviewImage switches
        /// on this field directly, and any value it does not list leaves the preview prefix empty.
        /// </summary>
        private Config.ConfigurationType ct;

        public FrameHostType Ft { get => _ft; set => _ft = value; }

        public Config.ConfigurationType Ct { get => ct; set => ct = value; }

        /// <summary>
        /// Each node property is a plain get/set over its backing field, so SetTo can swap whole
        /// node objects. The constructor then edits the fields, so after a swap those edits land on
        /// the swapped-in nodes.
        /// </summary>
        public TreeNodeInfoVM CommonSettings { get => _commonSettings; set => _commonSettings = value; }

        public TreeNodeInfoVM WallFraming { get => _wallFraming; set => _wallFraming = value; }

        public TreeNodeInfoVM WindowFraming { get => _windowFraming; set => _windowFraming = value; }

        public TreeNodeInfoVM DoorFraming { get => _doorFraming; set => _doorFraming = value; }

        public TreeNodeInfoVM OpeningFraming { get => _openingFraming; set => _openingFraming = value; }

        public TreeNodeInfoVM LConnection { get => _lConnection; set => _lConnection = value; }

        public TreeNodeInfoVM TConnection { get => _tConnection; set => _tConnection = value; }

        public TreeNodeInfoVM FConnection { get => _fConnection; set => _fConnection = value; }

        public TreeNodeInfoVM VConnection { get => _vConnection; set => _vConnection = value; }

        public TreeNodeInfoVM Ridge { get => _ridge; set => _ridge = value; }

        public TreeNodeInfoVM Nogging { get => _nogging; set => _nogging = value; }

        public TreeNodeInfoVM Nogging2 { get => _nogging2; set => _nogging2 = value; }

        public TreeNodeInfoVM VerticalNogging { get => _verticalNogging; set => _verticalNogging = value; }

        public TreeNodeInfoVM CutOpenings { get => _cutOpenings; set => _cutOpenings = value; }

        public TreeNodeInfoVM HorAdditionalElements { get => _horAdditionalElements; set => _horAdditionalElements = value; }

        public TreeNodeInfoVM VertHolesElements { get => _vertHolesElements; set => _vertHolesElements = value; }

        public TreeNodeInfoVM DetailsOnStud { get => _detailsOnStud; set => _detailsOnStud = value; }

        public TreeNodeInfoVM DetailsOnHorElements { get => _detailsOnHorElements; set => _detailsOnHorElements = value; }

        public TreeNodeInfoVM VerAdditionalElements { get => _verAdditionalElements; set => _verAdditionalElements = value; }

        public TreeNodeInfoVM Brace { get => _brace; set => _brace = value; }


        /// <summary>
        /// Field initializers run before any constructor body, so every instance starts with its
        /// own fresh nodes. Their localized captions are read from FramingLocalizationUtils at the
        /// moment the instance is created.
        /// </summary>
        private TreeNodeInfoVM _commonSettings = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionCommonSettings"),
            "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Common_Settings.png",
            "CommonSettings",
            "WallFrame");

        private TreeNodeInfoVM _wallFraming = new TreeNodeInfoVM("Wall Framing",
            "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Common_Settings.png",
            "WallFraming",
            "OpeningFrame");

        private TreeNodeInfoVM _windowFraming = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionWindowFraming"),
             "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Window_Framing.png",
             "WindowFraming",
             "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Window_Framing.png"
             );

        private TreeNodeInfoVM _doorFraming = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionDoorFraming"),
            "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Door_Framing.png",
            "DoorFraming",
            "DoorFraming"
            );
        private TreeNodeInfoVM _openingFraming = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionOpeningFraming"),
            "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Opening_Framing.png",
            "OpeningFraming",
            "OpeningFrame");


        /// <summary>
        /// LConnection and TConnection start with fixed English captions. The parameterless
        /// constructor, which runs after these initializers, replaces them with localized ones, and
        /// WallFraming's English caption is replaced the same way.
        /// </summary>
        private TreeNodeInfoVM _lConnection = new TreeNodeInfoVM("L Connection",
            "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\L_Connections.png",
            "LConnection",
            "OpeningFrame");

        private TreeNodeInfoVM _tConnection = new TreeNodeInfoVM("T Connection",
            "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\T_Connections.png",
            "TConnection",
            "OpeningFrame");

        private TreeNodeInfoVM _fConnection = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionFreeEndConnection"),
            "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Free_End_Connection.png",
            "FConnection",
            "OpeningFrame");

        private TreeNodeInfoVM _vConnection = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionVConnectionTree"),
             "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\V_Connections.png",
            "VConnection",
            "OpeningFrame");

        private TreeNodeInfoVM _ridge = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionRidgeStud"),
            "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Ridge.png",
            "Ridge",
            "OpeningFrame");

        /// <summary>
        /// Nogging starts with the generic Tree\Noging.png icon. The host-type constructor replaces
        /// it for non-wall hosts, and the factories replace it for their own folders.
        /// </summary>
        private TreeNodeInfoVM _nogging = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionNogging1"),
            "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Noging.png",
            "Nogging",
            "Nogging");

        /// <summary>
        /// Nogging2 starts with the same generic icon as Nogging. Floor and roof setups later give
        /// it ContinuousNoging.png, and the siding and batten factories give it other images.
        /// </summary>
        private TreeNodeInfoVM _nogging2 = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionNogging2"),
            "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Noging.png",
            "Nogging",
            "Bridging");

        private TreeNodeInfoVM _verticalNogging = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionVerticalNoggingTree"),
            "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\SecondaryNoging.png",
            "Nogging",
            "SecondaryNoggingNotAlternating");


        /// <summary>
        /// CutOpenings starts with the horizontal service-hole caption. GetFloorInfo and
        /// GetRoofInfo switch it to the floor-worded caption.
        /// </summary>
        private TreeNodeInfoVM _cutOpenings = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("tabHorizontalServiceHoles"),
            "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\CutOpenings.png",
            "Nogging",
            "HorizontalServiceHoles");

        private TreeNodeInfoVM _horAdditionalElements = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("treeHorizontalAdditionalElements"),
            "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\AddHor.png",
            "Nogging",
            "AddHorElement");

        /// <summary>
        /// The vertical service-hole node, which GetFloorInfo and GetRoofInfo also rename with a
        /// floor-worded key. Its tab is matched by the TAG VerHoleElements in the collection SetTo.
        /// </summary>
        private TreeNodeInfoVM _vertHolesElements = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("tabVerticalServiceHoles"),
            "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\VerticalHoles.png",
            "Nogging",
            "AddVerHoles");

        /// <summary>
        /// DetailsOnStud starts with the VerticalHoles icon. The floor and roof factories give it
        /// the DetailsOnHorizontal image instead.
        /// </summary>
        private TreeNodeInfoVM _detailsOnStud = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("tabDetailsOnStud"),
            "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\VerticalHoles.png",
            "Nogging",
            "AddDetailsonHorizontal");

        private TreeNodeInfoVM _detailsOnHorElements = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("tabDetailsOnHorizontal"),
           "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\DetailsOnHorizontal.png",
           "Nogging",
           "AddDetailsonHorizontal");

        private TreeNodeInfoVM _verAdditionalElements = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionAdditionalStud"),
            "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\AddVer.png",
            "Nogging",
            "AddVerElement");

        /// <summary>
        /// Brace is the one listed node whose preview key the floor and roof factories copy back
        /// unprefixed.
        /// </summary>
        private TreeNodeInfoVM _brace = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionBracing"),
            "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Bracing.png",
            "Brace",
            "Bracing");

        /// <summary>
        /// Chains to the parameterless constructor first, so the GLOBAL_STATE-based captions are
        /// set before any host-specific nodes are copied in. mt defaults to Wood, and only Steel
        /// changes anything here.
        /// </summary>
        public TreeNodesInfoVM(FrameHostType ft, StructuralMaterialType mt = StructuralMaterialType.Wood):this()
        {
            // This assignment is overwritten for RoofFrame and for the default branch, because
            // SetTo copies the factory's Ft and Ct. Any host other than WallFrame or RoofFrame
            // therefore ends with Ft = FloorFrame, and Ct becomes Wood. For WallFrame, Ct keeps
            // its enum default.
            Ft = ft;

            // WallFrame keeps the field-initializer nodes. Roof and every other host build a
            // separate factory instance and copy its node references into this one. From then on
            // _nogging, _nogging2 and the other fields point at the factory's nodes, which is why
            // the edits below land on them.
            switch (ft)
            {
                case FrameHostType.WallFrame:
                    break;
                case FrameHostType.RoofFrame:
                    GetRoofInfo().SetTo(this);
                    break;
                default:
                    GetFloorInfo().SetTo(this);
                    break;
            }

            // Steel swaps both nogging icons to the generic Bridging.png and points Nogging's
            // preview at Bridging. For any host except WallFrame, the second switch below replaces
            // these icons again, so the steel icons remain only on wall trees.
            if (mt == StructuralMaterialType.Steel)
            {
                _nogging.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Bridging.png";
                _nogging.TAG = "Nogging";
                _nogging.PreviewResourceImage = "Bridging";

                _nogging2.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Bridging.png";
                _nogging2.TAG = "Nogging";
            }

            // Runs for every host and material. A floor or roof tree therefore loses the Floor or
            // Roof prefix its factory put on Nogging2's preview key and ends with plain Bridging.
            _nogging2.PreviewResourceImage = "Bridging";

            switch (ft)
            {
                case FrameHostType.WallFrame:
                    break;

                default:
                    // The host enum name becomes the icon folder. For example, RoofFrame gives
                    // ...\Tree\RoofFrame\Noging.png and ...\Tree\RoofFrame\ContinuousNoging.png.
                    // For FloorFrame and RoofFrame these match what the factories already set, so
                    // the net effect is to undo the steel icons.
                    var fold = ft.ToString();
                    _nogging.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "\\Noging.png";
                    _nogging2.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "\\ContinuousNoging.png";
                    break;
            }
        }

        /// <summary>
        /// Runs on every instance, including those the factories create. The captions here reflect
        /// GLOBAL_STATE at construction time, and later factory edits may override them.
        /// </summary>
        public TreeNodesInfoVM()
        {
            // Joins the host string from GLOBAL_STATE and the localized framing word with one
            // space. When GLOBAL_STATE reports a roof, the roof caption below replaces the joined
            // text entirely.
            _wallFraming.DisplayName = GLOBAL_STATE.GetFrameHostString() + " " + FramingLocalizationUtils.GetString("globalCaptionFraming");

            if (GLOBAL_STATE.IsRoof())
            {
                _wallFraming.DisplayName = FramingLocalizationUtils.GetString("globalCaptionStudTopBottomPlateTreeNodeTextRoof");
            }

            // Goes through the properties, which at this point still return the initializer's
            // nodes. This replaces the English L and T captions and re-reads the V and free-end
            // captions.
            LConnection.DisplayName = FramingLocalizationUtils.GetString("globalCaptionLConnection");
            TConnection.DisplayName = FramingLocalizationUtils.GetString("globalCaptionTConnection");
            VConnection.DisplayName =  FramingLocalizationUtils.GetString("globalCaptionVConnectionTree");
            FConnection.DisplayName = FramingLocalizationUtils.GetString("globalCaptionFConnection");
        }

        /// <summary>
        /// Builds a standalone wood floor setup: FloorFrame icons, floor-worded captions for the
        /// detail and hole nodes, and doors plus L, T and V connections hidden. The host-type
        /// constructor copies this result for non-roof, non-wall hosts, so a change here reaches
        /// every floor tree built that way.
        /// </summary>
        public static TreeNodesInfoVM GetFloorInfo()
        {
            // Uses the parameterless constructor because the host-type constructor calls
            // GetFloorInfo. Building this instance through that constructor with a floor host
            // would recurse without end.
            var FloorInfo = new TreeNodesInfoVM();
            FloorInfo.Ft = FrameHostType.FloorFrame;
            FloorInfo.Ct = Config.ConfigurationType.Wood;

            // Every icon comes from Tree\FloorFrame. DetailsOnStud reuses the DetailsOnHorizontal
            // image, and VerticalNogging reuses ContinuousNoging.
            FloorInfo.CommonSettings.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\Common_Settings.png";
            FloorInfo.WallFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\Wall_Framing.png";
            FloorInfo.WindowFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\Window_Framing.png";
            FloorInfo.DoorFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\Door_Framing.png";
            FloorInfo.OpeningFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\Opening_Framing.png";
            FloorInfo.LConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\L_Connections.png";
            FloorInfo.TConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\T_Connections.png";
            FloorInfo.FConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\Free_End_Connection.png";
            FloorInfo.VConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\V_Connections.png";
            FloorInfo.Ridge.ResourceImage =  "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\Ridge.png";
            FloorInfo.Nogging.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\Noging.png";
            FloorInfo.Nogging2.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\ContinuousNoging.png";
            FloorInfo.VerticalNogging.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\ContinuousNoging.png";
            FloorInfo.Brace.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\Bracing.png";

            FloorInfo.HorAdditionalElements.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\AddHor.png";
            FloorInfo.VerAdditionalElements.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\AddVer.png";
            FloorInfo.CutOpenings.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\CutOpenings.png";
            FloorInfo.DetailsOnHorElements.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\DetailsOnHorizontal.png";
            FloorInfo.DetailsOnStud.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\DetailsOnHorizontal.png";
            FloorInfo.VertHolesElements.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\VerticalHoles.png";

            // Set directly rather than prefixed, because the prefix block below does not touch
            // CommonSettings.
            FloorInfo.CommonSettings.PreviewResourceImage = "FloorWallFrame";
            FloorInfo.VerAdditionalElements.DisplayName = FramingLocalizationUtils.GetString("globalCaptionAdditionalStud");
            FloorInfo.DetailsOnStud.DisplayName = FramingLocalizationUtils.GetString("tabDetailsOnStudFloor");
            FloorInfo.DetailsOnHorElements.DisplayName = FramingLocalizationUtils.GetString("tabDetailsOnHorizontalFloor");
            FloorInfo.CutOpenings.DisplayName = FramingLocalizationUtils.GetString("tabHorizontalServiceHolesFloor");
            FloorInfo.VertHolesElements.DisplayName = FramingLocalizationUtils.GetString("tabVerticalServiceHolesFloor");

            // Floor trees show windows and Ridge but hide doors and the L, T and V connections.
            // FConnection and the remaining nodes keep the visibility they were created with.
            FloorInfo.WindowFraming.IsVisible = true;
            FloorInfo.DoorFraming.IsVisible = false;
            FloorInfo.Ridge.IsVisible = true;
            FloorInfo.LConnection.IsVisible = false;
            FloorInfo.TConnection.IsVisible = false;
            FloorInfo.VConnection.IsVisible = false;


            FloorInfo.Ridge.DisplayName = FramingLocalizationUtils.GetString("globalCaptionRidgeStudFloor");

            // Prepends Floor to whatever preview key each listed node holds, so a key OpeningFrame
            // would become FloorOpeningFrame. Running this again on the same nodes would stack the
            // prefix, which matters because SetTo shares node objects. Brace and the unlisted
            // nodes keep their keys.
            var fold = "Floor";
            FloorInfo.WallFraming.PreviewResourceImage = fold + FloorInfo.WallFraming.PreviewResourceImage;
            FloorInfo.WindowFraming.PreviewResourceImage = fold + FloorInfo.WindowFraming.PreviewResourceImage;
            FloorInfo.DoorFraming.PreviewResourceImage = fold + FloorInfo.DoorFraming.PreviewResourceImage;
            FloorInfo.OpeningFraming.PreviewResourceImage = fold + FloorInfo.OpeningFraming.PreviewResourceImage;
            FloorInfo.LConnection.PreviewResourceImage = fold + FloorInfo.LConnection.PreviewResourceImage;
            FloorInfo.TConnection.PreviewResourceImage = fold + FloorInfo.TConnection.PreviewResourceImage;
            FloorInfo.FConnection.PreviewResourceImage = fold + FloorInfo.FConnection.PreviewResourceImage;
            FloorInfo.VConnection.PreviewResourceImage = fold + FloorInfo.VConnection.PreviewResourceImage;
            FloorInfo.Ridge.PreviewResourceImage = fold + FloorInfo.Ridge.PreviewResourceImage;
            FloorInfo.Nogging.PreviewResourceImage = fold + FloorInfo.Nogging.PreviewResourceImage;
            FloorInfo.Nogging2.PreviewResourceImage = fold + FloorInfo.Nogging2.PreviewResourceImage;
            FloorInfo.VerticalNogging.PreviewResourceImage = fold + FloorInfo.VerticalNogging.PreviewResourceImage;
            FloorInfo.Brace.PreviewResourceImage = FloorInfo.Brace.PreviewResourceImage;

            return FloorInfo;
        }

        /// <summary>
        /// Mirrors GetFloorInfo for roofs, with the same node set, visibility choices and
        /// floor-worded captions. The differences are icons from Tree\RoofFrame and a Roof preview
        /// prefix. Like GetFloorInfo, it uses the parameterless constructor so the host-type
        /// constructor, which calls this for RoofFrame, does not recurse.
        /// </summary>
        public static TreeNodesInfoVM GetRoofInfo()
        {
            var RoofInfo = new TreeNodesInfoVM();
            RoofInfo.Ft = FrameHostType.RoofFrame;
            RoofInfo.Ct = Config.ConfigurationType.Wood;

            RoofInfo.CommonSettings.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\RoofFrame\\Common_Settings.png";
            RoofInfo.WallFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\RoofFrame\\Wall_Framing.png";
            RoofInfo.WindowFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\RoofFrame\\Window_Framing.png";
            RoofInfo.DoorFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\RoofFrame\\Door_Framing.png";
            RoofInfo.OpeningFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\RoofFrame\\Opening_Framing.png";
            RoofInfo.LConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\RoofFrame\\L_Connections.png";
            RoofInfo.TConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\RoofFrame\\T_Connections.png";
            RoofInfo.FConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\RoofFrame\\Free_End_Connection.png";
            RoofInfo.VConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\RoofFrame\\V_Connections.png";
            RoofInfo.Ridge.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\RoofFrame\\Ridge.png";
            RoofInfo.Nogging.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\RoofFrame\\Noging.png";
            RoofInfo.Nogging2.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\RoofFrame\\ContinuousNoging.png";
            RoofInfo.VerticalNogging.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\RoofFrame\\ContinuousNoging.png";
            RoofInfo.Brace.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\RoofFrame\\Bracing.png";

            RoofInfo.HorAdditionalElements.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\RoofFrame\\AddHor.png";
            RoofInfo.VerAdditionalElements.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\RoofFrame\\AddVer.png";
            RoofInfo.CutOpenings.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\RoofFrame\\CutOpenings.png";
            RoofInfo.DetailsOnHorElements.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\RoofFrame\\DetailsOnHorizontal.png";
            RoofInfo.DetailsOnStud.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\RoofFrame\\DetailsOnHorizontal.png";
            RoofInfo.VertHolesElements.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\RoofFrame\\VerticalHoles.png";

            // RoofWallFrame is set directly because CommonSettings is outside the prefix block
            // below.
            RoofInfo.CommonSettings.PreviewResourceImage = "RoofWallFrame";
            RoofInfo.VerAdditionalElements.DisplayName = FramingLocalizationUtils.GetString("globalCaptionAdditionalStud");
            RoofInfo.DetailsOnStud.DisplayName = FramingLocalizationUtils.GetString("tabDetailsOnStudFloor");
            RoofInfo.DetailsOnHorElements.DisplayName = FramingLocalizationUtils.GetString("tabDetailsOnHorizontalFloor");
            RoofInfo.CutOpenings.DisplayName = FramingLocalizationUtils.GetString("tabHorizontalServiceHolesFloor");
            RoofInfo.VertHolesElements.DisplayName = FramingLocalizationUtils.GetString("tabVerticalServiceHolesFloor");




            RoofInfo.WindowFraming.IsVisible = true;
            RoofInfo.DoorFraming.IsVisible = false;
            RoofInfo.Ridge.IsVisible = true;
            RoofInfo.LConnection.IsVisible = false;
            RoofInfo.TConnection.IsVisible = false;
            RoofInfo.VConnection.IsVisible = false;
            // Ridge and the detail and hole nodes reuse the floor localization keys, so roof and
            // floor trees show identical captions for them.
            RoofInfo.Ridge.DisplayName = FramingLocalizationUtils.GetString("globalCaptionRidgeStudFloor");



            // A key Nogging would become RoofNogging. GetPreviewImage, by contrast, uses the Floor
            // prefix for every non-wall Wood host, so it never builds these Roof keys itself.
            var fold = "Roof";
            RoofInfo.WallFraming.PreviewResourceImage = fold + RoofInfo.WallFraming.PreviewResourceImage;
            RoofInfo.WindowFraming.PreviewResourceImage = fold + RoofInfo.WindowFraming.PreviewResourceImage;
            RoofInfo.DoorFraming.PreviewResourceImage = fold + RoofInfo.DoorFraming.PreviewResourceImage;
            RoofInfo.OpeningFraming.PreviewResourceImage = fold + RoofInfo.OpeningFraming.PreviewResourceImage;
            RoofInfo.LConnection.PreviewResourceImage = fold + RoofInfo.LConnection.PreviewResourceImage;
            RoofInfo.TConnection.PreviewResourceImage = fold + RoofInfo.TConnection.PreviewResourceImage;
            RoofInfo.FConnection.PreviewResourceImage = fold + RoofInfo.FConnection.PreviewResourceImage;
            RoofInfo.VConnection.PreviewResourceImage = fold + RoofInfo.VConnection.PreviewResourceImage;
            RoofInfo.Ridge.PreviewResourceImage = fold + RoofInfo.Ridge.PreviewResourceImage;
            RoofInfo.Nogging.PreviewResourceImage = fold + RoofInfo.Nogging.PreviewResourceImage;
            RoofInfo.Nogging2.PreviewResourceImage = fold + RoofInfo.Nogging2.PreviewResourceImage;
            RoofInfo.VerticalNogging.PreviewResourceImage = fold + RoofInfo.VerticalNogging.PreviewResourceImage;
            RoofInfo.Brace.PreviewResourceImage = RoofInfo.Brace.PreviewResourceImage;

            return RoofInfo;
        }

        /// <summary>
        /// Builds the wood-log setup on top of a wall tree. Icons switch to Tree\Log and most
        /// previews to LogOpeningFrame. GetSidingInfo starts from this result, so changes here also
        /// flow into siding, vertical-siding and batten trees.
        /// </summary>
        public static TreeNodesInfoVM GetLogInfo(FrameHostType ft)
        {
            // With host WallFrame and the default Wood material, the constructor keeps the
            // initializer nodes and sets only Nogging2's preview to Bridging. The lines below then
            // replace that preview.
            var LogInfo = new TreeNodesInfoVM(FrameHostType.WallFrame);
            LogInfo.Ct = Config.ConfigurationType.WoodLog;

            LogInfo.CommonSettings.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\Common_Settings.png";
            LogInfo.CommonSettings.PreviewResourceImage = "LogWallFrame";

            // The nodes listed here take icons from Tree\Log. CutOpenings and the
            // additional-element, hole and detail nodes keep the generic initializer icons.
            LogInfo.WallFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\Wall_Framing.png";
            LogInfo.WindowFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\Window_Framing.png";
            LogInfo.WindowFraming.PreviewResourceImage = "LogOpeningFrame";

            LogInfo.DoorFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\Door_Framing.png";
            LogInfo.DoorFraming.PreviewResourceImage = "LogOpeningFrame";

            LogInfo.OpeningFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\Opening_Framing.png";
            LogInfo.OpeningFraming.PreviewResourceImage = "LogOpeningFrame";

            LogInfo.LConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\L_Connections.png";
            LogInfo.TConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\T_Connections.png";
            LogInfo.FConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\Free_End_Connection.png";
            LogInfo.VConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\V_Connections.png";
            LogInfo.Ridge.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\Ridge.png";
            LogInfo.Nogging.PreviewResourceImage = "LogOpeningFrame";
            LogInfo.Nogging.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\Noging.png";
            LogInfo.Nogging2.PreviewResourceImage = "LogOpeningFrame";
            LogInfo.Nogging2.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\Noging.png";

            LogInfo.VerticalNogging.PreviewResourceImage = "LogOpeningFrame";
            LogInfo.VerticalNogging.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\SecondaryNoging.png";
            // A literal English caption rather than a localized one. GetSidingInfo replaces it for
            // siding, vertical-siding and batten trees.
            LogInfo.Nogging.DisplayName = "Wood Log";
            LogInfo.Brace.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\Bracing.png";
            // Log trees hide Brace, Ridge, CutOpenings and the three detail and hole nodes, and
            // show all four connections and both additional-element nodes. These flags reach the
            // tabs only through the private SetTo, and only while OPEN_ALL_TREE is off.
            LogInfo.Brace.IsVisible = false;

            LogInfo.Ridge.IsVisible = false;
            LogInfo.LConnection.IsVisible = true;
            LogInfo.TConnection.IsVisible = true;
            LogInfo.VConnection.IsVisible = true;
            LogInfo.FConnection.IsVisible = true;

            LogInfo.CutOpenings.IsVisible = false;

            LogInfo.HorAdditionalElements.IsVisible = true;
            LogInfo.DetailsOnStud.IsVisible = false;
            LogInfo.VerAdditionalElements.IsVisible = true;
            LogInfo.VertHolesElements.IsVisible = false;
            LogInfo.DetailsOnHorElements.IsVisible = false;

            // Points doors at the bottom-plate-cut preview instead of the LogOpeningFrame key set
            // above. The four connections get LogOpeningFrame.
            LogInfo.DoorFraming.PreviewResourceImage = "LogWallFraming_Bottom_Plate_Cut";
            LogInfo.LConnection.PreviewResourceImage = "LogOpeningFrame";
            LogInfo.TConnection.PreviewResourceImage = "LogOpeningFrame";
            LogInfo.FConnection.PreviewResourceImage = "LogOpeningFrame";
            LogInfo.VConnection.PreviewResourceImage = "LogOpeningFrame";
            // Nogging2's icon ends as the generic Tree\Noging.png rather than the Log image
            // assigned earlier.
            LogInfo.Nogging2.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Noging.png";

            return LogInfo;
        }



        /// <summary>
        /// Builds a wall-based nailer setup whose Ct is whatever cf the caller passes, so
        /// GetPreviewImage and SetTabNames treat it according to that type. Apart from
        /// CommonSettings, preview keys keep the values the WallFrame constructor leaves.
        /// </summary>
        public static TreeNodesInfoVM GetNailerInfo(FrameHostType ft, Config.ConfigurationType cf)
        {
            var Nailer = new TreeNodesInfoVM(FrameHostType.WallFrame);
            Nailer.Ct = cf;

            // Icons come from Tree\Nail. As in GetLogInfo, the detail, hole and additional-element
            // nodes keep their generic icons.
            Nailer.CommonSettings.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\Common_Settings.png";
            Nailer.CommonSettings.PreviewResourceImage = "NailerWallFrame";

            Nailer.WallFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\Wall_Framing.png";
            Nailer.WindowFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\Window_Framing.png";

            Nailer.DoorFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\Door_Framing.png";
            Nailer.OpeningFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\Opening_Framing.png";

            Nailer.LConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\L_Connections.png";
            Nailer.TConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\T_Connections.png";
            Nailer.FConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\Free_End_Connection.png";
            Nailer.VConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\V_Connections.png";
            Nailer.Ridge.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\Ridge.png";
            Nailer.Nogging.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\Noging.png";
            Nailer.Nogging2.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\Noging.png";
            Nailer.VerticalNogging.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\SecondaryNoging.png";
            Nailer.Brace.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\Bracing.png";
            Nailer.Brace.IsVisible = false;
            // Horizontal nogging visibility follows IsConcreteVisible. It is shown outside the
            // concrete tool, and inside it only when OPEN_ALL_TREE is set.
            Nailer.Nogging.IsVisible = IsHorizontalNoggingVisible( Nailer.Ct);
            Nailer.Nogging2.IsVisible = true;
            Nailer.TConnection.IsVisible = false;

            // Nailer trees show both additional-element nodes and hide DetailsOnStud, CutOpenings,
            // VertHolesElements and DetailsOnHorElements. Brace is hidden outright rather than
            // through IsBraceVisible.
            Nailer.DetailsOnStud.IsVisible = false;
            Nailer.CutOpenings.IsVisible = false;

            Nailer.HorAdditionalElements.IsVisible = true;
            Nailer.VerAdditionalElements.IsVisible = true;
            Nailer.VertHolesElements.IsVisible = false;
            Nailer.DetailsOnHorElements.IsVisible = false;
            Nailer.TConnection.IsVisible = true;

            return Nailer;
        }

        /// <summary>
        /// Layers vertical-siding choices over a full siding setup for the same host, so everything
        /// GetSidingInfo and GetLogInfo decided stays unless overwritten here. For non-wall hosts,
        /// this also replaces the flooring CommonSettings icon and the flooring preview keys that
        /// GetSidingInfo set.
        /// </summary>
        public static TreeNodesInfoVM GetVerticalSidingInfo(FrameHostType ft)
        {
            var VerticalSiding = GetSidingInfo(ft);
            // GetPreviewImage maps VerticalSiding to its own VerticalSiding prefix, whereas Siding
            // maps to Log.
            VerticalSiding.Ct = Config.ConfigurationType.VerticalSiding;
            VerticalSiding.CommonSettings.PreviewResourceImage = "VerticalSidingWallFrame";

            VerticalSiding.OpeningFraming.PreviewResourceImage = "VerticalSidingOpeningFrame";
            VerticalSiding.FConnection.PreviewResourceImage = "VerticalSidingOpeningFrame";
            VerticalSiding.LConnection.PreviewResourceImage = "VerticalSidingOpeningFrame";
            VerticalSiding.TConnection.PreviewResourceImage = "VerticalSidingOpeningFrame";
            VerticalSiding.DoorFraming.PreviewResourceImage = "VerticalSidingWallFraming_Bottom_Plate_Cut";
            VerticalSiding.Nogging2.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Noging.png";
            // Both nogging previews go back to LogOpeningFrame, even on wall hosts, where
            // GetSidingInfo had set Nogging2 to NoggingNotAlternating.
            VerticalSiding.Nogging.PreviewResourceImage = "LogOpeningFrame";
            VerticalSiding.Nogging2.PreviewResourceImage = "LogOpeningFrame";
            VerticalSiding.VerticalNogging.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\VerticalSiding\\Noging.png";
            VerticalSiding.VerticalNogging.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\VerticalSiding\\VerticalNoging.png";
            VerticalSiding.CommonSettings.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\VerticalSiding\\VerticalNoging.png";
            return VerticalSiding;
        }

        /// <summary>
        /// Turns the log setup into siding, then branches on host. Non-wall hosts become a flooring
        /// tree with icons under Floor_Flooring or Roof_Flooring. Wall hosts keep the log icons
        /// with vertical-siding tweaks. Several flags set after the branch override what either
        /// branch chose.
        /// </summary>
        public static TreeNodesInfoVM GetSidingInfo(FrameHostType ft)
        {
            var SidingInfo = GetLogInfo(ft);
            SidingInfo.Ct = Config.ConfigurationType.Siding;
            SidingInfo.CommonSettings.PreviewResourceImage = "SidingWallFrame";
            SidingInfo.Nogging.DisplayName = FramingLocalizationUtils.GetString("enumFrameLayerTypeSiding", "Horizontal Siding");
            SidingInfo.VerticalNogging.DisplayName = FramingLocalizationUtils.GetString("globalCaptionVerticalSiding");

            // Every host other than WallFrame counts as flooring, and the folder prefix is Floor
            // unless the host is RoofFrame. For RoofFrame, the wall framing icon resolves to
            // ...\Tree\Roof_Flooring\Wall_Framing.png.
            if (ft != FrameHostType.WallFrame)
            {
                var fold = "Floor";
                switch (ft)
                {
                    case FrameHostType.RoofFrame:
                        fold = "Roof";
                        break;
                    default:
                        break;
                }

                SidingInfo.CommonSettings.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Flooring\\Common_Settings.png";
                SidingInfo.CommonSettings.PreviewResourceImage = "FlooringWallFrame";
                SidingInfo.WallFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Flooring\\Wall_Framing.png";
                SidingInfo.WindowFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Flooring\\Window_Framing.png";
                SidingInfo.WindowFraming.PreviewResourceImage = "LogOpeningFrame";

                SidingInfo.DoorFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Flooring\\Door_Framing.png";
                SidingInfo.DoorFraming.PreviewResourceImage = "LogOpeningFrame";
                SidingInfo.OpeningFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Flooring\\Opening_Framing.png";
                SidingInfo.OpeningFraming.PreviewResourceImage = "LogOpeningFrame";
                SidingInfo.LConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Flooring\\L_Connections.png";
                SidingInfo.TConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Flooring\\T_Connections.png";
                SidingInfo.FConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Flooring\\Free_End_Connection.png";
                SidingInfo.VConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Flooring\\V_Connections.png";
                SidingInfo.Ridge.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Flooring\\Ridge.png";
                SidingInfo.Nogging.PreviewResourceImage = "LogOpeningFrame";
                // Both horizontal nodes take the flooring folder's Common_Settings icon, and
                // VerticalNogging takes FLFlooring.png.
                SidingInfo.Nogging.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Flooring\\Common_Settings.png";
                SidingInfo.Nogging2.PreviewResourceImage = "LogOpeningFrame";
                SidingInfo.Nogging2.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Flooring\\Common_Settings.png";
                SidingInfo.VerticalNogging.PreviewResourceImage = "LogOpeningFrame";
                SidingInfo.VerticalNogging.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Flooring\\FLFlooring.png";
                SidingInfo.Nogging2.DisplayName = "Flooring";
                SidingInfo.Brace.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Flooring\\Bracing.png";

                SidingInfo.CommonSettings.PreviewResourceImage = "FlooringWallFrame";
                // Flooring trees show wall framing, windows, free ends, Nogging2 and vertical
                // nogging. They hide doors and the L, T and V connections.
                SidingInfo.WallFraming.IsVisible = true;
                SidingInfo.WindowFraming.IsVisible = true;
                SidingInfo.DoorFraming.IsVisible = false;
                SidingInfo.LConnection.IsVisible = false;
                SidingInfo.FConnection.IsVisible = true;

                // Ridge and horizontal nogging follow IsConcreteVisible here, and Ridge is
                // recomputed the same way after the branch.
                SidingInfo.Ridge.IsVisible = IsRidgeVisible(SidingInfo.Ct);
                SidingInfo.VConnection.IsVisible = false;
                SidingInfo.TConnection.IsVisible = false;
                SidingInfo.Nogging2.IsVisible = true;
                SidingInfo.Brace.IsVisible = false;
                SidingInfo.VerticalNogging.IsVisible = true;
                SidingInfo.Nogging.IsVisible = IsHorizontalNoggingVisible(SidingInfo.Ct);


                SidingInfo.VerticalNogging.DisplayName = FramingLocalizationUtils.GetString("glocalCaptionLongitudinalFlooring");
                SidingInfo.Nogging.DisplayName = FramingLocalizationUtils.GetString("glocalCaptionTransverseFlooring");
                // Additional-element and cut-opening icons come from the regular host folder, for
                // example FloorFrame\AddVer.png, not from the flooring folder.
                SidingInfo.VerAdditionalElements.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "Frame\\AddVer.png";
                SidingInfo.HorAdditionalElements.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "Frame\\AddHor.png";
                SidingInfo.CutOpenings.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "Frame\\CutOpenings.png";
            }
            else
            {
                // Wall siding keeps most Log icons from GetLogInfo. It only retargets vertical
                // nogging, Nogging2, and the door and connection previews, and it shows L,
                // free-end and T connections.
                SidingInfo.VerticalNogging.PreviewResourceImage = "VerticalSidingOpeningFrame";
                SidingInfo.VerticalNogging.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\VerticalSiding\\Noging.png";

                SidingInfo.Nogging2.PreviewResourceImage = "NoggingNotAlternating";
                SidingInfo.Nogging2.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Noging.png";
                SidingInfo.VerticalNogging.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\VerticalSiding\\VerticalNoging.png";
                SidingInfo.DoorFraming.PreviewResourceImage = "LogWallFraming_Bottom_Plate_Cut";
                SidingInfo.LConnection.PreviewResourceImage = "LogOpeningFrame";
                SidingInfo.TConnection.PreviewResourceImage = "LogOpeningFrame";
                SidingInfo.FConnection.PreviewResourceImage = "LogOpeningFrame";
                SidingInfo.VConnection.PreviewResourceImage = "LogOpeningFrame";

                SidingInfo.LConnection.IsVisible = true;
                SidingInfo.FConnection.IsVisible = true;
                SidingInfo.Ridge.IsVisible = IsRidgeVisible(SidingInfo.Ct);
                SidingInfo.TConnection.IsVisible = true;
            }

            // Applies to every host: cut openings and both additional-element nodes are shown, and
            // the three detail and hole nodes are hidden.
            SidingInfo.CutOpenings.IsVisible = true;
            SidingInfo.Ridge.IsVisible = IsRidgeVisible(SidingInfo.Ct);

            SidingInfo.HorAdditionalElements.IsVisible = true;
            SidingInfo.VerAdditionalElements.IsVisible = true;

            // Runs after both branches. It replaces the hidden Brace inherited from GetLogInfo and
            // the false set in the flooring branch, so Brace is shown outside the concrete tool.
            SidingInfo.Brace.IsVisible = IsBraceVisible(SidingInfo.Ct);
            SidingInfo.DetailsOnStud.IsVisible = false;
            SidingInfo.VertHolesElements.IsVisible = false;
            SidingInfo.DetailsOnHorElements.IsVisible = false;

            return SidingInfo;
        }

        /// <summary>
        /// Returns IsConcreteVisible's result. IsBraceVisible and IsHorizontalNoggingVisible below
        /// do the same, so all three give one answer for a given global state.
        /// </summary>
        private static bool IsRidgeVisible(AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config.ConfigurationType ct)
        {
            return IsConcreteVisible();
        }

        private static bool IsBraceVisible(AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config.ConfigurationType ct)
        {
            return IsConcreteVisible();
        }

        private static bool IsHorizontalNoggingVisible(AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config.ConfigurationType ct)
        {
            return IsConcreteVisible();
        }

        /// <summary>
        /// Outside the concrete tool, every node governed by this check is visible; inside it,
        /// visibility follows GLOBAL_SETTINGS.OPEN_ALL_TREE. Both values are read on each call, so
        /// a factory run after the global state changes gives a different result.
        /// </summary>
        public static bool IsConcreteVisible()
        {
            return GLOBAL_STATE.IsConcreteTool() ? GLOBAL_SETTINGS.OPEN_ALL_TREE : true;
        }

        /// <summary>
        /// Reworks a siding setup into battens. First, every opening, nogging and connection
        /// preview becomes BattenOpeningFrame. Then non-wall hosts switch to Floor_Batten or
        /// Roof_Batten icons, and wall hosts to horizontal-nailer captions and icons. Visibility
        /// not touched here is inherited from GetSidingInfo.
        /// </summary>
        public static TreeNodesInfoVM GetBattenInfo(FrameHostType ft)
        {
            var BattenInfo = GetSidingInfo(ft);
            BattenInfo.Ct = Config.ConfigurationType.Batting;
            BattenInfo.CommonSettings.PreviewResourceImage = "SidingWallFrame";
            BattenInfo.Nogging.DisplayName = "Horizontal Siding";

            BattenInfo.WindowFraming.PreviewResourceImage = "BattenOpeningFrame";
            BattenInfo.DoorFraming.PreviewResourceImage = "BattenOpeningFrame";
            BattenInfo.OpeningFraming.PreviewResourceImage = "BattenOpeningFrame";
            BattenInfo.Nogging.PreviewResourceImage = "BattenOpeningFrame";
            BattenInfo.Nogging2.PreviewResourceImage = "BattenOpeningFrame";
            BattenInfo.VerticalNogging.PreviewResourceImage = "BattenOpeningFrame";
            BattenInfo.LConnection.PreviewResourceImage = "BattenOpeningFrame";
            BattenInfo.TConnection.PreviewResourceImage = "BattenOpeningFrame";
            BattenInfo.FConnection.PreviewResourceImage = "BattenOpeningFrame";
            BattenInfo.VConnection.PreviewResourceImage = "BattenOpeningFrame";

            // Uses the same host test as GetSidingInfo: RoofFrame selects Roof, and every other
            // non-wall host selects Floor. FloorFrame therefore gives
            // ...\Tree\Floor_Batten\Noging.png.
            if (ft != FrameHostType.WallFrame)
            {
                var fold = "Floor";
                switch (ft)
                {
                    case FrameHostType.RoofFrame:
                        fold = "Roof";
                        break;
                    default:
                        break;
                }

                BattenInfo.CommonSettings.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Batten\\Common_Settings.png";
                BattenInfo.WallFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Batten\\Wall_Framing.png";
                BattenInfo.WindowFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Batten\\Window_Framing.png";
                BattenInfo.DoorFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Batten\\Door_Framing.png";
                BattenInfo.OpeningFraming.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Batten\\Opening_Framing.png";
                BattenInfo.LConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Batten\\L_Connections.png";
                BattenInfo.TConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Batten\\T_Connections.png";
                BattenInfo.FConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Batten\\Free_End_Connection.png";
                BattenInfo.VConnection.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Batten\\V_Connections.png";
                BattenInfo.Ridge.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Batten\\Ridge.png";
                BattenInfo.Nogging.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Batten\\Noging.png";
                BattenInfo.Nogging2.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Batten\\Noging.png";
                // VerticalNogging alone takes its icon from the regular host folder, for example
                // RoofFrame\ContinuousNoging.png, rather than the batten folder.
                BattenInfo.VerticalNogging.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "Frame\\ContinuousNoging.png";
                BattenInfo.Brace.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\" + fold + "_Batten\\Bracing.png";

                BattenInfo.CommonSettings.PreviewResourceImage = "BattenWallFrame";
                BattenInfo.Nogging.DisplayName = "Batten";
                // L, T and free-end connections move from BattenOpeningFrame to the BattenFreeEnd
                // preview. VConnection keeps BattenOpeningFrame.
                BattenInfo.LConnection.PreviewResourceImage = "BattenFreeEnd";
                BattenInfo.TConnection.PreviewResourceImage = "BattenFreeEnd";
                BattenInfo.FConnection.PreviewResourceImage = "BattenFreeEnd";

                BattenInfo.WallFraming.IsVisible = true;
                BattenInfo.LConnection.IsVisible = false;
                BattenInfo.FConnection.IsVisible = true;
                BattenInfo.Ridge.IsVisible = IsRidgeVisible(BattenInfo.Ct);
                BattenInfo.TConnection.IsVisible = false;
                // Non-wall batten trees hide Nogging2 and the L and T connections, even though
                // GetSidingInfo's flooring branch had shown Nogging2.
                BattenInfo.Nogging2.IsVisible = false;
                BattenInfo.VerticalNogging.IsVisible = true;
            }
            else
            {
                // Wall battens are presented as horizontal nailers. Both nogging nodes get
                // localized nailer captions, Nogging and CommonSettings get HorizontalNailer
                // icons, and VerticalNogging gets the Log secondary-nogging icon.
                BattenInfo.VerticalNogging.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\SecondaryNoging.png";
                BattenInfo.Nogging.DisplayName = FramingLocalizationUtils.GetString("globalCaptionHorizontalNailer");
                BattenInfo.Nogging2.DisplayName = FramingLocalizationUtils.GetString("globalCaptionHorizontalNailer2");
                BattenInfo.Nogging.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Noging.png";
                BattenInfo.Nogging.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\HorizontalNailer\\Noging.png";
                BattenInfo.CommonSettings.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\HorizontalNailer\\Noging.png";
                BattenInfo.Nogging2.ResourceImage = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Noging.png";
                BattenInfo.CommonSettings.PreviewResourceImage = "HorizontalNailerWallFrame";
                BattenInfo.LConnection.IsVisible = true;
                BattenInfo.FConnection.IsVisible = true;
                BattenInfo.Ridge.IsVisible = IsRidgeVisible(BattenInfo.Ct);

            }



            // Runs after both branches and replaces the siding or flooring caption GetSidingInfo
            // gave VerticalNogging.
            BattenInfo.VerticalNogging.DisplayName = FramingLocalizationUtils.GetString("globalCaptionVerticalNoggingTree");

            return BattenInfo;
        }

        /// <summary>
        /// Copies Ct, Ft and all twenty node references into TreeInfo; a null target is ignored.
        /// The nodes are shared, not cloned, so editing a node through either instance changes
        /// both, and the target's previous nodes are dropped.
        /// </summary>
        public void SetTo(TreeNodesInfoVM TreeInfo)
        {
            if (TreeInfo != null)
            {
                TreeInfo.Ct = this.Ct;
                TreeInfo.Ft = this.Ft;

                TreeInfo.CommonSettings = this.CommonSettings;
                TreeInfo.WallFraming = this.WallFraming;
                TreeInfo.WindowFraming = this.WindowFraming;
                TreeInfo.DoorFraming = this.DoorFraming;
                TreeInfo.OpeningFraming = this.OpeningFraming;

                TreeInfo.LConnection = this.LConnection;
                TreeInfo.TConnection = this.TConnection;
                TreeInfo.FConnection = this.FConnection;
                TreeInfo.VConnection = this.VConnection;

                TreeInfo.Ridge = this.Ridge;
                TreeInfo.Nogging = this.Nogging;
                TreeInfo.Nogging2 = this.Nogging2;
                TreeInfo.VerticalNogging = this.VerticalNogging;
                TreeInfo.Brace = this.Brace;
                TreeInfo.CutOpenings = this.CutOpenings;

                TreeInfo.HorAdditionalElements = this.HorAdditionalElements;
                TreeInfo.VerAdditionalElements = this.VerAdditionalElements;
                TreeInfo.VertHolesElements = this.VertHolesElements;
                TreeInfo.DetailsOnHorElements = this.DetailsOnHorElements;
                TreeInfo.DetailsOnStud = this.DetailsOnStud;
            }

        }

        /// <summary>
        /// Applies each node to the first tab whose TAG matches, through the private overload. Each
        /// lookup has its own try/catch, so one failure skips only that entry; this includes the
        /// ArgumentNullException FirstOrDefault throws for a null collection. A missing tab yields
        /// null, which the private overload ignores.
        /// </summary>
        internal void SetTo(ObservableCollectionEx<NameIRuleParameterProviderExtended> TreeTabs)
        {

            try
            {
                // Tab TAGs match the node property names, except VerHoleElements further down,
                // which maps to VertHolesElements. Only the first tab carrying a given TAG is
                // updated.
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "CommonSettings"), CommonSettings);
            }
            catch
            {
            }

            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "WallFraming"), WallFraming);
            }
            catch
            {
            }

            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "WindowFraming"), WindowFraming);
            }
            catch
            {
            }

            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "DoorFraming"), DoorFraming);
            }
            catch
            {
            }

            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "OpeningFraming"), OpeningFraming);
            }
            catch
            {
            }



            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "LConnection"), LConnection);
            }
            catch
            {
            }

            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "TConnection"), TConnection);
            }
            catch
            {
            }

            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "FConnection"), FConnection);
            }
            catch
            {
            }

            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "VConnection"), VConnection);
            }
            catch
            {
            }

            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Ridge"), Ridge);
            }
            catch
            {
            }

            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Nogging"), Nogging);
            }
            catch
            {
            }

            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Nogging2"), Nogging2);
            }
            catch
            {
            }

            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "VerticalNogging"), VerticalNogging);
            }
            catch
            {
            }


            try
            {
                // Tabs tagged Bridging and Bridging2 receive the Nogging and Nogging2 node data.
                // If a tree has both a Nogging and a Bridging tab, both end up with Nogging's
                // caption, icon and visibility.
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Bridging"), Nogging);
            }
            catch
            {
            }

            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Bridging2"), Nogging2);
            }
            catch
            {
            }

            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "CutOpenings"), CutOpenings);
            }
            catch
            {
            }

            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Brace"), Brace);
            }
            catch
            {
            }

            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "HorAdditionalElements"), HorAdditionalElements);
            }
            catch
            {
            }

            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "VerAdditionalElements"), VerAdditionalElements);
            }
            catch
            {
            }

            try
            {
                // The tab tag VerHoleElements must match the tab's TAG exactly; SetTabNames checks
                // the same string.
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "VerHoleElements"), VertHolesElements);
            }
            catch
            {
            }

            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "DetailsOnHorElements"), DetailsOnHorElements);
            }
            catch
            {
            }

            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "DetailsOnStud"), DetailsOnStud);
            }
            catch
            {
            }






        }

        /// <summary>
        /// Writes the node's DisplayName and icon path onto the tab. Visibility is copied only
        /// while OPEN_ALL_TREE is off; with it on, the tab keeps its current IsVisible. A null tab
        /// does nothing, and a null nodeInfo throws inside the try and is swallowed.
        /// </summary>
        private void SetTo(NameIRuleParameterProviderExtended realNode, TreeNodeInfoVM nodeInfo)
        {
            try
            {
                if (realNode != null)
                {
                    realNode.Name = nodeInfo.DisplayName;
                    realNode.ImageResourceName = nodeInfo.ResourceImage;
                    if (!GLOBAL_SETTINGS.OPEN_ALL_TREE)
                    {
                        realNode.IsVisible = nodeInfo.IsVisible;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Maps a tab tag and stud type to a preview key by joining a configuration prefix with a
        /// fixed suffix. Every branch of the switch returns, so the final line runs only when
        /// something in the try throws, such as a null WindowFraming or DoorFraming node.
        /// </summary>
        public string GetPreviewImage(string tag, StudType studType)
        {
            var imgPath = "";

            // The prefix comes from the ct field: VerticalSiding, Log for both WoodLog and Siding,
            // or Batten. For Wood it is empty on walls and Floor on every other host, roofs
            // included. Configuration types not listed leave it empty.
            switch (ct)
            {
                case Config.ConfigurationType.VerticalSiding:
                    imgPath = "VerticalSiding";
                    break;
                case Config.ConfigurationType.WoodLog:
                case Config.ConfigurationType.Siding:
                    imgPath = "Log";
                    break;
                case Config.ConfigurationType.Batting:
                    imgPath = "Batten";
                    break;
                case Config.ConfigurationType.Wood:
                    switch (Ft)
                    {
                        case FrameHostType.WallFrame:
                            break;
                        default:
                            imgPath = "Floor";
                            break;
                    }
                    break;
            }

            try
            {
                switch (tag)
                {
                    // The three opening tags share stud-type handling, and DoorFraming picks door
                    // keys where they exist. Example: Ct Batting, tag DoorFraming and KingStud
                    // give BattenDoorFraming_King_Studs. Ct Wood on a RoofFrame host, tag
                    // WindowFraming and HeaderStud give FloorWindowFraming_Header.
                    case "OpeningFraming":
                    case "WindowFraming":
                    case "DoorFraming":
                        switch (studType)
                        {
                            case StudType.KingStud:
                                if (tag != "DoorFraming")
                                    return imgPath + "WindowFraming_King_Studs";
                                else
                                    return imgPath + "DoorFraming_King_Studs";
                            // The sill always uses the window key, doors included.
                            case StudType.SillStud:
                                return imgPath + "WindowFraming_Sill";
                            case StudType.TrimmerStud:
                                if (tag != "DoorFraming")
                                    return imgPath + "WindowFraming_Trimmer_Studs";
                                else
                                    return imgPath + "DoorFraming_Trimmer_Studs";
                            case StudType.TopTrimmerStud:
                                if (tag != "DoorFraming")
                                    return imgPath + "WindowFraming_Top_Trimmer_Studs";
                                else
                                    return imgPath + "DoorFraming_Top_Trimmer_Studs";
                            // Doors have no bottom cripple or bottom trimmer key. Those cases
                            // break out and return the DoorFraming node's stored preview instead.
                            case StudType.BottomCripleStud:
                                if (tag != "DoorFraming")
                                    return imgPath + "WindowFraming_Bottom_Cripple_Studs";
                                break;
                            case StudType.TopCrippleStud:
                                if (tag != "DoorFraming")
                                    return imgPath + "WindowFraming_Top_Cripple_Studs";
                                else
                                    return imgPath + "DoorFraming_Top_Cripple_Studs";
                            case StudType.BottomTrimmerStud:
                                if (tag != "DoorFraming")
                                    return imgPath + "WindowFraming_Bottom_Trimmer_Studs";
                                break;
                            
                            case StudType.HeaderStud:
                            case StudType.TopSupportHeaderStud:
                                if (tag != "DoorFraming")
                                    return imgPath + "WindowFraming_Header";
                                else
                                    return imgPath + "DoorFraming_Header";
                            default:
                                break;
                        }

                        // Stud types without a key, and the door cases that break above, fall back
                        // to a node's stored preview key. OpeningFraming tags use the
                        // WindowFraming node here.
                        if (tag != "DoorFraming")
                            return this.WindowFraming.PreviewResourceImage;
                        else
                            return this.DoorFraming.PreviewResourceImage;
                    // Any other tag, including null, lands here and is decided by stud type alone,
                    // except for bottom plates and nogging.
                    default:
                        switch (studType)
                        {
                            case StudType.TopStud:
                                return imgPath + "WallFraming_Top_Plate";
                            case StudType.BottomStud:
                                // For bottom plates, the tag selects the variant. Bottom_Plate_Cut
                                // and Bottom_Plate__Not_Cut, with two underscores, map to their
                                // own keys, and anything else maps to the plain bottom-plate key.
                                switch (tag)
                                {
                                    case "Bottom_Plate_Cut":
                                        return imgPath + "WallFraming_Bottom_Plate_Cut";
                                    case "Bottom_Plate__Not_Cut":
                                        return imgPath + "WallFraming_Bottom_Plate__Not_Cut";
                                    default:
                                        return imgPath + "WallFraming_Bottom_Plate";
                                }
                            // Nogging studs use the tag itself as the suffix, so Ct WoodLog with
                            // tag Nogging gives LogNogging.
                            case StudType.NoggingStud:
                                return imgPath + tag;
                            case StudType.VerticalStud:
                                return imgPath + "WallFraming_Vertical_Stud";
                            // Opening stud types under a non-opening tag, WallEndFEnd and every
                            // unlisted type all get the prefix plus OpeningFrame, for example
                            // VerticalSidingOpeningFrame.
                            case StudType.KingStud:
                            case StudType.SillStud:
                            case StudType.TrimmerStud:
                            case StudType.TopTrimmerStud:
                            case StudType.BottomCripleStud:
                            case StudType.TopCrippleStud:
                            case StudType.BottomTrimmerStud:
                            case StudType.HeaderStud:
                            case StudType.TopSupportHeaderStud:
                            case StudType.WallEndFEnd:
                            default:
                                return imgPath + "OpeningFrame";
                        }
                }
            }
            catch
            {
            }

            return this.OpeningFraming.PreviewResourceImage;
        }

        /// <summary>
        /// Renames rule-parameter providers in each tab to captions from GetTabName, adding a
        /// nogging index suffix where one applies. Each tab has its own try/catch, so a failure
        /// stops the rest of that tab's providers but not other tabs. A null collection does
        /// nothing.
        /// </summary>
        public void SetTabNames(ObservableCollectionEx<NameIRuleParameterProviderExtended> treeTabs, StructuralMaterialType mt)
        {
            try
            {
                if (treeTabs != null)
                {
                    foreach (var item in treeTabs)
                    {
                        try
                        {
                            // Skips null entries and tabs without providers. The TAG test then
                            // excludes five tabs whose providers keep their names.
                            if (item?.RuleParamProvider != null)
                            {
                                if (item.TAG == "DetailsOnHorElements" || item.TAG == "VerHoleElements" || item.TAG == "DetailsOnStud" || item.TAG == "AdditionalDetails" || item.TAG == "HorAdditionalElements") continue;
                                foreach (var provider in item.RuleParamProvider)
                                {
                                    // Providers tagged CustomDisplayName are left alone entirely,
                                    // including any nested providers. CustomHeaderSill and the two
                                    // joined tags keep their own name, but their nested providers
                                    // are still renamed below.
                                    if (provider.TAG != "CustomDisplayName")
                                    {
                                        if (provider.TAG != "CustomHeaderSill" && provider.TAG != "JoinedOpeningBottomTrimmer" && provider.TAG != "JoinedTrimmerCustomType")
                                        {
                                            // GetTabName falls back to the provider's GroupName
                                            // when the stud type yields no name.
                                            var tabname = GetTabName(Ct, provider.TAG, provider.GroupName, provider.StudsType, mt);
                                            switch (provider)
                                            {
                                                // Nogging providers get a Roman-numeral suffix that
                                                // NoggingInfoVM derives from their Index. Nogging
                                                // blocks get their own index string, and all others
                                                // get the bare name.
                                                case NoggingInfoVM noggingProvider:
                                                    provider.DisplayName = tabname + NoggingInfoVM.GetRomanNumberFromIndexSkipFirst(noggingProvider.Index);
                                                    break;
                                                case NoggingBlockVm noggingBlockVm:
                                                    provider.DisplayName = tabname + noggingBlockVm.GetIndexString();
                                                    break;
                                                default:
                                                    provider.DisplayName = tabname;
                                                    break;
                                            }
                                        }


                                        switch (provider)
                                        {
                                            // Only double-tab opening providers are searched for
                                            // nested providers. Each rule parameter whose value is
                                            // an ObservableCollectionEx of
                                            // IRuleParameterExtendedProvider has its entries
                                            // renamed the same way, skipping nulls and the
                                            // CustomHeaderSill and CustomDisplayName tags. An
                                            // exception abandons only the remaining nested renames
                                            // for this provider.
                                            case DoubleTabOpeningRuleParameterProviderBase doubleTabsProvider:
                                            {
                                                try
                                                {
                                                    foreach (var parameter in doubleTabsProvider.RuleParameters)
                                                    {
                                                        if (parameter.ValueObject is ObservableCollectionEx<IRuleParameterExtendedProvider> parameterValue)
                                                        {
                                                            foreach (var extensionProvider in parameterValue)
                                                            {
                                                                if (extensionProvider != null)
                                                                {
                                                                    if (extensionProvider.TAG != "CustomHeaderSill" && extensionProvider.TAG != "CustomDisplayName")
                                                                    {
                                                                        var tabname2 = GetTabName(Ct, extensionProvider.TAG, extensionProvider.GroupName, extensionProvider.StudsType, mt);
                                                                        switch (extensionProvider)
                                                                        {
                                                                            case NoggingInfoVM noggingProvider:
                                                                                extensionProvider.DisplayName = tabname2 +
                                                                                                                NoggingInfoVM.GetRomanNumberFromIndexSkipFirst(
                                                                                                                    noggingProvider.Index);
                                                                                break;
                                                                            case NoggingBlockVm noggingBlockVm:
                                                                                extensionProvider.DisplayName = tabname2 + noggingBlockVm.GetIndexString();
                                                                                break;
                                                                            default:
                                                                                extensionProvider.DisplayName = tabname2;
                                                                                break;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }

                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Asks StudTypeUtilities for a name built from stud type, configuration, material and tab
        /// tag, and returns it when non-blank. An INVALID stud type, a null, empty or whitespace
        /// result, or any exception from the lookup returns defaultValue instead.
        /// </summary>
        private string GetTabName(Config.ConfigurationType ct, string tabTag, string defaultValue, StudType st, StructuralMaterialType mt)
        {
            try
            {
                if (st != StudType.INVALID)
                {
                    var result = StudTypeUtilities.GetEnumName(st, ct, mt, tabTag);
                    if (!string.IsNullOrWhiteSpace(result))
                    {
                        return result;
                    }
                }
            }
            catch
            {

            }

            return defaultValue;
        }
    }
}
