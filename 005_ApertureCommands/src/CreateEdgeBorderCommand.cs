/*
 * Creates a plane edge from the first line of a drawn shape and attaches its profile to an edge
 * border. DoCommand builds a two-faced construction from the line and has CreateEdgeCommand3
 * create the edge. It then checks the edge's start and end vertices. Depending on what it finds,
 * it extends a neighbouring border, closes it, merges two borders, or makes a new one. Every undo
 * step goes into one UndoCumulativeCommand. The face, border and _edge fields persist across runs,
 * so a later run reuses them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using ChangeAspect = Priteza.Framework.ModuleCommunications.ChangeAspect;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;

namespace ApertureCommands
{
	internal class CreateEdgeBorderCommand : RegionCommandBase3
	{
		/// <summary>
		/// Supplies the drawn shape whose first line becomes the edge, and the IsRegionBorder flag
		/// that decides the border's line width.
		/// </summary>
		private readonly BorderCreationParams regionCreation;

		/// <summary>
		/// Set only when a new border was created; once set, later runs just recreate the edge.
		/// </summary>
		private EdgeBorder border;

		/// <summary>
		/// Holds the drawn line and the same segment reversed; only its first face is appended to
		/// border paths.
		/// </summary>
		private LightConstruction face;

		private readonly EdgeObject path;

		private readonly Surface surface;

		private readonly AffineTransform invConstructionTransformation;

	    /// <summary>
	    /// Either the edge passed in or the one read back after creation; its profile is what joins
	    /// a border.
	    /// </summary>
	    private Edge _edge;

	    private readonly bool isArchitectSegmentedCosm;
	    private readonly bool isAutocreatedBorder;

        public CreateEdgeBorderCommand(string description, BorderCreationParams regionCreation, RegionInView regionInView, EdgeObject path)
			: base(description)
		{
			if (path == null)
			{
				throw new ArgumentNullException();
			}
			this.regionCreation = regionCreation;
			this.path = path;
			invConstructionTransformation = regionInView.Matrix;
			surface = regionInView.Region.Surface;
		}

        public CreateEdgeBorderCommand(string description, BorderCreationParams regionCreation, Surface surface, EdgeObject path, bool isArchitectSegmentedCosm = false, bool isAutocreatedBorder = false)
			: base(description)
		{
			if (path == null)
			{
				throw new ArgumentNullException();
			}
			this.regionCreation = regionCreation;
			this.path = path;
			invConstructionTransformation = new AffineTransform();
			this.surface = surface;
		    this.isAutocreatedBorder = isAutocreatedBorder;
		    this.isArchitectSegmentedCosm = isArchitectSegmentedCosm;
		}

	    /// <summary>
	    /// With an existing edge, DoCommand recreates that edge and skips the neighbour checks, so
	    /// a new border is always built for it.
	    /// </summary>
	    public CreateEdgeBorderCommand(string description, BorderCreationParams regionCreation, Surface surface, Edge edge) : base(description)
	    {
	        if(edge == null)
	        {
	            throw new ArgumentNullException();
	        }

	        this.regionCreation = regionCreation;
	        this._edge = edge;
	        this.invConstructionTransformation = new AffineTransform();
	        this.surface = surface;
	    }

	    protected override Command DoCommand()
		{
			UndoCumulativeCommand finalCommand = new UndoCumulativeCommand(this);
			Line2D firstLine = null;

			if (face == null)
			{
				// Only the first separated shape is used: an empty shape does nothing, and a
				// non-line shape throws.
				List<Shape> result = ShapeTools.GetSeparatedShapes(regionCreation.Shape);
				if (result.Count == 0)
				{
					return Command.DoNothing;
				}
				Line2D line = result[0] as Line2D;
				if (line == null)
				{
					throw new NotImplementedException();
				}
				face = new LightConstruction();
				face.Faces.Add(new LightFace(line));
				Point2D p1 = line.GetP1();
				Point2D p2 = line.GetP2();
				face.Faces.Add(new LightFace(p2, p1));
				firstLine = face.Faces[0].Shape as Line2D;
			}

			if (border == null)
			{
				if (firstLine == null) firstLine = face.Faces[0].Shape as Line2D;

			    if (_edge != null)
			    {
			        finalCommand.Add(new CreateEdgeCommand3(_edge).InvokeWithUndo(true));
			    }
			    else
			    {
			        Command command = new CreateEdgeCommand3(surface, firstLine, path, isArchitectSegmentedCosm).InvokeWithUndo(true);
			        if (command == null || command == Command.DoNothing)
			        {
			            return Command.DoNothing;
			        }
			        finalCommand.Add(command);

			        // The neighbour checks below rely on this edge being the one just created.
			        _edge = Get.CurEdge;

			        CumulativeCommand subCommand = new CumulativeCommand("EditEdgeBorder");

			        // A start vertex shared with exactly one other edge means the new edge
			        // continues it, so that edge's border is extended; if it has no border, the
			        // edge is left without one.
			        if (_edge.Start.Edges.Count == 2)
			        {
			            var borderOtherSide = ((PlaneEdgeProfile)(_edge == _edge.Start.Edges[0] ? _edge.Start.Edges[1] : _edge.Start.Edges[0]).Profile).EdgeBorder;
			            if (borderOtherSide == null)
			            {
			                return finalCommand;
			            }
			            if (_edge.End.Edges.Count == 2)
			            {
			                var other = _edge == _edge.End.Edges[0] ? _edge.End.Edges[1] : _edge.End.Edges[0];
			                var border2 = ((PlaneEdgeProfile)other.Profile).EdgeBorder;
			                // Both ends reach the same border, so the new edge closes it: the
			                // border is marked closed and takes the profile.
			                if (border2 == borderOtherSide)
			                {
			                    subCommand.Add(new ToggleBorderClosedCommand("!", borderOtherSide, true));
			                    subCommand.Add(new SetFreeBorderProfileCommand(_edge.Profile as PlaneEdgeProfile, border2));
			                    finalCommand.Add(subCommand.InvokeWithUndo(true));
			                    return finalCommand;
			                }

			                // Different borders at the two ends merge into borderOtherSide: its
			                // faces, the new line, then border2's faces, closed; this local hides
			                // the path field here.
			                var path = CreateBorderPath(borderOtherSide, false, false);
			                LightConstruction faceFrom = FacesHelper.CreateBorderConstruction(border2);
			                
			                if (!border2.IsClosedBorder)
                            {
                                if (faceFrom.Count > 1)
                                    faceFrom.Faces.RemoveLast();
                            }
			                for (int i = 0; i < faceFrom.Count; i++)
			                {
			                    path.Append(faceFrom.Faces[i].Shape, true);
			                }
                            path.ClosePath();

                            var profiles = new List<PlaneEdgeProfile>();
			                profiles.Add(other.Profile as PlaneEdgeProfile);
			                var edge = other;

			                // Walks forward from the end neighbour collecting every profile in the
			                // chain, so all of them move to the merged border. This loop stops on
			                // reaching an edge already visited.
			                var visited = new HashSet<Edge> { _edge, other };
			                while (edge.End.Edges.Count == 2)
			                {
			                    edge = edge == edge.End.Edges[0] ? edge.End.Edges[1] : edge.End.Edges[0];
			                    if (!visited.Add(edge)) break;
			                    profiles.Add(edge.Profile as PlaneEdgeProfile);
			                }

			                subCommand.Add(new DeleteBorderCommand("Delete border", border2));
			                SetBorder(subCommand, path, borderOtherSide);

			                foreach (var planeEdgeProfile in profiles)
			                {
			                    subCommand.Add(new SetFreeBorderProfileCommand(planeEdgeProfile, borderOtherSide));
			                }

			                finalCommand.Add(subCommand.InvokeWithUndo(true));
			                return finalCommand;
			            }
			            // Only the start touches a border: its faces come first, then the new
			            // line, closed.
			            var path2 = CreateBorderPath(borderOtherSide, false, true);
			            SetBorder(subCommand, path2, borderOtherSide);
			            finalCommand.Add(subCommand.InvokeWithUndo(true));
			            return finalCommand;

			        }
			        // Only the end touches a border: the new line comes first, then that border's
			        // faces, closed.
			        if (_edge.End.Edges.Count == 2)
			        {
			            var borderOtherSide = ((PlaneEdgeProfile)(_edge == _edge.End.Edges[0] ? _edge.End.Edges[1] : _edge.End.Edges[0]).Profile).EdgeBorder;
			            if (borderOtherSide == null)
			            {
			                return finalCommand;
			            }
			            var path2 = CreateBorderPath(borderOtherSide, true, true);
			            SetBorder(subCommand, path2, borderOtherSide);
			            finalCommand.Add(subCommand.InvokeWithUndo(true));
			            return finalCommand;
			        }
			    }
			    
				// No neighbouring border: a new EdgeBorder takes the edge profile and the face
				// construction as its shape.
				border = new EdgeBorder(regionCreation, _edge.Profile as PlaneEdgeProfile);
				border.ConstructionShape = face.GetConstruction();
				border.Autocreated = isAutocreatedBorder;
			}
			else
			{
                finalCommand.Add(new CreateEdgeCommand3(_edge).InvokeWithUndo(true));
            }
			// A region border gets width 0; any other border passes NaN.
			double lineWidth = regionCreation.IsRegionBorder ? 0 : double.NaN;
			border.SetRegionBorder(regionCreation.IsRegionBorder, lineWidth);

			surface.MainRegion.CosmeticRegions.Insert(0, border);

			Region currentRegion = RegionCommands.CurrentRegion;
			border.Surface.Invalidate();
			ChangeManager.Invalidate(border.Surface, ChangeAspect.Edges);

			// Undo removes the inserted border, given the region current at this point.
			finalCommand.Add(new RemoveCosmeticRegionCommand(this, border, currentRegion));
			return finalCommand;
		}

		/// <summary>
		/// Joins border's faces with the drawn line: first puts the line before them, otherwise
		/// after; last closes the path. For an open border with faces A, B, C, first false and last
		/// true gives A, B, line, closed.
		/// </summary>
		private GeneralPath CreateBorderPath(EdgeBorder border, bool first, bool last = true)
		{
			LightConstruction faceFrom = FacesHelper.CreateBorderConstruction(border);
            
            // An open border with two or more faces drops its last one; a single face is kept.
            if (!border.IsClosedBorder)
            {
                if (faceFrom.Count > 1)
                    faceFrom.Faces.RemoveLast();
            }
			GeneralPath path = new GeneralPath();
            

            if (first)
			{
				path.Append(face.Faces[0].Shape, true);
			}
			for (int i = 0; i < faceFrom.Count; i++)
			{
				path.Append(faceFrom.Faces[i].Shape, true);
			}
			if (!first)
			{
				path.Append(face.Faces[0].Shape, true);
			}
			
			if (last)
			{
				path.ClosePath();
			}

			return path;
		}

		/// <summary>
		/// Rebuilds border2's faces from path and edits it with its own orientation, then attaches
		/// the new edge's profile; the caller invokes subCommand.
		/// </summary>
		private void SetBorder(CumulativeCommand subCommand, GeneralPath path, EdgeBorder border2)
		{
			LightConstruction newFaces = FacesHelper.GetFacesFrom(path);
			subCommand.Add(new EditBorderCommand(border2, path, newFaces, border2.Orientation));
			subCommand.Add(new SetFreeBorderProfileCommand(_edge.Profile as PlaneEdgeProfile, border2));
		}

    }
}
