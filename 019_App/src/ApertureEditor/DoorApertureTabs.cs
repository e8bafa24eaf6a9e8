/*
 * Builds the five tab pages for editing a door aperture, each holding one editor control bound to
 * the DoorAperture given to the constructor. GetControls creates new pages and controls on every
 * call, so the door is the shared state and the controls are not. Each control fills its page and
 * scales by font from a 6 by 13 base.
 */
using System;

using System.Windows.Forms;
using Priteza.Datamodel.Architect.Apertures;

namespace ApertureEditor
{
	internal class DoorApertureTabs : ApertureTabBuilderBase<DoorAperture>
	{
		public DoorApertureTabs(DoorAperture door)
		{
			// A null door is rejected here, so every control that GetControls builds gets a real
			// aperture.
			if (door == null)
				throw new ArgumentNullException("door");

			this.Aperture = door;
		}

		public override ApertureTabPage[] GetControls()
		{
			ApertureTabPage doorPage = new ApertureTabPage
			{
				Text = Priteza.LevelEditor.LevelStrings.DOOR
			};
			ApertureGeneralControl generalControl = new ApertureGeneralControl(this.Aperture)
			{
				Dock = DockStyle.Fill,
				AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F),
				AutoScaleMode = AutoScaleMode.Font
			};
			// Hidden doors keep the general control's schematic as it comes. Other doors get the
			// leaf-width display turned on and the standard door schematic image from the skin
			// manager.
			if (!(this.Aperture is Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.HiddenDoor))
			{
				generalControl.DoorSchematic.ShowDoorleafWidth = true;
				generalControl.DoorSchematic.IsDoorLeafWidthShown = true;
				generalControl.DoorSchematic.SetSchematicImage(Priteza.Framework.Get.SkinManager.GetImageById("Apertures\\StandardDoorSchematic.png"));
			}
			doorPage.Controls.Add(generalControl);

			ApertureTabPage framePage = new ApertureTabPage
			{
				Text = Priteza.LevelEditor.LevelStrings.FRAME_CONTROL
			};
			DoorFrameControl frameControl = new DoorFrameControl(this.Aperture)
			{
				Dock = DockStyle.Fill,
				AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F),
				AutoScaleMode = AutoScaleMode.Font
			};
			framePage.Controls.Add(frameControl);

			ApertureTabPage leafPage = new ApertureTabPage
			{
				Text = Priteza.LevelEditor.LevelStrings.DOOR_LEAF_CONTROL
			};
			DoorLeafEditor leafEditor = new DoorLeafEditor(this.Aperture)
			{
				Dock = DockStyle.Fill,
				AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F),
				AutoScaleMode = AutoScaleMode.Font
			};
			leafPage.Controls.Add(leafEditor);

			ApertureTabPage handlePage = new ApertureTabPage
			{
				Text = Priteza.LevelEditor.LevelStrings.HANDLE_CONTROL
			};
			HandleControl handleControl = new HandleControl(this.Aperture)
			{
				Dock = DockStyle.Fill,
				AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F),
				AutoScaleMode = AutoScaleMode.Font
			};
			handlePage.Controls.Add(handleControl);

			ApertureTabPage sightWindowPage = new ApertureTabPage
			{
				Text = Priteza.LevelEditor.LevelStrings.SIGHT_WINDOW_CONTROL
			};
			SightWindowControl sightWindowControl = new SightWindowControl(this.Aperture)
			{
				Dock = DockStyle.Fill,
				AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F),
				AutoScaleMode = AutoScaleMode.Font
			};
			sightWindowPage.Controls.Add(sightWindowControl);

			// The pages are returned in this order: door, frame, leaf, handle, sight window.
			ApertureTabPage[] pages = { doorPage, framePage, leafPage, handlePage, sightWindowPage };

			return pages;
		}
	}
}
