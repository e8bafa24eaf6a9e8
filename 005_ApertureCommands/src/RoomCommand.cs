/*
 * Base for commands that act on the current room, together with shared helpers for edge change
 * notifications and edge previews. The sealed DoCommand fetches the current room and passes it to
 * BuildCommand, or does nothing when there is none. Run exposes this internally so one command can
 * run another and keep its undo. InvalidateEdge notifies the edge, its corners, the edges at those
 * corners and, for overlaps, the neighbouring surfaces.
 */
using System.Drawing;
using System.IO;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Settings;
using Priteza.Framework.Util;
namespace ApertureCommands
{
  public abstract class RoomCommand : Command
  {
    /// <summary>
    /// Must to override to use on historty.
    /// </summary>
    public abstract Command BuildCommand(Room room);
    protected RoomCommand()
      : base(string.Empty)
    {
    }

    /// <summary>
    /// Lets other commands run this one directly and collect the undo command it returns, as the
    /// cumulative commands in this code do.
    /// </summary>
    internal Command Run()
    {
      return this.DoCommand();
    }

    protected sealed override Command DoCommand()
    {
      Room curRoom = Get.CurRoom;
      return curRoom == null ? Command.DoNothing : this.BuildCommand(curRoom);
    }

    public static void InvalidateEdge(Edge edge, ChangeAspect aspect)
    {
      if (edge == null)
        return;
      // An edge with an overlap also marks its Left and Right surfaces as changed in geometry.
      if (edge.Overlap != null)
      {
        RoomCommand.InvalidateOverlappingEdge(edge, aspect);
      }
      else
      {
        RoomCommand.InvalidateEdgeAndCorners(edge, aspect);
      }
    }

    private static void InvalidateEdgeAndCorners(Edge edge, ChangeAspect aspect)
    {
      ChangeManager.Invalidate((object) edge, aspect);
      // On removal, a corner with fewer than two edges is reported as removed as well.
      if (aspect == ChangeAspect.Removed)
      {
        if (edge.Start.Edges.Count < 2)
          ChangeManager.Invalidate((object) edge.Start, aspect);
        if (edge.End.Edges.Count < 2)
          ChangeManager.Invalidate((object) edge.End, aspect);
      }
      ChangeManager.Invalidate((object) edge.Start, ChangeAspect.Geometry);
      ChangeManager.Invalidate((object) edge.End, ChangeAspect.Geometry);
      RoomCommand.InvalidateCorner(edge.Start);
      RoomCommand.InvalidateCorner(edge.End);
    }

    private static void InvalidateOverlappingEdge(Edge edge, ChangeAspect aspect)
    {
      RoomCommand.InvalidateEdgeAndCorners(edge, aspect);
      ChangeManager.Invalidate((object) edge.Right, ChangeAspect.Geometry);
      ChangeManager.Invalidate((object) edge.Left, ChangeAspect.Geometry);
    }

    /// <summary>
    /// Every edge at the corner is given a geometry change; the corner's three surfaces are too,
    /// unless the corner is an outer placement or has no overlap.
    /// </summary>
    private static void InvalidateCorner(CornerEdge corner)
    {
      foreach (Edge edge in corner.Edges)
        ChangeManager.Invalidate((object) edge, ChangeAspect.Geometry);
      if (corner.PlacementType == EdgePlacementTypes.Outer || corner.Overlap == null)
        return;
      ChangeManager.Invalidate((object) corner.Surface1, ChangeAspect.Geometry);
      ChangeManager.Invalidate((object) corner.Surface2, ChangeAspect.Geometry);
      ChangeManager.Invalidate((object) corner.Surface3, ChangeAspect.Geometry);
    }

    /// <summary>
    /// Returns null when the edge object has no shape. It first looks for a PNG preview whose name
    /// is the thumbnail name without its last four characters, plus "_", the surface type's short
    /// name and ".png". Otherwise it decodes the shape's image and fits it to the size on white.
    /// Any exception yields the skin's NothingFound image.
    /// </summary>
    public static Image LoadPreview(EdgeObject edgeObject, Size size)
    {
      Image image = null;
      if (edgeObject.Shape != null)
      {
        try
        {
          string thumbnailFileName = edgeObject.ThumbnailFileName;
          // Names of four characters or fewer skip the preview lookup and go straight to the shape
          // image.
          if (thumbnailFileName.Length > 4)
          {
            thumbnailFileName = thumbnailFileName.Remove(thumbnailFileName.Length - 4, 4);
            thumbnailFileName = thumbnailFileName + "_" + edgeObject.EMaterial.ESurfaceType.ShortName + ".png";
            string previewPath = Path.Combine(AllUsersDataPaths.EdgesPreviewsDirectoryPath, thumbnailFileName);
            if (File.Exists(previewPath))
              return Image.FromFile(previewPath);
          }
          image = ImageUtil.FitImageToScale(ImageUtil.DecodeVsJpeg(AllUsersDataPaths.EdgesImagesDirectoryPath + edgeObject.Shape.ImageFileName, true), size, Color.White);
        }
        catch
        {
          image = Get.SkinManager.GetImageById("NothingFound.png");
        }
      }
      return image;
    }
  }
}
