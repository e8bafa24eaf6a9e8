/*
 * Replaces every light in the document with copies of a given collection, reattaching copies to
 * the matching room object, edge profile or aperture of the current room or level. It snapshots
 * the current lights first and returns a new instance over that snapshot, so undo runs the same
 * copy back. Afterwards light containers are rebuilt by remapping the source containers through a
 * map from each source light to its copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework;
using Priteza.Datamodel.Document.Variations;
using Priteza.Framework.Command;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D.Objects3d;

namespace ApertureCommands
{
  internal sealed class CopyLightsCommand : Command
  {
    private readonly Dictionary<DeepCloneable, DeepCloneable> copyCloneableStack;

    public CopyLightsCommand(LightCollection lights, Dictionary<DeepCloneable, DeepCloneable> copyCloneableStack)
      : base("!")
    {
      if (lights == null)
        throw new ArgumentNullException("lights");

      Lights = lights;
      this.copyCloneableStack = copyCloneableStack;
    }

    private LightCollection Lights { get; set; }

    protected override Command DoCommand()
    {
      if (Get.Document == null)
        return DoNothing;

      var lights = new LightCollection(Get.Document.Lights);

      TimeProfiler.Start("remove the lights except RoomObject's lights ");
      // The decrement and increment cancel, so the index stays zero and each pass removes and
      // invalidates the first light until the collection is empty.
      for (int index = 0; index < Get.Document.Lights.Count; index--, index++)
      {
        var light = Get.Document.Lights[index];
        Get.Document.Lights.RemoveAt(index);
        ChangeManager.Invalidate(light, ChangeAspect.Basic | ChangeAspect.Container);
      }
      TimeProfiler.End();

      TimeProfiler.Start("iterate through lights");
      // Containers are gathered from the source lights before copying, for the remap below.
      var containerList = ContainerListFromLightCollection(Lights);
      var lightReplacements = new Dictionary<Light, Light>(); 
      foreach(var light in Lights)
      {
        TimeProfiler.Start("copying of light");
        var roomObjectLight = light as RoomObjectLight;
        // Room object lights without a room object are skipped.
        if (roomObjectLight == null || roomObjectLight.RoomObject != null)
        {
          Light lightClone = null;
          if (roomObjectLight != null)
            lightClone = roomObjectLight.CopyWithoutRoomObject(copyCloneableStack);
          // Without a room object copy, edge profile containers lacking a profile are skipped;
          // others are copied without it and kept only if the profile's edge is still in the
          // current room, then given that same profile. Any other light is deep cloned.
          if (lightClone == null)
          {
            var edgeProfileLightContainer = light as EdgeProfileLightContainer;
            if (edgeProfileLightContainer != null && edgeProfileLightContainer.EdgeProfile == null)
              continue;

            if (edgeProfileLightContainer != null)
            {
              lightClone = edgeProfileLightContainer.CopyWithoutEdgeProfile(copyCloneableStack);

              if (lightClone != null)
              {
                if (lightClone == null || !Get.CurRoom.EdgeManager.Edges.Contains(edgeProfileLightContainer.EdgeProfile.Edge))
                  continue;
                else
                  ((EdgeProfileLightContainer)lightClone).AssignEdgeProfileInternal(edgeProfileLightContainer.EdgeProfile);
              }

            }
            else
              lightClone = (Light)light.DeepClone(copyCloneableStack);
          }

          if (lightClone != null)
          {
            TimeProfiler.End();
            //setting new aperture if it is a portal light
            if (lightClone is PortalLight portalLight)
            {
              TimeProfiler.Start("fixing aperture for portal light");
              // A portal light whose aperture has no match on the current level is dropped.
              var aperture = FixInternalApertureReference(((PortalLight)light).Aperture);
              if (aperture == null)
              {
                TimeProfiler.End();
                continue;
              }
              portalLight.SetAperture(aperture);
              TimeProfiler.End();
            }
            
            //setting new roomobject for new lightclone
            if (roomObjectLight != null)
            {
              // A copy whose room object has no match is still added, just without that
              // assignment.
              var roomObject = FixRoomObjectReference(roomObjectLight.RoomObject);
              if (roomObject != null)
                ((RoomObjectLight) lightClone).AssignRoomObjectInternal(roomObject);
            }

            TimeProfiler.Start("adding new light to the collection of lights");
            Get.Document.Lights.Add(lightClone);
            lightReplacements.Add(light, lightClone);
            TimeProfiler.End();

            TimeProfiler.Start("setting current light");
            Get.CurLight = lightClone;
            TimeProfiler.End();

            ChangeManager.Invalidate(lightClone, ChangeAspect.Basic);
          }
        }
      }

      Get.Document.LightContainers.Clear();
      //fixing edgeprofile references in lightcontainers
      EnvironmentSnapshot.SetLightContainers(containerList, lightReplacements);

      Get.Document.LightContainers.AddRange(ContainerListFromLightCollection(Get.Document.Lights));

      TimeProfiler.End();

      return new CopyLightsCommand(lights, copyCloneableStack);
    }
    
    /// <summary>
    /// Collects each non-null container once, in order of first appearance; two lights sharing a
    /// container and one with none give a one-entry list.
    /// </summary>
    private List<LightContainer> ContainerListFromLightCollection(LightCollection lightCollection)
    {
      var toReturn = new List<LightContainer>();
      foreach (var l in lightCollection)
      {
        if(l.Container!=null && !toReturn.Contains(l.Container))
          toReturn.Add(l.Container);
      }

      return toReturn;
    }
    
    /// <summary>
    /// Returns the first room object in the current room with an equal bounding box; when the
    /// source has a non-blank global object ID the match must also carry it. Null when none fits.
    /// </summary>
    private RoomObject FixRoomObjectReference(RoomObject internalRoomObject)
    {
      var orginalBoundingBox = internalRoomObject.GetBoundingBox();
      var internalGlobalUniqueObjectID = internalRoomObject.SanitaryObject?.GlobalUniqueObjectID;
      foreach (var ro in Get.CurRoom.RoomObjects)
      {
        if (ro.GetBoundingBox().Equals(orginalBoundingBox))
        {
          if (!string.IsNullOrWhiteSpace(internalGlobalUniqueObjectID))
          {
            var foundROGlobalUniqueObjectID = ro.SanitaryObject?.GlobalUniqueObjectID;
            if (foundROGlobalUniqueObjectID != internalGlobalUniqueObjectID)
              continue;
          }
          return ro;
        }
      }

      return null;
    }
    
    /// <summary>
    /// Maps the centre of the shape's bounds to 3D on the source's front face, then returns the
    /// first aperture on the current level whose shape contains that point projected onto its own
    /// front face; null if the source has no front face or nothing matches.
    /// </summary>
    private Aperture FixInternalApertureReference(Aperture internalAperture)
    {
      if (internalAperture.FrontAperturableFace == null) 
        return null;
      var aperturePoint = internalAperture.FrontAperturableFace.Surface.TransformTo3D(internalAperture.Shape.GetBounds().Center);
      foreach (var na in Get.CurLevel.Apertures.Where(a => a.FrontAperturableFace != null))
      {
        var p = na.FrontAperturableFace.Surface.Project(aperturePoint);
        if (na.Shape.Contains(p))
          return na;
      }

      return null;
    }

  }
}
