/*
 * Keeps one exporter per window control, each built on whichever rendering engine EngineType
 * selects. An engine's global initialization runs when its first exporter is created, and its
 * shutdown runs when the last exporter is released. A flag per engine prevents repeated calls.
 * Changing EngineType disposes every exporter, shuts the old engine down, starts the new one and
 * rebuilds each exporter from its stored CreationInfo at its control's current size. The single
 * instance is created on first access, and its constructor checks the advanced-mode and DirectX
 * capabilities once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Wrapper3D;

namespace VeltaZa.Exporter
{
  /// <summary>
  /// Class allowing to create real-time 3d exporters.
  /// </summary>
  public class RealTime3DExportersFactory
  {
    static private RealTime3DExportersFactory instance = null;
    /// <summary>
    /// Retrieves static singleton instance of real-time exporters factory.
    /// </summary>
    public static RealTime3DExportersFactory Instance
    {
      get { return instance ?? (instance = new RealTime3DExportersFactory()); }
    }

    RealTime3DEngines engineType;
    /// <summary>
    /// Gets or sets type of engine used for 3D rendering. 
    /// Setting of engine type will cause forced clean up of existing engines(and loose of all geometry) and further geometry updating.
    /// </summary>
    public RealTime3DEngines EngineType
    {
      get { return engineType; }
      set
      {
        // Assigning the current value does nothing. Otherwise the old value is kept so the handler
        // can shut down the engine being replaced.
        if (engineType != value)
        {
          RealTime3DEngines prev_value = engineType;
          engineType = value;
          handleEngineTypeChanged(prev_value);
        }
      }
    }

    /// <summary>
    /// Gets set of capabilities are supported.
    /// </summary>
    public RealTime3DCapabilities Capabilities { get; private set; }

    /// <summary>
    /// Keyed by the Control instance, with one exporter per control.
    /// </summary>
    readonly Dictionary<Control, IRealTime3DExporter> allocated = new Dictionary<Control, IRealTime3DExporter>();

    /// <summary>
    /// These flags make InitiliazeEngine and ShutdownEngine run only once per start-stop cycle of
    /// each engine.
    /// </summary>
    private bool isVE1Initialized = false; // State of the VE1 engine
    private bool isVE2Initialized = false; // State of the JALRILIO engine

    private RealTime3DExportersFactory()
    {
      Capabilities = new RealTime3DCapabilities
      {
        IsAdvancedModeAvailable = PritezaEngine1.JalreVio.CheckAdvancedModeAvailable(),
        IsDirectX11Available = EvdaNor.BraraZo.CheckDirectX11Available(),
        IsDirectXFeatureLevel_11_1_Available = EvdaNor.BraraZo.IsFeature11_1Available()
      };
    }

    /// <summary>
    /// Allocates and returns the exporter object for specified window handle and capabilities.
    /// </summary>
    /// <param name="control">Window control to be used for drawing and rendering.</param>
    /// <param name="capabilities">Definition of requested exporter engine capabilities.</param>
    public void AllocateExporter(Control control, ViewCapabilities capabilities, GetObjectsIdsByAssociatiation getObjectsIdsByAssociatiationCallback)
    {
      // A second allocation for the same control throws and leaves the existing exporter in place.
      if (allocated.ContainsKey(control))
      {
        throw new ArgumentException("Exporter for this HANDLE is already allocated.", "control");
      }

      allocated[control] = create(control, capabilities, getObjectsIdsByAssociatiationCallback);
    }
    
    private IRealTime3DExporter create(Control control, ViewCapabilities capabilities, GetObjectsIdsByAssociatiation getObjectsIdsByAssociatiationCallback)
    {
      // The handle, size, back colour and callback are captured once here. An engine switch reuses
      // this CreationInfo and only refreshes the size.
      CreationInfo required = new CreationInfo(capabilities, control.Handle, control.Width, control.Height, control.BackColor.ToGalmeRelFloat4(), getObjectsIdsByAssociatiationCallback);

      IRealTime3DExporter instance;

      switch (EngineType)
      {
        case RealTime3DEngines.PritezaEngine1:
          {
            if (!isVE1Initialized)
            {
              PritezaEngine1.JalreVio.InitiliazeEngine();
              isVE1Initialized = true;
            }
            instance = new PritezaEngine1.JalreVio(required);
            break;
          }
        case RealTime3DEngines.EvdaNor:
          {
            if (!isVE2Initialized)
            {
              EvdaNor.BraraZo.InitiliazeEngine();
              isVE2Initialized = true;
            }
            instance = new EvdaNor.BraraZo(required);
            break;
          }
        default:
          // An unsupported engine type throws before anything is stored in the dictionary.
          throw new NotImplementedException();
      }

      return instance;
    }

    /// <summary>
    /// Retrieves previously allocated exporter object for specified window handle.
    /// </summary>
    public IRealTime3DExporter GetExporter(Control control)
    {
      IRealTime3DExporter res;
      if (!allocated.TryGetValue(control, out res))
      {
        throw new ArgumentException("Can't find allocated exporter by specified HANDLE.", "control");
      }

      return res;
    }

    /// <summary>
    /// Releases allocated exporter object for specified window handle.
    /// </summary>
    public void ReleaseExporter(Control control)
    {
      IRealTime3DExporter value;
      if (!allocated.TryGetValue(control, out value))
      {
        throw new ArgumentException("Exporter with such owner was allocated before.", "Handle");
      }

      // The exporter is disposed before it leaves the dictionary. Once none remain, the current
      // engine is shut down, so the next allocation initializes it again.
      value.Dispose();
      allocated.Remove(control);

      if (allocated.Count <= 0)
      {
        switch (EngineType)
        {
          case RealTime3DEngines.PritezaEngine1:
          {
            if (isVE1Initialized)
            {
              PritezaEngine1.JalreVio.ShutdownEngine();
              isVE1Initialized = false;
            }
            break;
          }
          case RealTime3DEngines.EvdaNor:
          {
            if (isVE2Initialized)
            {
              EvdaNor.BraraZo.ShutdownEngine();
              isVE2Initialized = false;
            }
            break;
          }
          default:
            throw new ArgumentOutOfRangeException();
        }
      }
    }

    private void handleEngineTypeChanged(RealTime3DEngines prev_type)
    {
      // The old exporters are disposed first but stay in the dictionary, because their
      // CreationInfo is read when the replacements are built below.
      foreach (IRealTime3DExporter child in allocated.Values)
      {
        child.Dispose();
      }

      // uninitializing old engine
      switch (prev_type)
      {
        case RealTime3DEngines.PritezaEngine1:
        {
          if (isVE1Initialized)
          {
            PritezaEngine1.JalreVio.ShutdownEngine();
            isVE1Initialized = false;
          }
          break;
        }
        case RealTime3DEngines.EvdaNor:
        {
          if (isVE2Initialized)
          {
            EvdaNor.BraraZo.ShutdownEngine();
            isVE2Initialized = false;
          }
          break;
        }
        default:
          throw new ArgumentOutOfRangeException();
      }

      // The new engine is started even when no exporters are allocated.
      switch (engineType)
      {
        case RealTime3DEngines.PritezaEngine1:
        {
          if (!isVE1Initialized)
          {
            PritezaEngine1.JalreVio.InitiliazeEngine();
            isVE1Initialized = true;
          }

          // The keys are copied because the loop assigns into the dictionary, which would break an
          // enumeration over Keys itself.
          foreach (Control control in new List<Control>(allocated.Keys))
          {
            allocated[control] = new PritezaEngine1.JalreVio(allocated[control].CreationInfo);
            // Each new exporter is sized to the control's current width and height, which may
            // differ from the size stored in its CreationInfo.
            allocated[control].UpdateViewportSize(control.Width, control.Height);
          }
          break;
        }
        case RealTime3DEngines.EvdaNor:
        {
          if (!isVE2Initialized)
          {
            EvdaNor.BraraZo.InitiliazeEngine();
            isVE2Initialized = true;
          }

          foreach (Control control in new List<Control>(allocated.Keys))
          {
            allocated[control] = new EvdaNor.BraraZo(allocated[control].CreationInfo);
            allocated[control].UpdateViewportSize(control.Width, control.Height);
          }
          break;
        }
        default:
          throw new ArgumentOutOfRangeException();
      }
    }
  }
}
