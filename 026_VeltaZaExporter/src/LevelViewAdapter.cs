/*
 * Adds reflection-probe upkeep to the base view adapter. Adding an object group for a RoomElement
 * marks the probes stale. UpdateState then rebuilds them with ReflectionProbeAssistant for the
 * current level and replaces every probe on the exporter. The remaining methods pass resource and
 * frame-mode requests straight to the exporter.
 */
using System.Collections;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Wrapper3D;

namespace VeltaZa.Exporter
{
  public class LevelViewAdapter : ViewAdapter
  {
    public LevelViewAdapter(bool supportsPicking = false)
      : this(ViewCapabilities.ForLevelViewAdapter(supportsPicking))
    {
    }

    internal LevelViewAdapter(ViewCapabilities capabilities)
      : base(capabilities)
    {
    }

    public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association)
    {
      base.AddObjectGroup(geometry, association);

      if (association is RoomElement)
      {
        localReflectionsUpToDate = false;
      }
    }

    /// <summary>
    /// Evaluates every child without stopping early and returns true if any of them is visible; an
    /// empty list gives false.
    /// </summary>
    public bool CheckVisibility(ArrayList list)
    {
      bool res = false;
      foreach (AbstractChild child in list)
      {
        res |= CheckVisibility(child);
      }
      return res;
    }

    public void RefreshLocalReflections()
    {
      InvalidateLocalReflections();
      UpdateLocalReflections();
    }

    public override void UpdateState()
    {
      base.UpdateState();

      UpdateLocalReflections();
    }

    public void UpdateLocalReflections()
    {
      // While the adapter is not initialized the flag stays false, so the rebuild is retried on a
      // later call.
      if (IsInitialized && !localReflectionsUpToDate)
      { 
        List<ReflectionProbe> reflectionProbes = ReflectionProbeAssistant.Build(Get.CurLevel, Exporter.MaxReflectionProbes);

        // Old probes are removed before the new set is added, so the probes are replaced rather
        // than accumulated.
        Exporter.RemoveAllReflectionsProbes();
        foreach (ReflectionProbe probe in reflectionProbes)
        {
          Exporter.AddReflectionProbe(probe);
        }

        localReflectionsUpToDate = true;
      }
    }

    public void InvalidateLocalReflections()
    {
      localReflectionsUpToDate = false;
    }

    public void EvictResources()
    {
      Exporter.EvictRecreatableResources();
    }

    public void PreInitializeResources()
    {
      Exporter.PreInitializeResources();
    }

    public void EnterUltraFrameMode()
    {
      Exporter.EnterUltraFrameMode();
    }

    public void ExitUltraFrameMode()
    {
      Exporter.ExitUltraFrameMode();
    }

    private bool localReflectionsUpToDate = false;
  }
}
