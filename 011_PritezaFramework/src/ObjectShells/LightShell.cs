/*
 * Adapts a Light to the change framework with update priority 5. Every update invalidates the
 * light, and portal lights are also updated, but only for aspects ordered before Move. A name
 * combines a label chosen by light type with the light's 1-based position in the document's light
 * list.
 */
using System;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Document;

using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.ObjectShells;

public class LightShell : ObjectShell
{
    private Light _light;

    public Light Light => _light;

    public override Priteza.Datamodel.Document.Document? Document => Light.Document;

    public LightShell(Light? light)
    {
        if (light == null)
        {
            throw new ArgumentNullException(nameof(light));
        }
        _light = light;
    }

    public override void Update(ChangeAspect aspect)
    {
        Light.Invalidate();
        if (Light is PortalLight portalLight)
        {
            UpdatePortalLight(portalLight, aspect);
        }
    }

    internal static void UpdatePortalLight(PortalLight? portalLight, ChangeAspect aspect)
    {
        if (portalLight == null)
        {
            throw new ArgumentNullException(nameof(portalLight));
        }
        // Relies on the enum order: only aspects whose value is below Move make the portal light
        // run its own Update.
        if (aspect < ChangeAspect.Move)
        {
            portalLight.Update();
        }
    }

    internal override ChangedObjectList GetSimilarObjects(ChangeAspect a)
    {
        return null;
    }

    internal override RoomCollection GetSimilarRoomsCore(ChangeAspect a)
    {
        return null;
    }

    public override int GetUpdatePriority()
    {
        return 5;
    }

    public override string GetName()
    {
        // The value -999 marks a light with no document. Otherwise the number is the list index
        // plus one, so the third light gets 3.
        int lightNumber = -999;
        if (Document != null)
        {
            lightNumber = Document.Lights.IndexOf(Light) + 1;
        }
        // Type checks run in order and the first match wins; any light matching none of them is
        // named as a point light.
        if (Light is SpotLight)
        {
            return FrameworkStrings.SPOT_LIGHT + " " + lightNumber;
        }
        if (Light is PortalLight)
        {
            return FrameworkStrings.PORTAL_LIGHT + " " + lightNumber;
        }
        if (Light is RoomObjectLight)
        {
            return FrameworkStrings.OBJECT_LIGHT + " " + lightNumber;
        }
        if (Light is EdgeProfileLightContainer)
        {
            return FrameworkStrings.EDGE_PROFILE_LIGHT + " " + lightNumber;
        }
        return FrameworkStrings.POINT_LIGHT + " " + lightNumber;
    }

    public override EdgeCollection GetDependEdges(ChangeAspect aspect)
    {
        return new EdgeCollection();
    }
}
