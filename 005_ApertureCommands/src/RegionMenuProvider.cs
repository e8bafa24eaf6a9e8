/*
 * Builds the region editing menus. The primary group opens with copy and paste entries chosen by
 * the work mode, followed by continuous-image, transformation, border, DXF, 3D view, tiling and
 * basket groups. Whether the border and basket entries appear depends on the current region and on
 * whether any selection basket exists. The secondary group holds texture and tile property
 * entries, plus a composition settings entry in developers mode.
 */
using DralaVan;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public class RegionMenuProvider : DefaultMenuProvider
    {
        protected override EntryGroup BuildPrimaryMenu(ViewModes mode)
        {
            EntryGroup depthLeaf = new EntryGroup();

            depthLeaf.Add(RegionEditMenu());
            EntryGroup _imageMenu = new EntryGroup(CommandsStrings.CREATE_CONTINUOUS_IMAGE);
            _imageMenu.Add(new FollowTileHorizontallyAction());
            _imageMenu.Add(new FollowTileVerticallyAction());
            depthLeaf.Add(_imageMenu);
            depthLeaf.Add(ObjectTransformationMenu());

            // && binds before ||, so the border menu is left out when the current region is an
            // IBorder, or is a TiledRegion whose parent is an IBorder. With no current region both
            // tests are false and the border menu is added.
            if (!(Get.CurRegion is TiledRegion && Get.CurRegion.ParentRegion is IBorder || Get.CurRegion is IBorder))
            {
                depthLeaf.Add(BorderMenu());
            }
            depthLeaf.Add(new EntryGroup() {
                                                new ExportDxfCommand(),
                                                new ImportDxfCommand()
                                            });
            depthLeaf.Add(new EntryGroup() { new ShowRegionIn3DAction() });
            depthLeaf.Add(TilingMenu());
            // With at least one basket, the grouped basket commands are shown. With none, each
            // basket command is created with a null argument instead.
            if (SelectionBasketManager.Instance.AllBaskets.Count > 0)
            {
                depthLeaf.Add(new EntryGroup() {
                                                    new TileBasketCommandGroup(),
                                                    new SurfaceTilesBasketCommandGroup()
                                                });
                depthLeaf.Add(new EntryGroup() { new RegionMaterialBasketCommandGroup() });
            }
            else
            {
                depthLeaf.Add(new EntryGroup() {
                                                    new TileBasketCommand(null),
                                                    new AddSurfaceTilesToBasketCommand(null)
                                                });
                depthLeaf.Add(new EntryGroup() { new RegionMaterialBasketCommand(null) });
            }
            return depthLeaf;
        }
        private static EntryGroup RegionEditMenu()
        {
            EntryGroup depthLeaf = new EntryGroup();
            WorkModes mode = Get.UIManager.WorkMode;
            // VibroAcoustic and CellulAir get copy and paste modes for tiling schemas and
            // materials. Every other work mode gets plain region copy and paste. Tile edit, delete
            // and wall face follow in every mode.
            switch (mode)
            {
                case WorkModes.VibroAcoustic:
                case WorkModes.CellulAir:
                    depthLeaf.Add(new CopyTilingSchemaAction());
                    depthLeaf.Add(new CopyTexturedRegionMaterialAction());
                    depthLeaf.Add(new PasteTilingSchemaModeAction());
                    depthLeaf.Add(new PasteMaterialModeAction());
                    break;
                default:
                    depthLeaf.Add(new CopyRegionsCommand());
                    depthLeaf.Add(new PasteCommand2());
                    break;
            }
            depthLeaf.Add(new TileEditCommand());
            depthLeaf.Add(new DeleteRegionCommand());
            depthLeaf.Add(new WallFaceCommand());
            return depthLeaf;
        }
        private static EntryGroup ObjectTransformationMenu()
        {
            EntryGroup _aggregatedArrayItem = new EntryGroup() { new EditWallTileBoardAction(), new SwitchEditingModeCommand() };
            // The rotate and scale submenu is added only when no region is selected, that is when
            // Count is 0.
            if (RegionCommands.GetSelectedRegions().Count < 1)
            {
                _aggregatedArrayItem.Add(TransformationMenu());
            }
            _aggregatedArrayItem.Add(new RegionTypeCheckCommand());
            // One heading holds two ChangeRegionTypeAction entries, one for Electrical and one for
            // Plumbing.
            EntryGroup _aggregatedMenu = new EntryGroup(Priteza.Framework.FrameworkStrings.CONVERT_TO_TECHNICAL, MenuIcons.GetIcon("\\Menu\\technicalRegions.ico"));
            _aggregatedMenu.Add(new ChangeRegionTypeAction(Priteza.Framework.FrameworkStrings.ELECTRICAL, TechnicalRegionTypes.Electrical));
            _aggregatedMenu.Add(new ChangeRegionTypeAction(Priteza.Framework.FrameworkStrings.PLUMBING, TechnicalRegionTypes.Plumbing));
            _aggregatedArrayItem.Add(_aggregatedMenu);
            _aggregatedArrayItem.Add(new EnableOnSelectionAction());
            _aggregatedArrayItem.Add(new UnjoinSurfaceCommand());
            return _aggregatedArrayItem;
        }
        private static EntryGroup BorderMenu()
        {
            return new EntryGroup()
            {
                BorderSpaceMenu(),
                new RegionRemovalCommand(),
                new RegionInsertCommand()
            };
        }
        private static EntryGroup BorderSpaceMenu()
        {
            // Built with a null icon, unlike the submenus that load an .ico file.
            return new EntryGroup(CommandsStrings.ALIGN_TO_CENTER, null)
            {
                new SelectionApplyCommand(),
                new SelectionApplyAltCommand()
            };
        }
        private static EntryGroup ScaleMenu()
        {
            return new EntryGroup()
            {
                new SimpleToolCommand(),
                new SimpleToolAltCommand()
            };
        }
        private static EntryGroup RotationMenu()
        {
            return new EntryGroup()
            {
                new RotateHalfTurnCommand(),
                new RotateRightCommand(),
                new RotateLeftCommand(),
                new RotateByAngleCommand()
            };
        }
        private static EntryGroup TransformationMenu()
        {
            return new EntryGroup(CommandsStrings.TRANSFORMATION, null)
            {
                RotationMenu(),
                ScaleMenu()
            };
        }
        private static EntryGroup TilingMenu()
        {
            return new EntryGroup()
            {
                new ApplyTextureCommand(),
                new TileParquetCommand(),
                new TilePlaceCommand(),
                new ModuleTilePlaceAction(),
                new WallTileBoardPlaceAction(),
                new ParquetTileCommand(),
                new TexturedMaterialCommand(),
                new TileBrowserAction(null, default(RegionAllocationTypes))
            };
        }
        protected override EntryGroup BuildSecondaryMenu(ViewModes mode)
        {
            return TextureMenu();
        }
        private static EntryGroup TextureMenu()
        {
            EntryGroup depthLeaf = new EntryGroup();
            depthLeaf.Add(new ShowTileRegionCommand());
            depthLeaf.Add(new TexturedRegionEditCommand());
            depthLeaf.Add(new ShowTilePropertiesDialogAction());

            // The tiling composition settings entry appears only while the current user settings
            // have DevelopersMode set.
            if (Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
            {
                depthLeaf.Add(new ShowTilingCompositionSettingsAction());
            }
            return depthLeaf;
        }
    }
}
