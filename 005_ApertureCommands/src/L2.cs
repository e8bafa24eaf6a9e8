/*
 * Undo steps for lighting and a wall knot swap. Most classes here act only in DoUndo: they remove
 * or re-add a lighting mode, light settings, sun settings, auto-created lights or one placed
 * light, and they announce each change to ChangeManager. LightPlacementCommand stores a light and
 * its container for an IndexedCommand. ReplaceWallKnotCommand moves walls from one knot to another
 * when it runs, and returns the command that moves them back.
 */
using Priteza.Framework.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Priteza.Framework;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using CommonClasses;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.GroupObjects;
using System.Windows;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework.UI;
using Priteza.Framework.DraftElements;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Geom3D;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza_SD = System.Drawing;

namespace ApertureCommands
{
    /// <summary>
    ///   Команда вставки елемента
    /// </summary>
    internal class RemoveLightingModeCommand : UndoCommand
    {

        #region Constructors
        /// <summary>
        /// lights and settings are parallel: settings[i] is the entry held by lights[i], and
        /// settings must be at least as long as lights; sunSettings may be null.
        /// </summary>
        public RemoveLightingModeCommand(Command parent, Priteza.Datamodel.Document.Document document, LightingMode mode, List<Light> lights, List<LightSettings> settings, SunSettings sunSettings)
            : base(parent)
        {
            LightingMode = mode;
            Document = document;
            Lights = lights;
            LightSettings = settings;
            SunSettings = sunSettings;
        }
        #endregion

        #region Properties

        protected LightingMode LightingMode { get; private set; }
        #region Fields
        protected Priteza.Datamodel.Document.Document Document { get; private set; }
        protected List<Light> Lights { get; private set; }

        protected List<LightSettings> LightSettings { get; private set; }
        protected SunSettings SunSettings { get; private set; }
        #endregion

        #endregion

        #region Command implementation
        /// <summary>
        /// Undo takes the mode out of the document first and then takes each paired settings entry
        /// off its light; no change notice is sent.
        /// </summary>
        protected override void DoUndo()
        {
            Document.LightingModes.Remove(LightingMode);
            // For example, with two lights, the first light loses settings[0] and the second loses
            // settings[1].
            for (int i = 0; i < Lights.Count; i++)
                Lights[i].LightSettings.Remove(LightSettings[i]);
            // Sun settings are removed only when some were captured.
            if (SunSettings != null)
                Document.Sun.Settings.Remove(SunSettings);

        }
        #endregion
    }
    internal class RemoveLightSettingsCommand2 : UndoCommand
    {
        public RemoveLightSettingsCommand2(Command parent, Light light, LightSettings settings)
            : base(parent)
        {
            Light = light;
            LightSettings = settings;
        }
        #region Fields
        protected Light Light { get; set; }
        protected LightSettings LightSettings { get; set; }

        #endregion

        #region Command implementation
        /// <summary>
        /// Undo takes the settings off the light, then invalidates the light itself before sending
        /// the LigtSet notice.
        /// </summary>
        protected override void DoUndo()
        {
            Light.LightSettings.Remove(LightSettings);

            Light.Invalidate();
            ChangeManager.Invalidate(Light, ChangeAspect.LigtSet);
        }
        #endregion
    }
    internal class AddLightSettingsCommand : UndoCommand
    {

        #region Constructors
        public AddLightSettingsCommand(Command parent, Light light, LightSettings settings)
            : base(parent)
        {
            Light = light;
            LightSettings = settings;
        }
        #endregion

        #region Fields
        protected Light Light { get; set; }
        protected LightSettings LightSettings { get; set; }

        #endregion

        #region Command implementation
        /// <summary>
        /// Undo puts the settings back on the light and invalidates it.
        /// </summary>
        protected override void DoUndo()
        {
            Light.LightSettings.Add(LightSettings);

            Light.Invalidate();
            ChangeManager.Invalidate(Get.CurLight, ChangeAspect.LigtSet);
        }
        #endregion
    }
    internal class RemoveAutoCreatedLightsCommand : UndoCommand
    {
        public RemoveAutoCreatedLightsCommand(Command parent)
            : base(parent)
        {
        }
        #region Command implementation
        protected override void DoUndo()
        {
            Priteza.Datamodel.Document.Document doc = Get.Document;

            // Only non-system lights flagged AutoCreated are removed, and each one is announced as
            // Deleted.
            foreach (Light l in LightCommands.GetNonSystemLights(doc))
            {
                if (l.AutoCreated)
                {
                    doc.Lights.Remove(l);
                    ChangeManager.Invalidate(l, ChangeAspect.Deleted);
                }
            }

        }
        #endregion
    }

    internal class RemoveSunSettingsCommand2 : UndoCommand
    {

        #region Constructors
        public RemoveSunSettingsCommand2(Command parent, Sun sun, SunSettings settings)
            : base(parent)
        {
            Sun = sun;
            Settings = settings;

        }
        #endregion

        #region Fields
        protected Sun Sun { get; set; }
        protected SunSettings Settings { get; set; }

        #endregion

        #region Command implementation
        /// <summary>
        /// Undo takes the settings off the sun and sends the SunSet notice.
        /// </summary>
        protected override void DoUndo()
        {
            Sun.Settings.Remove(Settings);

            ChangeManager.Invalidate(Sun, ChangeAspect.SunSet);
        }
        #endregion
    }
    internal class AddSunSettingsCommand : UndoCommand
    {

        #region Constructors
        public AddSunSettingsCommand(Command parent, Sun sun, SunSettings settings)
            : base(parent)
        {
            Sun = sun;
            Settings = settings;

        }
        #endregion

        #region Fields
        protected Sun Sun { get; set; }
        protected SunSettings Settings { get; set; }

        #endregion

        #region Command implementation
        /// <summary>
        /// Undo puts the settings back on the sun and sends the SunSet notice.
        /// </summary>
        protected override void DoUndo()
        {
            Sun.Settings.Add(Settings);

            ChangeManager.Invalidate(Sun, ChangeAspect.SunSet);

        }
        #endregion
    }
    /// <summary>
    ///   Команда вставки елемента
    /// </summary>
    public class RemoveLightCommand2 : UndoCommand
    {
        #region Fields
        Light changedLight;
        Light selectedLight;
        #endregion

        #region Properties
        Light PreChanged { get { return changedLight; } }
        Light PreSelected { get { return selectedLight; } }
        #endregion
        #region Constructors
        public RemoveLightCommand2(Command parent, Light previous, Light inserted)
            : base(parent)
        {
            // previous is the light to select again after undo, and inserted is the light that
            // undo removes.
            selectedLight = previous;
            changedLight = inserted;
        }
        #endregion

        #region Command implementation

        /// <summary>
        ///   Відмінити вставку
        /// </summary>
        protected override void DoUndo()
        {

            // The light leaves the document's list first and then its container; a container left
            // with no lights is removed from the document as well.
            Get.Document.Lights.Remove(PreChanged);
            LightContainer lc = PreChanged.Container;
            if (lc != null)
            {
                lc.RemoveLight(PreChanged);
                if (lc.LightsCount == 0)
                    Get.Document.LightContainers.Remove(lc);
            }
            ChangeManager.Invalidate(PreChanged, ChangeAspect.Deleted);
            // The earlier light becomes current again only when there was one.
            if (PreSelected != null)
                Get.CurLight = PreSelected;
        }
        #endregion
    }
    /// <summary>
    ///   Команда вставки елемента
    /// </summary>
    public class LightPlacementCommand : IndexedCommand
    {

        #region Constructors
        /// <summary>
        ///   Ініціалізує елемент команди вставки елемента
        /// </summary>
        public LightPlacementCommand(Command parent, Light light, int index, bool flag, LightContainer lightContainer)
            : base(parent, index, flag)
        {
            // A null light throws at once; index and flag go to the IndexedCommand base.
            if (light == null)
                throw new ArgumentNullException("draftElement");
            placedLight= light;
            container= lightContainer;
        }
        #endregion

        #region Properties
        private Light LightExtended { get { return placedLight; } }
        #endregion

        #region Fields
        Light placedLight;
        LightContainer container;
        #endregion
    }
    internal class ReplaceWallKnotCommand : UndoCommand
    {

        #region Constructors
        /// <summary>
        /// knot is replaced by replacement on level; keptWalls stay on knot, and walls is stored as
        /// otherWalls.
        /// </summary>
        public ReplaceWallKnotCommand(Command parent, Level knotLevel, WallKnot knot, WallKnot replacement, ArrayList keptWalls, ArrayList walls)
            : base(parent)
        {
            level= knotLevel;
            oldKnot= knot;
            newKnot= replacement;
            wallsToKeep= keptWalls;
            otherWalls= walls;
        }
        #endregion

        #region Fields
        Level level;
        WallKnot oldKnot;
        WallKnot newKnot;
        ArrayList wallsToKeep;
        ArrayList otherWalls;
        #endregion

        #region Command implementation
        /// <summary>
        ///   Виконати команду
        /// </summary>
        /// <returns>Результат</returns>
        protected override Command DoCommand()
        {
            // The old knot's walls are copied before any end is reassigned, so the loop walks a
            // fixed list.
            ArrayList walls = new ArrayList(oldKnot.Walls);
            WallKnot nk = newKnot;
            // The walls the new knot already holds stay on it when this step is reversed.
            ArrayList kept = new ArrayList(nk.Walls);
            foreach (Wall w in walls)
            {
                // Walls in wallsToKeep stay on the old knot. For the others, the start is checked
                // first and only one end moves: a wall whose start is the old knot gets the new
                // knot as its start and keeps its end.
                if (!wallsToKeep.Contains(w))
                    if (w.StartKnot == oldKnot)
                        w.StartKnot = nk;
                    else if (w.EndKnot == oldKnot)
                        w.EndKnot = nk;
            }
            
            // The new knot is added to the level and selected after the walls are moved, so it is
            // selected once it holds those walls; an old knot left without walls leaves the level.
            if (!level.Knots.Contains(nk))
                level.Knots.Add(nk);
            level.Knots.Select(nk);
            if (oldKnot.IsEmpty())
                level.Knots.Remove(oldKnot);
            // The reverse step moves the walls back onto the old knot (redo of a knot merge).
            return new ReplaceWallKnotCommand(null, level, nk, oldKnot, kept, walls);
        }
        #endregion
    }
}
