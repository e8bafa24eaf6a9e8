/*
 * Places lights inside an aperture, either from supplied point sets or from points computed along
 * the aperture at a spacing. Each set pairs a list of 2D points with a height; one point becomes a
 * single light and several become an array or line. With a sanitary object as the light model,
 * room objects are created on the aperture's face; without one, plain spot or line lights are
 * made. Every sub-command runs at once and its undo is gathered into one cumulative command.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Document;
using Priteza.Framework.Sanitary;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
  internal class AddLightsCommand : LightCommandBase
  {
    private Aperture _aperture;
    private double _sunFactor = double.NaN;
    /// <summary>
    /// Spacing for the point calculation when no points are supplied; 300 unless the interval
    /// constructor sets it.
    /// </summary>
    private double _lightInterval = 300;
    private ISanitary _dummyLight;
    private List<Tuple<List<Point2D>, double>> _lightPoints;
    private IesLightMap _ies;
    private bool _isLightsPerpendicular;
    private bool _isLightUp;

    public AddLightsCommand(Aperture relatedAperture)
    {
      _aperture = relatedAperture;
      Description = CommandsStrings.ADD_LIGTH;
    }
    
    public AddLightsCommand(Aperture relatedAperture, ISanitary dummyLight, List<Tuple<List<Point2D>, double>> lightPoints, 
      double sunFactor, IesLightMap ies, bool isLightsPerpendicular) : this(relatedAperture)
    {
      _isLightsPerpendicular = true;
      _dummyLight = dummyLight;
      _lightPoints = lightPoints;
      this._sunFactor = sunFactor;
      this._ies = ies;
      _isLightUp = isLightsPerpendicular;
    }
    
    public AddLightsCommand(Aperture relatedAperture, ISanitary dummyLight, double sunFactor, IesLightMap ies, 
      double lightInterval, bool isLightsPerpendicular) : this(relatedAperture,dummyLight, null, sunFactor, ies, 
      isLightsPerpendicular)
    {
      this._lightInterval = lightInterval;
    }

    protected override Command DoCommand()
    {
      // Points are computed only when none were supplied. A missing model falls back to a sanitary
      // database lookup, and if that also fails the calculator is told there is no model.
      if (_lightPoints == null)
      {
        if (_dummyLight == null)
          _dummyLight = SanitaryDatabaseManager.Instance.GetSanitaryObject("PriteZa_Lights", "1");

        _lightPoints = LightTemplatesCalculator.GetLightPointsInsideAperture(_aperture, _dummyLight, _lightInterval, _dummyLight == null);
      }
      if (_lightPoints == null || _lightPoints.Count == 0)
        return DoNothing;
      // The back half is used when present, else the front half; its face anchors every model
      // light.
      var half = _aperture.BackHalf ?? _aperture.FrontHalf;
      var commandList = new UndoCumulativeCommand(this);
      foreach (var lightSet in _lightPoints)
      {
        var light = lightSet.Item1;
        if (light != null && light.Count != 0)
        {
          // Item2 is the set's height minus the model's height, so a set at 2500 with a model 100
          // high gets a base at 2400; without a model the height is used as is.
          var lightZ = lightSet.Item2 - (_dummyLight?.Height ?? 0);
          if (_dummyLight != null)
          {
            var lightObject = new RoomObject(_dummyLight, true) {Connector = new SideFaceConnector(half.Face)};
            
            if (light.Count == 1)
            {
              // Centres the model on the point: a 200 by 100 model at (1000, 500) gets base point
              // (900, 450), and the local location is then derived through the inverse connector
              // matrix.
              var basePoint = light[0] - lightObject.Width / 2 * Vector2D.OrtX -
                              lightObject.Thickness / 2 * Vector2D.OrtY;
              lightObject.GlobalConnector.Location = new Priteza.Geom3D.Point3D(basePoint, lightZ);
              lightObject.Location = lightObject.LocalConnectorMatrix.Inverse.Transform(lightObject.GlobalConnector.Location);
              commandList.Insert(new AddRoomObjectCommand(lightObject, lightObject.Connector, _sunFactor,
                _ies!=null, _ies, _isLightsPerpendicular, _isLightUp).InvokeWithUndo(true));
            }
            else
              commandList.Insert(new LightArrayCommand(CommandsStrings.CREATE_ROOM_OBJECT,lightObject, light, lightZ,
                _sunFactor, _ies != null, _ies, _isLightsPerpendicular, _isLightUp).InvokeWithUndo(true));
          }
          else
          {
            if (light.Count == 1)
              commandList.Insert(new CreateSpotLightCommand(light[0], lightZ).InvokeWithUndo(true));
            else
              commandList.Insert(
                new CreateLightsCommand(LightTypes.Line,light, lightZ).InvokeWithUndo(true));
          }
        }
      }
      if(commandList.Commands.Count>0)
        return commandList;
      return DoNothing;
    }
  }
}
