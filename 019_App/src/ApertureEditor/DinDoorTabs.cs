/*
 * Builds the editor tab pages for a DinDoor. GetControls creates a fresh set of five pages each
 * time it is called: geometry, frame, leaf, handle and sight window. Each page holds one control
 * bound to the same door, docked to fill and scaled by font. Some features are switched off for
 * this door type: the frame and platband settings and the sight window.
 */
namespace ApertureEditor;

using System;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Apertures.DinDoors;
using static Priteza.Framework.Get;
using Priteza.LevelEditor;

internal class DinDoorTabs : ApertureTabBuilderBase<DinDoor>
{
    public DinDoorTabs(DinDoor dinDoor)
    {
        // A door is required, because every control built in GetControls is bound to Aperture.
        if (dinDoor == null)
        {
            throw new ArgumentNullException(nameof(dinDoor));
        }

        Aperture = dinDoor;
    }

    #region ApertureControlFactory<DinDoor>

    public override ApertureTabPage[] GetControls()
    {
        var groupBoxGeometry = new ApertureTabPage {Text = LevelStrings.DOOR};
        var controlDimensions = new ApertureGeneralControl(Aperture)
        {
            Dock = DockStyle.Fill,
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F),
            AutoScaleMode = AutoScaleMode.Font,
        };
        // The door schematic turns on its frame width and both platband dimensions and uses the
        // DIN door image from the skin.
        controlDimensions.DoorSchematic.ShowFrameWidth = true;
        controlDimensions.DoorSchematic.ShowPlatbandThickness = true;
        controlDimensions.DoorSchematic.ShowPlatbandWidth = true;
        controlDimensions.DoorSchematic.SetSchematicImage(SkinManager.GetImageById(@"Apertures\DinDoorSchematic.png"));
        groupBoxGeometry.Controls.Add(controlDimensions);

        var groupBoxFrame = new ApertureTabPage {Text = LevelStrings.FRAME_CONTROL};
        var controlFrame = new DoorFrameControl(Aperture)
        {
            Dock = DockStyle.Fill,
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F),
            AutoScaleMode = AutoScaleMode.Font,
        };
        // Frame and platband settings are disabled for DIN doors, while the page itself is still
        // shown.
        controlFrame.FrameEnabled = false;
        controlFrame.PlatbandEnabled = false;
        groupBoxFrame.Controls.Add(controlFrame);

        var groupBoxLeaf = new ApertureTabPage {Text = LevelStrings.DOOR_LEAF_CONTROL};
        var controlLeaf = new DoorLeafEditor(Aperture)
        {
            Dock = DockStyle.Fill,
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F),
            AutoScaleMode = AutoScaleMode.Font,
        };
        groupBoxLeaf.Controls.Add(controlLeaf);

        var groupBoxHandle = new ApertureTabPage {Text = LevelStrings.HANDLE_CONTROL};
        var controlHandle = new HandleControl(Aperture)
        {
            Dock = DockStyle.Fill,
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F),
            AutoScaleMode = AutoScaleMode.Font,
        };
        groupBoxHandle.Controls.Add(controlHandle);

        var groupBoxSightWindow = new ApertureTabPage {Text = LevelStrings.SIGHT_WINDOW_CONTROL};
        var controlSightWindow = new SightWindowControl(Aperture)
        {
            Dock = DockStyle.Fill,
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F),
            AutoScaleMode = AutoScaleMode.Font,
        };
        // The sight window page is created but its control is disabled.
        controlSightWindow.IsEnabled = false;
        groupBoxSightWindow.Controls.Add(controlSightWindow);

        // Pages are returned in a fixed order: geometry, frame, leaf, handle, sight window.
        return new[] {groupBoxGeometry, groupBoxFrame, groupBoxLeaf, groupBoxHandle, groupBoxSightWindow};
    }

    #endregion
}
