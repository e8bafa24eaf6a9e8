/*
 * Resolves changes to a room object. Update dispatches on the change aspect to recompute location,
 * cut-outs in constructions and the object's own geometry, queueing a Refresh for each
 * construction its cut-out returns and raising the view-points event on create and remove. Objects
 * joined to it through connectors are reported with the same aspect, while it reports no rooms or
 * edges. Every call ends by clearing the object's Dimensions.
 */
using System;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Document;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI;

namespace Priteza.Framework.ObjectShells
{
    ///<summary>
    /// Represents Roomobject like a main object for resolving changes of this object
    /// </summary>
    public class RoomObjectShell : ObjectShell
    {
        ///<summary>
        /// Constructor for the class RoomObjectShell
        /// </summary>
        public RoomObjectShell(RoomObject roomObject)
        {
            if (roomObject == null)
            {
                throw new ArgumentNullException("roomObject");
            }

            this.RoomObject = roomObject;
        }

        public RoomObject RoomObject
        {
            get;
            private set;
        }

        /// <summary>
        /// Update object depended from main object by specific way
        /// </summary>
        /// <param name="aspect">aspect of changing object</param>

        public override void Update(ChangeAspect aspect)
        {
            switch (aspect)
            {
                case ChangeAspect.Translate:
                case ChangeAspect.Rotate:
                    this.RoomObject.InvalidateLocation();

                    // Only objects that cut their outline out of mural fillings have constructions
                    // to refresh after a move.
                    if (this.RoomObject.CutOutFillingInMurals)
                    {
                        var constructions = this.RoomObject.UpdateCutOut();

                        // When the moved object cuts no construction, the flag is switched off and
                        // the cut-out recomputed once more, and whatever constructions that second
                        // pass returns still get refreshed.
                        if (constructions.Count == 0)
                        {
                            this.RoomObject.CutOutFillingInMurals = false;
                            constructions = this.RoomObject.UpdateCutOut();
                        }

                        foreach (Construction construction in constructions)
                        {
                            ChangeManager.Invalidate(construction, ChangeAspect.Refresh);
                        }
                    }

                    break;

                // Refresh only runs UpdateEx; location and the base Update are left alone.
                case ChangeAspect.Refresh:
                {
                    this.RoomObject.UpdateEx();
                    break;
                }

                // Resize repeats the cut-out refresh without the empty-result fallback, then runs
                // the full Update after it.
                case ChangeAspect.Resize:
                    {
                        this.RoomObject.InvalidateLocation();

                        if (this.RoomObject.CutOutFillingInMurals)
                        {
                            var constructions = this.RoomObject.UpdateCutOut();

                            foreach (Construction construction in constructions)
                            {
                                ChangeManager.Invalidate(construction, ChangeAspect.Refresh);
                            }
                        }

                        this.RoomObject.Update();
                        break;
                    }

                // A new object gets both update passes before the view points are told to refresh.
                case ChangeAspect.Create:
                    {
                        this.RoomObject.Update();
                        this.RoomObject.UpdateEx();
                        Priteza.Framework.Get.DocumentManager.PerformUpdateViewPointsEvent();
                        break;
                    }

                case ChangeAspect.Remove:
                    {
                        Priteza.Framework.Get.DocumentManager.PerformUpdateViewPointsEvent();
                        break;
                    }

                // Selection changes nothing on the object, though Dimensions is still cleared
                // below.
                case ChangeAspect.Select: break;
                // Any other aspect invalidates location and runs Update, without touching
                // cut-outs.
                default:
                    {
                        this.RoomObject.InvalidateLocation();
                        this.RoomObject.Update();
                        break;
                    }
            }

            // Compares by ChangeAspect's declared order: only aspects declared after Transform
            // reset the room-mode view dimensions.
            if (aspect > ChangeAspect.Transform)
            {
                DraftElementManager.ResetViewDimensions(WorkModeCategory.Room);
            }

            this.RoomObject.Dimensions = null;
        }

        internal override ChangedObjectList GetSimilarObjects(ChangeAspect aspect)
        {
            ChangedObjectList list = new ChangedObjectList();

            // Each connected element is queued with the aspect this object received.
            foreach (RoomElement item in ConnectorUtil.GetConnectedElements(this.RoomObject))
            {
                list.Add(item, aspect);
            }

            return list;
        }

        internal override RoomCollection GetSimilarRoomsCore(ChangeAspect aspect)
        {
            return new RoomCollection();
        }

        public override int GetUpdatePriority()
        {
            return 4;
        }

        /// <summary>
        /// The name is picked in order: the object's own name, the impact label for impacts, then
        /// brand and series, and finally the room-object label with the ID.
        /// </summary>
        public override string GetName()
        {
            if (!(String.IsNullOrEmpty(this.RoomObject.Name)))
            {
                return this.RoomObject.Name;
            }
            String name = String.Empty;
            if (this.RoomObject is Priteza.Datamodel.Architect.Impacts.Impact)
            {
                name = FrameworkStrings.IMPACT;
                return name;
            }
            // A sanitary object with an empty brand adds nothing here.
            if (this.RoomObject.SanitaryObject != null && this.RoomObject.SanitaryObject.BrandName != String.Empty)
            {
                name += this.RoomObject.SanitaryObject.BrandName;
            }            
            // A series of "Undefined" is skipped; with no brand the result starts with the
            // separator, e.g. an empty brand and series "S" give " / S".
            if (!String.IsNullOrEmpty(this.RoomObject.Series) && this.RoomObject.Series != "Undefined")
            {
                name = name + " / " + this.RoomObject.Series;
            }
            // Example: brand "B" with series "Undefined" gives "B"; with neither, the result is
            // the room-object label followed by the ID.
            if (name == String.Empty)
            {
                name = name + FrameworkStrings.ROOM_OBJECT + this.RoomObject.ID;
            }

            return name;
        }
        

        public override Priteza.Datamodel.Document.Document Document
        {
            get { return this.RoomObject.Document; }
        }

        public override EdgeCollection GetDependEdges(ChangeAspect aspect)
        {
            return new EdgeCollection();
        }
    }
}
