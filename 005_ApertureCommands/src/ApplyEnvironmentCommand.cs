/*
 * Replaces the document's lighting environment with deep clones from a snapshot: lighting modes,
 * current lighting mode, sun, sky and lights. The lighting mode list is cleared and refilled
 * directly, while the current mode, sun, sky and lights change through sub-commands whose undo
 * commands are collected into the returned cumulative command. The same clone dictionary is passed
 * to every clone call and to the light copy.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Document.Variations;
using Priteza.Framework.Command;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
  public sealed class ApplyEnvironmentCommand : Command
  {
    private readonly Dictionary<DeepCloneable, DeepCloneable> _copyCloneableStack;
    public ApplyEnvironmentCommand(EnvironmentSnapshot environment, 
      Dictionary<DeepCloneable, DeepCloneable> copyCloneableStack)
      : base("!")
    {
      // A null snapshot is rejected here, so DoCommand reads it without checks.
      if (environment == null)
        throw new ArgumentNullException("environment");

      Environment = environment;
      _copyCloneableStack = copyCloneableStack;
    }

    private EnvironmentSnapshot Environment { get; set; }

    protected override Command DoCommand()
    {
      CumulativeCommand commands = new CumulativeCommand(Description);
      
      TimeProfiler.Start("copying lighting modes");
      Get.Document.LightingModes.Clear();
      foreach (var lightingMode in Environment.LightingModes)
        Get.Document.LightingModes.Add((LightingMode)lightingMode.DeepClone(_copyCloneableStack));
      TimeProfiler.End();
      
      TimeProfiler.Start("setting lighting mode");
      var lightingMode1 = (LightingMode)Environment.CurrentLightingMode.DeepClone(_copyCloneableStack);
      commands.Insert(new LightingModeCommand(lightingMode1).InvokeWithUndo(true));
      TimeProfiler.End();

      TimeProfiler.Start("Changing sun");
      var sun = (Sun)Environment.Sun.DeepClone(_copyCloneableStack);
      commands.Insert(new ReplaceSunCommand(sun).InvokeWithUndo(true));
      TimeProfiler.End();

      TimeProfiler.Start("changing sky");
      // The sky is cloned on its own from the snapshot's current lighting mode, apart from the
      // lighting mode clone above.
      var sky = (Sky)Environment.CurrentLightingMode.Sky.DeepClone(_copyCloneableStack);
      commands.Insert(new SetSkyCommand(sky).InvokeWithUndo(true));
      TimeProfiler.End();

      TimeProfiler.Start("changing lights");
      commands.Insert(new CopyLightsCommand(Environment.Lights, _copyCloneableStack).InvokeWithUndo(true));
      TimeProfiler.End();

      // One change update runs after every step, once lights and environment are in place.
      TimeProfiler.Start("calling PerformUpdate()");
      ChangeManager.PerformUpdate();
      TimeProfiler.End();

      return commands;
    }
  }
}
