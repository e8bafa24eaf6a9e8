/*
 * Commands that step the current-aperture selection forward or backward through the level's
 * aperture list, and that remove apertures. The selection commands skip guide apertures and stop
 * if they wrap back to the start. Each returns a compound command that restores the previous
 * current aperture and refreshes placement. RemoveApertureCommand removes a given aperture, or
 * else the current one together with the other selected apertures. Each removal collects the
 * related portal light, edges, dependent window sill mural and room object, detaches connectors
 * and owner, and inserts an AttachApertureCommand that restores owner, level and connectors on
 * undo.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Util;


namespace ApertureCommands
{
    class SelectNextApertureCommand : ApertureCommand
    {
        public SelectNextApertureCommand(string _trimmedName) : base(_trimmedName)
        {
            // Marked not considerable, as selection changes only.
            base.Considerable = false;
        }

        protected override Command DoCommand()
        {
            Aperture currentAperture = CurrentLevel.CurrentAperture;
            if (currentAperture == null)
            {
                return Command.DoNothing;
            }

            Aperture nextAperture = CurrentLevel.Apertures.Next(currentAperture) as Aperture;

            // Guides are skipped. Wrapping back to the start stops the walk and reselects the same
            // aperture, while a null result ends it and leaves no current aperture.
            while (nextAperture != null && nextAperture.Type == ApertureTypes.Guide)
            {
                nextAperture = CurrentLevel.Apertures.Next(nextAperture) as Aperture;

                if (nextAperture == currentAperture) break;
            }

            CurrentLevel.CurrentAperture = nextAperture;
            CurrentLevel.SetParentObjectAsCurrent(CurrentLevel.CurrentAperture);

            var cCommand = new UndoCumulativeCommand(this);

            // Undo restores the aperture that was current before the step.
            cCommand.Insert(new SetCurrentApertureCommand(
                this,
                CurrentLevel,
                currentAperture,
                true));

            cCommand.Insert(PlacementCommand.CreatePlacementCommand());

            return cCommand;
        }
    }

    class SelectPreviousApertureCommand : ApertureCommand
    {
        public SelectPreviousApertureCommand(string _trimmedName) : base(_trimmedName)
        {
            base.Considerable = false;
        }

        protected override Command DoCommand()
        {
            Aperture currentAperture = CurrentLevel.CurrentAperture;
            if (currentAperture == null)
            {
                return Command.DoNothing;
            }

            Aperture nextAperture = CurrentLevel.Apertures.Prev(currentAperture) as Aperture;

            // Same skipping rule as the forward walk, using Prev.
            while (nextAperture != null && nextAperture.Type == ApertureTypes.Guide)
            {
                nextAperture = CurrentLevel.Apertures.Prev(nextAperture) as Aperture;

                if (nextAperture == currentAperture) break;
            }

            CurrentLevel.CurrentAperture = nextAperture;
            CurrentLevel.SetParentObjectAsCurrent(CurrentLevel.CurrentAperture);

            var cCommand = new UndoCumulativeCommand(this);

            cCommand.Insert(new SetCurrentApertureCommand(
                this,
                CurrentLevel,
                currentAperture,
                true));

            cCommand.Insert(PlacementCommand.CreatePlacementCommand());

            return cCommand;
        }
    }

    class RemoveApertureCommand : ApertureCommand
    {
        /// <summary>
        /// Set only by the internal constructor; when null, the level's current aperture and
        /// selection are used.
        /// </summary>
        private readonly Aperture aperture;

        public RemoveApertureCommand(string _trimmedName) : base(_trimmedName)
        {
        }

        internal RemoveApertureCommand(Aperture aperture) : base(CommandsStrings.REMOVE_APERTURE)
        {
            this.aperture = aperture;
        }

        protected override Command DoCommand()
        {
            Aperture      result = aperture;
            UndoCumulativeCommand ret = new UndoCumulativeCommand(this);

            // An explicitly given aperture is removed alone, without consulting the selection.
            if (result == null)
            {
                result = CurrentLevel.CurrentAperture;
            }
            else
            {
                RemoveAperture(result, ret);
                return ret;
            }

            // With several selected, the current aperture is moved to the end so it is removed
            // last: selection A, B, C with current B is removed as A, C, B. It is appended even if
            // it was not selected.
            if (CurrentLevel.Apertures.Selected.Count > 1)
            {
                var temp = new List<Aperture>(CurrentLevel.Apertures.Selected);
                var tempIndex = temp.IndexOf(result);
                if (tempIndex != -1)
                    temp.RemoveAt(tempIndex);

                temp.Add(result);
                foreach (var vArg in temp)
                {
                    RemoveAperture(vArg, ret);
                }
                // The selection command is appended with Add, after the removal steps inserted
                // above.
                ret.Add(new ApertureSelectCommand2(temp));
            }
            else
            {
                RemoveAperture(result, ret);
            }

            return ret;
        }

        protected Command RemoveAperture(Aperture ap, UndoCumulativeCommand cCommand)
        {
            // A null aperture leaves the compound command untouched.
            if (ap == null)
                return Command.DoNothing;

            // Owner, level, window sill and room object are read first because SetOwner(null) and
            // the removals below would lose them, and the attach command needs them.
            IAperturable oldAppertOwner = ap.Owner;
            Level        oldLevel = ap.Level;
            WindowSillMural prevMural = ApertureTypeHelper.IsWindow(ap.Type) ? Priteza.Framework.ObjectShells.ConstructionShell.GetDependentWidowSill(ap) : null;
            RoomObject     tempObj = ToRoomObject(ap);

            ap.UpdateHorizontalApertureFaceIndexes();

            if (ap.Document != null)
            {
                // Only the first portal light that references this aperture is removed.
                foreach (Priteza.Datamodel.Architect.Lights.Light light in ap.Document.Lights)
                {
                    if (light is PortalLight && ((PortalLight)light).Aperture == ap)
                    {
                        cCommand.Insert(new RemoveLightCommand(light).Perform());
                        break;
                    }
                }
            }

            cCommand.Insert(PlacementCommand.CreateRemoveEdgesCommand(ap));

            if (prevMural != null)
            {
                cCommand.Insert(new RemoveMuralCommand(prevMural).Perform());
            }

            if (tempObj != null)
            {
                cCommand.Insert(new RemoveRoomObjectCommand(tempObj).Perform());
            }

            // Both halves' connectors are saved and cleared, so the attach command can reconnect
            // them on undo.
            Priteza.Datamodel.Architect.Connectors.AbstractConnector nearffc = null, nearbfc = null;

            if (ap.FrontHalf != null)
            {
                nearffc = ap.FrontHalf.Connector;
                ap.FrontHalf.Connector = null;
            }

            if (ap.BackHalf != null)
            {
                nearbfc = ap.BackHalf.Connector;
                ap.BackHalf.Connector = null;
            }

            ap.SetOwner(null as IAperturable);

            ChangeManager.Invalidate(ap, ChangeAspect.Disassembly);
            ChangeManager.Invalidate(oldAppertOwner, ChangeAspect.Stacking);

            // Parsed as (front half with a face) or (back half with a face); a forced disconnect
            // runs only if either half still has a face.
            if (ap.FrontHalf != null && ap.FrontHalf.Face != null || ap.BackHalf != null && ap.BackHalf.Face != null)
            {
                ap.ForcedDisconnect();
            }

            cCommand.Insert(new AttachApertureCommand(this, oldLevel, oldAppertOwner, ap, nearffc, nearbfc));

            return cCommand;
        }
    }
}
