/*
 * Creates LED edge borders along the top planar faces of an aperture, one per face at least 100
 * long, with the LED profile from the current user settings. The chosen niche location sets where
 * the border line lies on the face's surface: from the base point, at the full aperture depth, or
 * at half of it. Each border command runs at once and its undo is gathered into the returned
 * cumulative command.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Document;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using BorderTools = Priteza.Geom2D.Shapes.BorderTools;

namespace ApertureCommands
{

  internal class AddNicheLedsCommand : LightCommandBase
  {
    private Aperture _aperture;
    private LightTemplateProperties.NicheLedLocations _ledLocation;
    private bool _planarFace;

    
    
    public AddNicheLedsCommand(Aperture relatedAperture, LightTemplateProperties.NicheLedLocations ledLocation, bool planarFace = false)
    {
      _aperture = relatedAperture;
      _ledLocation = ledLocation;
      _planarFace = planarFace;
      Description = CommandsStrings.ADD_LIGTH;
    }

    protected override Command DoCommand()
    {
      var minWidth = 100;
      var half = _aperture.BackHalf ?? _aperture.FrontHalf;
      var constructionFaces = LightTemplatesCalculator.GetTopPlaneFaces(half.Faces);
      var commandList = new UndoCumulativeCommand(this);
      foreach (var face in constructionFaces)
      {
        var faceWidth = face.Length;
        if (faceWidth < minWidth)
          continue;
        // The cast requires every face returned as a top plane face to have a PlaneSurface.
        var surface = (PlaneSurface) face.Surface;

        var direction = face.Direction;
        // Direction runs along the face and normal across it; both are normalized so the widths
        // and depths below scale them as lengths.
        var normal = -direction.Normal();

        direction.Normalize();
        normal.Normalize();
        
        var v  = _aperture.Depth ;
        var startPoint = surface.Project(surface.GlobalPlane.BasePoint);
        BorderTools.CreatingTypes createType = BorderTools.CreatingTypes.Line;
        Line2D modelLocation = null;
        if (_ledLocation == LightTemplateProperties.NicheLedLocations.AtCorner)
        {
          var corectionValue = Vector2D.Zero;
          var tiledRegion = ((FilledRegion)surface.MainRegion).FillRegion as TiledRegion;
          if (tiledRegion?.TilingSchema != null)
            corectionValue = normal * tiledRegion.TilingSchema.MainTile.Thickness;
          
          modelLocation = new Line2D(startPoint + corectionValue, startPoint + corectionValue + direction * faceWidth);
        }
        else if (_ledLocation == LightTemplateProperties.NicheLedLocations.BottomCorner)
          modelLocation = new Line2D(startPoint + direction * faceWidth + normal * v, startPoint + normal * v);
        else if (_ledLocation == LightTemplateProperties.NicheLedLocations.HalfCorner)
          modelLocation = new Line2D(startPoint + direction * faceWidth + normal * v / 2, startPoint + normal * v / 2);
        
        var borderCreationParams = new BorderCreationParams(new GeneralPath(modelLocation),BorderTools.CornerTypes.Normal,createType,
          false, true, surface.Reversed, null, null, null);

        var edgeObject = Get.EdgeDBManager.GetEdgeObjectByID(Get.PritezaSettings.CurrentUserSettings.LedProfileId);
        commandList.Insert(new CreateEdgeBorderCommand(CommandsStrings.CREATE_EDGE, borderCreationParams, surface, edgeObject,_planarFace,false).InvokeWithUndo(true));
      }
      
      return commandList;
    }
    
    
  }
}
