/*
 * Extension methods for areas bounded by closed 2D Bezier loops. They cover ray-cast point
 * containment, area intersection, and a search for a shift that pushes one area clear of another.
 * Intersection runs through Process: CreateAreaPath turns each area into a ring of vertices joined
 * by EdgeRecords, and every crossing between the rings splits both and binds the two new vertices
 * to each other. Each edge is then flagged by testing its midpoint with Contains, and crossings
 * whose flag does not change are unbound and removed. Intersection then traces loops with
 * ParseEdges, switching rings at bound vertices. Internal failures throw
 * AreaIntersectionProcessException, which Intersection wraps for callers.
 */
namespace GalmeRel.Shapes2;

using Alpha;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public static class AreaExtensions
{
	/// <summary>
	/// Starts from the bounding-box avoid direction and then tries angles 4 degrees (TwoPi / 90)
	/// apart. Each angle that clears the static area at the current best distance is bisected to a
	/// shorter distance, and that distance becomes the bar for later angles. The returned vector is
	/// the last improvement found, or the bounding-box direction when no sampled angle clears.
	/// </summary>
	public static Float2 CalculateIntersectionAvoidDirection(this Area<Float2> movingArea, Area<Float2> staticArea, float epsilon)
	{
		if (!movingArea.Intersection(staticArea, epsilon).Any())
			// dont need to avoid
			return new Float2(0, 0);
		var movingBounds = movingArea.GetBounds();
		var staticBounds = staticArea.GetBounds();
		var movingCenter = movingBounds.GetCenter();
		var staticCenter = staticBounds.GetCenter();
		var intersectionAvoidDirection = movingBounds.CalculateIntersectionAvoidDirection(staticBounds);
		var result = intersectionAvoidDirection;
		// A zero bounding-box direction gives no distance to search with, so zero is returned.
		if (MathF.EpsilonEquals(intersectionAvoidDirection.LengthSquared(), 0, epsilon))
			return new Float2(0);
		var intersectionAvoidDirectionAngle = intersectionAvoidDirection.GetPolarAngle();
		var knownAvoidDirectionDistance = intersectionAvoidDirection.Length();
		var angleBetweenCenters = staticCenter.Subtract(movingCenter).GetPolarAngle();
		// The sampled span covers both the direction between the centers and the bounding-box
		// direction, widened by a quarter turn on each side. For example, with both angles at 0
		// the span is -HalfPi to HalfPi, giving about 46 sampled angles.
		var lowerRange = Math.Min(angleBetweenCenters, intersectionAvoidDirectionAngle) - MathF.HalfPi;
		var higherRange = Math.Max(angleBetweenCenters, intersectionAvoidDirectionAngle) + MathF.HalfPi;
		RandomBox<float> stack = new RandomBox<float>();
		for (float angle = lowerRange; angle <= higherRange; angle += MathF.TwoPi / 90)
			stack.Put(angle);
		while (!stack.IsEmpty)
		{
			// Angles come out in whatever order RandomBox.Take gives them; each angle is tried
			// once.
			var pickedAngle = stack.Take();
			Float2 direction = Float2.FromPolarCoordinates(pickedAngle, 1);
			// A candidate is only bisected if shifting by the current best distance already clears
			// the static area.
			var movedArea = movingArea.Transform(zero => zero.Add(direction * knownAvoidDirectionDistance));
			var intersections = movedArea.Intersection(staticArea, epsilon).ToArray();
			if(intersections.Length == 0)
			{
				// The predicate shifts the original moving area by dist along the picked direction
				// and reports whether no intersection remains. It also overwrites movedArea and
				// intersections. The search result is used both as the new best distance and as
				// the length of the result.
				var binarySearchResult = BisectionHelper.BinarySearchOpen(dist =>
					{
						var delta = direction * dist;
						movedArea = movingArea.Transform(zero => zero.Add(delta));
						intersections = movedArea.Intersection(staticArea, epsilon).ToArray();
						return intersections.Length == 0;
					}, knownAvoidDirectionDistance, -knownAvoidDirectionDistance / 10, epsilon);
				knownAvoidDirectionDistance = binarySearchResult;
				result= direction * binarySearchResult;
			}
		}
		return result;
	}

	/// <summary>
	/// Casts a ray from the point, starting along +X, and counts crossings separately for each
	/// closed loop. If the ray runs parallel to a segment or passes through a segment endpoint, the
	/// whole scan restarts with a random direction. The answer comes from the loop nearest the
	/// point, using its crossing parity and orientation.
	/// </summary>
	public static bool Contains(this Area<Float2> area, Float2 point, float epsilon)
	{
		var ray = new Ray<Float2>(point, new Float2(1, 0).Normalize());
		List<KeyValuePair<IEnumerable<IBezier<Float2>>, List<Crossing>>> subAreaCrossings;
		while (true)
		{
			subAreaCrossings = new();
			foreach (var subArea in area.GetSegments().Split(epsilon))
			{
				var subAreaIsCcw = subArea.IsCounterClockwise();
				List<Crossing> crossings = new();
				foreach (var bezier in subArea)
				{
					if (bezier.GetDirection().EpsilonEquals(ray.Direction, epsilon))
					{
						ray = new Ray<Float2>(point, Float2.MakeRandom().Normalize());
						// Jumping to next skips the break, so the while loop rescans every loop
						// with the new ray and discards the crossings gathered so far.
						goto next;
					}
					foreach (var crossing in BezierTools.FindIntersections(bezier, ray, epsilon))
					{
						var crossingPoint = crossing.CalculatePoint();
						var start = bezier.GetControlPoints().First();
						var end = bezier.GetControlPoints().Last();
						var startDistance = crossingPoint.DistanceTo(start);
						var endDistance = crossingPoint.DistanceTo(end);
						// A hit within epsilon of a segment's end is where two Beziers meet, so it
						// could be counted twice or not at all. The exception is when the query
						// point itself is that endpoint.
						if ((startDistance < epsilon && !point.EpsilonEquals(start, epsilon)) ||
							endDistance < epsilon && !point.EpsilonEquals(end, epsilon))
						{
							ray = new Ray<Float2>(point, Float2.MakeRandom().Normalize());
							goto next;
						}
						Crossing crossingData = new Crossing(subAreaIsCcw, crossingPoint.DistanceTo(point), crossingPoint);
						crossings.Add(crossingData);
					}
				}
				subAreaCrossings.Add(new(subArea, crossings));
			}
			break;
next:;
		}

		// Only an area with no segments yields no loops; then the orientation of the whole segment
		// list decides.
		if (subAreaCrossings.Count == 0)
			return area.GetSegments().IsCounterClockwise();
		var bestArea = subAreaCrossings.First().Key;
		var closestCrossingDistance = float.PositiveInfinity;
		var bestAreaCrossingsCount = subAreaCrossings.First().Value.Count;
		// With a single loop, the first loop's count is used as is. Otherwise the loop whose
		// nearest point lies closest to the query point wins.
		if (subAreaCrossings.Count > 1)
			foreach (var subAreaCrossing in subAreaCrossings)
			{
				var closestCrossingPoint = subAreaCrossing.Key.FindNearestPoint(point, epsilon);
				var distanceToClosestCrossingPoint = closestCrossingPoint.DistanceTo(point);
				if (distanceToClosestCrossingPoint < closestCrossingDistance)
				{
					closestCrossingDistance = distanceToClosestCrossingPoint;
					bestArea = subAreaCrossing.Key;
					bestAreaCrossingsCount = subAreaCrossing.Value.Count;
				}
			}
		// For a clockwise loop an odd count means inside. For a counterclockwise loop an even
		// count means inside.
		var isOdd = bestAreaCrossingsCount % 2 != 0;
		if (!bestArea.IsCounterClockwise())
		{
			return isOdd;
		}
		return !isOdd;

	}

	/// <summary>
	/// Returns one area for each separate loop of the overlap. The list is empty when no edge of
	/// this area lies inside the other.
	/// </summary>
	public static IEnumerable<Area<Float2>> Intersection(this Area<Float2> thisArea, Area<Float2> otherArea, float epsilon)
	{
		try
		{
			var process = Process(thisArea, otherArea, epsilon);
			AssertValidPath(process);
			PointSet<Float2> processedPoints = new(epsilon);
			var list = new List<Area<Float2>>();
			VisitAllPoints(process, point =>
			{
				// Each unvisited vertex whose outgoing edge lies inside the other area starts a
				// new loop. ParseEdges marks every point it passes, so the same loop is not
				// emitted again from another of its vertices.
				if (point.NextEdge.IsInsideAnother && !processedPoints.Contains(point.Point))
				{
					list.Add(new(point.ParseEdges(processedPoints.AddPoint).Select(zero => zero.GetBezier())));
				}
			});
			return list;

		}
		catch (AreaIntersectionProcessException exception)
		{
			// The internal exception is wrapped with epsilon and both input areas.
			throw new FindAreaIntersectionException<Float2>(epsilon, exception, thisArea, otherArea);
		}
	}

	/// <summary>
	/// Thrown whenever a ring's links or edge data break the rules the processing expects.
	/// Intersection catches it.
	/// </summary>
	private class AreaIntersectionProcessException : System.Exception
	{
		public AreaIntersectionProcessException() { }
		public AreaIntersectionProcessException(string message) : base(message) { }
	}

	/// <summary>
	/// A vertex in one ring. Its previous and next EdgeRecords link it to its neighbours, and
	/// BoundVertex points to the matching vertex on the other ring at a crossing.
	/// </summary>
	private class PathProcessVertex
	{
		/// <summary>
		/// True for vertices on the first area passed to Process, false for the second area's ring.
		/// </summary>
		public bool IsThis;
		public Float2 Point;
		public IBezier<Float2> NextBezier;
		public EdgeRecord NextEdge;
		/// <summary>
		/// True for vertices made from a Bezier's start, false for vertices added by splitting at a
		/// crossing.
		/// </summary>
		public bool IsOriginalVertex;
		public PathProcessVertex? BoundVertex;
		public PathProcessVertex? Next => NextEdge.End;
		public EdgeRecord PreviousEdge;

		/// <summary>
		/// Stays on this ring when the vertex is unbound or its own outgoing edge is inside the
		/// other area. Otherwise it crosses to the bound vertex and follows that ring's outgoing
		/// edge, so a trace always takes the piece that lies inside.
		/// </summary>
		public Tuple<PathProcessVertex, EdgeRecord> GetIntersectingNext()
		{
			if (BoundVertex == null)
			{
				return Tuple.Create(NextEdge.End, NextEdge);
			}
			if (NextEdge.IsInsideAnother)
			{
				return Tuple.Create(NextEdge.End, NextEdge);
			}
			return Tuple.Create(BoundVertex.NextEdge.End, BoundVertex.NextEdge);
		}
		/// <summary>
		/// Merges the incoming and outgoing edges into one edge that skips this vertex. It only
		/// allows this when both edges share a Bezier and an inside flag. The vertex's own fields
		/// are left alone; it drops out because its neighbours now point past it.
		/// </summary>
		public void Remove()
		{
			if (PreviousEdge.IsInsideAnother != NextEdge.IsInsideAnother)
				throw new AreaIntersectionProcessException();
			if (PreviousEdge.OwnerBezier != NextEdge.OwnerBezier)
				throw new AreaIntersectionProcessException();
			var replacementEdge = new EdgeRecord()
			{
				Start = PreviousEdge.Start,
				StartT = PreviousEdge.StartT,
				End = NextEdge.End,
				EndT = NextEdge.EndT,
				OwnerBezier = PreviousEdge.OwnerBezier,
				IsInsideAnother = PreviousEdge.IsInsideAnother
			};
			PreviousEdge.Start.NextEdge = replacementEdge;
			NextEdge.End.PreviousEdge = replacementEdge;
		}

		public override string ToString()
		{
			if (BoundVertex != null)
			{
				return Point + ". bound.";
			}
			else
			{
				return Point.ToString();
			}
		}
	}
	/// <summary>
	/// A piece of OwnerBezier from parameter StartT at Start to parameter EndT at End. Parameters
	/// always refer to the whole original Bezier.
	/// </summary>
	private class EdgeRecord
	{
		public PathProcessVertex End;
		public float EndT;
		public bool IsInsideAnother;
		public IBezier<Float2> OwnerBezier;
		public PathProcessVertex Start;
		public float StartT;

		public IBezier<Float2> GetBezier()
		{
			// EndT is remapped into the parameter range left after the first subdivision. For
			// example, StartT 0.5 and EndT 0.75 give endt 0.5.
			var endt = (EndT - StartT) / (1 - StartT);
			return this.OwnerBezier.Subdivide(StartT, 0f).Item2.Subdivide(endt, 0f).Item1;
		}

		public Float2 GetMiddlePoint()
		{
			// The midpoint is taken in parameter space, not by arc length.
			float t = MathF.Lerp(this.StartT, this.EndT, 0.5f);
			return this.OwnerBezier.CalculatePoint(t);
		}
		/// <summary>
		/// Replaces this edge with two edges that meet at a new, unbound vertex at t. For example,
		/// splitting an edge spanning 0..1 at 0.3 gives edges 0..0.3 and 0.3..1. The new edges keep
		/// the default inside flag of false until SetIsInsideAnother runs.
		/// </summary>
		public PathProcessVertex Split(float t, bool isThis)
		{
			if (t < this.StartT || t > this.EndT)
			{
				throw new AreaIntersectionProcessException();
			}
			var newVertex = new PathProcessVertex()
			{
				IsThis = isThis,
				NextBezier = this.OwnerBezier,
				Point = this.OwnerBezier.CalculatePoint(t)
			};
			var edge1 = new EdgeRecord()
			{
				Start = this.Start,
				StartT = this.StartT,
				End = newVertex,
				EndT = t,
				OwnerBezier = this.OwnerBezier,
			};
			var edge2 = new EdgeRecord()
			{
				Start = newVertex,
				StartT = t,
				End = this.End,
				EndT = this.EndT,
				OwnerBezier = this.OwnerBezier,
			};
			newVertex.PreviousEdge = edge1;
			newVertex.NextEdge = edge2;
			this.Start.NextEdge = edge1;

			this.End.PreviousEdge = edge2;
			return newVertex;
		}

		public override string ToString()
		{
			return this.Start + " : " + this.End;
		}
	}
	/// <summary>
	/// A ray hit kept for one loop in Contains; only the number of hits per loop is used there.
	/// </summary>
	private class Crossing
	{
		public readonly float Distance;
		public readonly bool IsCcw;
		public readonly Float2 Point;

		public Crossing(bool isCcw, float distance, Float2 point)
		{
			IsCcw = isCcw;
			Distance = distance;
			Point = point;
		}
	}

	/// <summary>
	/// Splits the segments into closed loops, walks each loop backwards and yields Invert of every
	/// Bezier.
	/// </summary>
	public static IEnumerable<IBezier<TVector>> Invert<TVector>(this IEnumerable<IBezier<TVector>> shapes, float epsilon) where TVector : IVector<TVector>, IEpsilonEquatable<TVector, float>
	{
		foreach (var shape in shapes.Split(epsilon))
		{
			foreach (var bezier in shape.Reverse())
			{
				yield return bezier.Invert();
			}
		}
	}

	/// <summary>
	/// Groups consecutive Beziers into loops, closing a loop when a Bezier ends within epsilon of
	/// that loop's first start point. For example, A→B, B→C, C→A yields one loop of three. Trailing
	/// Beziers that never close throw, but only after earlier loops have already been yielded.
	/// </summary>
	public static IEnumerable<IEnumerable<IBezier<TVector>>> Split<TVector>(this IEnumerable<IBezier<TVector>> shape, float epsilon) where TVector : IVector<TVector>, IEpsilonEquatable<TVector, float>
	{
		bool unclosed = false;
		var currentShape = new List<IBezier<TVector>>();
		TVector firstPoint = default;
		foreach (var bezier in shape)
		{
			if (!unclosed)
			{
				unclosed = true;
				firstPoint = bezier.GetStartPoint();
			}
			currentShape.Add(bezier);
			var end = bezier.GetEndPoint();
			if (!end.EpsilonEquals(firstPoint, epsilon))
				continue;
			yield return currentShape;

			unclosed = false;
			currentShape = new();
		}
		if (unclosed)
			throw new InvalidOperationException("Unclosed shape.");
	}

	public static Area<TVector> Transform<TVector>(this Area<TVector> area, Func<TVector, TVector> transform) where TVector : IVector<TVector>, IEpsilonEquatable<TVector, float>
	{
		// Builds a new area from every segment, with transform applied to its points.
		return new Area<TVector>(area.GetSegments().Select(zero => zero.Transform(transform)));
	}

	/// <summary>
	/// Tests every pair of original Beziers from the two rings for crossings. At each crossing it
	/// reuses an original vertex within epsilon or splits the edge, then binds the pair. Pairs are
	/// skipped when either end is already bound, so no vertex gets two partners. Inside flags must
	/// be set before repeated crossings are marked, and removal happens only after both walks, so
	/// no ring is changed while it is being walked.
	/// </summary>
	private static PathProcessVertex Process(Area<Float2> a, Area<Float2> b, float epsilon)
	{
		var vertices = CreateAreaPath(a.GetSegments(), true, b, epsilon).ToArray();
		var otherVertices = CreateAreaPath(b.GetSegments(), false, a, epsilon).ToArray();

		void Intersection(PathProcessVertex thisPathProcessVertex, PathProcessVertex otherPathProcessVertex)
		{
			// Crossings are found at a quarter of epsilon, a finer tolerance than the one used to
			// match existing vertices.
			var intersections = BezierTools.FindIntersections(thisPathProcessVertex.NextBezier, otherPathProcessVertex.NextBezier, epsilon / 4);
			foreach (var intersection in intersections)
			{
				intersection.AssertEpsilon(epsilon / 4f);
				var point = intersection.CalculatePoint();
				FindVertex(thisPathProcessVertex, point, epsilon, out var newVertex);
				FindVertex(otherPathProcessVertex, point, epsilon, out var otherNewVertex);
				if (newVertex != null && newVertex.BoundVertex != null) continue;
				if (otherNewVertex != null && otherNewVertex.BoundVertex != null) continue;
				if (newVertex == null)
				{
					newVertex = Split(thisPathProcessVertex, intersection.T1, true);
				}
				if (otherNewVertex == null)
				{
					otherNewVertex = Split(otherPathProcessVertex, intersection.T2, false);
				}
				newVertex.BoundVertex = otherNewVertex;
				otherNewVertex.BoundVertex = newVertex;
				AssertValidPath(thisPathProcessVertex);
				AssertValidPath(otherPathProcessVertex);
			}
		}

		foreach (var vertexA in vertices)
		{
			foreach (var vertexB in otherVertices)
			{
				Intersection(vertexA, vertexB);
			}
		}

		AssertValidPath(vertices.First());
		AssertValidPath(otherVertices.First());
		CountVertices(vertices[0]);
		CountVertices(otherVertices[0]);
		SetIsInsideAnother(vertices.First(), b, epsilon);
		SetIsInsideAnother(otherVertices.First(), a, epsilon);
		List<PathProcessVertex> verticesToRemove = new List<PathProcessVertex>();

		// A bound vertex whose incoming and outgoing edges share an inside flag is a touch, not a
		// real crossing, so both partners are unbound. Only split vertices are queued for removal;
		// original vertices stay in the ring.
		void MarkRepeatedVertex(PathProcessVertex x)
		{
			if (x.BoundVertex != null
				&& x.NextEdge.IsInsideAnother == x.PreviousEdge.IsInsideAnother)
			{
				var otherVertex = x.BoundVertex;
				otherVertex.BoundVertex = null;
				x.BoundVertex = null;
				if (!otherVertex.IsOriginalVertex && otherVertex.NextEdge.IsInsideAnother == otherVertex.PreviousEdge.IsInsideAnother)
				{
					verticesToRemove.Add(otherVertex);
				}
				if (!x.IsOriginalVertex)
				{
					verticesToRemove.Add(x);
				}
			}
		}

		VisitAllPoints(vertices.First(), MarkRepeatedVertex);
		VisitAllPoints(otherVertices.First(), MarkRepeatedVertex);
		CountVertices(vertices[0]);
		CountVertices(otherVertices[0]);
		foreach (var pathProcessVertex in verticesToRemove)
		{
			pathProcessVertex.Remove();
		}
		AssertValidPath(vertices.First());
		AssertValidPath(otherVertices.First());

		return vertices.First(zero => !verticesToRemove.Contains(zero));
	}

	/// <summary>
	/// Makes one original vertex per Bezier at its first control point. Each vertex is joined to
	/// the next by an edge spanning 0..1, and the circular list closes the last vertex onto the
	/// first.
	/// </summary>
	private static IEnumerable<PathProcessVertex> CreateAreaPath(IEnumerable<IBezier<Float2>> source, bool isThis,
		Area<Float2> other, float epsilon)
	{
		CircularLinkedList<PathProcessVertex> vertices = new CircularLinkedList<PathProcessVertex>();
		// Create the vertices
		foreach (var bezier in source)
		{
			var point = bezier.GetControlPoints().First();
			PathProcessVertex vertex = new PathProcessVertex()
			{
				Point = point,
				IsThis = isThis,
				NextBezier = bezier,
				IsOriginalVertex = true,
			};
			vertices.Add(vertex);
		}

		// link vertices
		foreach (var node in vertices.Nodes)
		{
			var current = node.Item;
			var next = node.Next.Item;
			EdgeRecord edge = new EdgeRecord()
			{
				Start = current,
				StartT = 0,
				OwnerBezier = current.NextBezier,
				End = next,
				EndT = 1,
			};
			current.NextEdge = edge;
			next.PreviousEdge = edge;
		}

		AssertValidPath(vertices.First());

		return vertices;
	}

	/// <summary>
	/// Walks the ring once from vertexA and throws in three cases: a vertex is met twice before
	/// returning to the start, a vertex's PreviousEdge does not end at it, or a split vertex has no
	/// binding.
	/// </summary>
	private static void AssertValidPath(PathProcessVertex vertexA)
	{
		HashSet<PathProcessVertex> processedVertices = new HashSet<PathProcessVertex>(ReferenceEqualityComparer<PathProcessVertex>.Instance);
		var currentVertex = vertexA;
		do
		{
			if (processedVertices.Contains(currentVertex))
				throw new AreaIntersectionProcessException("Vertex already processed.");
			processedVertices.Add(currentVertex);
			if (currentVertex.PreviousEdge.End != currentVertex)
				throw new AreaIntersectionProcessException("Invalid link.");
			currentVertex = currentVertex.NextEdge.End;
			if (!currentVertex.IsOriginalVertex && currentVertex.BoundVertex == null)
				throw new AreaIntersectionProcessException();
		}
		while (vertexA != currentVertex);
	}

	/// <summary>
	/// Counts the vertices with one full walk of the ring.
	/// </summary>
	private static int CountVertices(PathProcessVertex startingVertex)
	{
		int result = 0;
		VisitAllPoints(startingVertex, _ => result++);
		return result;
	}

	/// <summary>
	/// The parameter t is on the vertex's original Bezier, which earlier crossings may already have
	/// cut into several edges. For example, after splits at 0.3 and 0.6, t = 0.7 skips the edges
	/// 0..0.3 and 0.3..0.6 and splits 0.6..1. Walking onto another Bezier throws.
	/// </summary>
	private static PathProcessVertex Split(PathProcessVertex vertex, float t, bool isThis)
	{
		var current = vertex.NextEdge;
		while (current.EndT < t)
		{
			current = current.End.NextEdge;
			if (current.OwnerBezier != vertex.NextBezier)
				throw new AreaIntersectionProcessException();
		}

		return current.Split(t, isThis);
	}

	/// <summary>
	/// Finds the nearest point on each Bezier and keeps the one with the smallest squared distance.
	/// </summary>
	private static TVector FindNearestPoint<TVector>(this IEnumerable<IBezier<TVector>> source, TVector point, float epsilon) where TVector : IVector<TVector>
	{
		var nearestPoints = source.Select(zero => zero.FindNearestPoint(point, epsilon));
		return EnumerableExtensions.Min2(nearestPoints, zero => zero.DistanceToSquared(point));
	}

	/// <summary>
	/// Sums (x - prevX) * (y + prevY) over consecutive Min corners of each segment's start-to-end
	/// range, and a negative sum counts as counterclockwise. For example, corners (0,0), (1,0),
	/// (1,1), (0,1) give terms 0, 0, 0 and (0-1)*(1+1) = -2, so it returns true.
	/// </summary>
	private static bool IsCounterClockwise(this IEnumerable<IBezier<Float2>> source)
	{
		CircularLinkedList<Range<Float2>> boundingBoxes = new CircularLinkedList<Range<Float2>>(source.Select(zero => new Range<Float2>(zero.CalculatePoint(0), zero.CalculatePoint(1))));
		float result = 0;
		foreach (var node in boundingBoxes.Nodes)
		{
			var minX = node.Item.Min;
			var minPrev = node.Previous.Item.Min;
			result += (minX.X - minPrev.X) * (minX.Y + minPrev.Y);
		}

		return result < 0;
	}

	/// <summary>
	/// Builds the source text of a test method that rebuilds both areas and expects one
	/// intersection area. The braces are doubled because AppendFormat treats single braces as
	/// placeholders.
	/// </summary>
	private static string TestStuff(Area<Float2> a, Area<Float2> b, float epsilon)
	{
		var stringBuilder = new StringBuilder();
		stringBuilder.AppendFormat("[Test] public void SemiSyntheticIntersectionTest{1}() {{" +
			"var epsilon = {0}f; var area1 = new Area<Float2>(", epsilon, DateTime.Now.ToString("yyMMddhhmmss"));
		stringBuilder.Append(Bezier.ToCsharpConstruction(a.GetSegments()));
		stringBuilder.Append(");");
		stringBuilder.Append("var area2 = new Area<Float2>(");
		stringBuilder.Append(Bezier.ToCsharpConstruction(b.GetSegments()));
		stringBuilder.Append("); try{" +
			"var intersection = area1.Intersection(area2, epsilon).ToArray(); " +
			"Assert.AreEqual(1, intersection.Length);" +
			"}catch(InvalidOperationException){" +
			"Bezier2DRenderer.Render(area1, area2);throw;" +
			"}}");
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Flags each edge by testing its parameter midpoint against the other area. This runs after
	/// all splits, when each edge should lie wholly on one side.
	/// </summary>
	private static void SetIsInsideAnother(PathProcessVertex first, Area<Float2> other, float epsilon)
	{
		VisitAllPoints(first, vertex =>
		{
			var middlePoint = vertex.NextEdge.GetMiddlePoint();
			vertex.NextEdge.IsInsideAnother = other.Contains(middlePoint, epsilon);
		});
	}

	/// <summary>
	/// Runs the action once per vertex, following NextEdge until it is back at the start. The start
	/// vertex must still be in the ring.
	/// </summary>
	private static void VisitAllPoints(PathProcessVertex vertex, Action<PathProcessVertex> action)
	{
		var firstVertex = vertex;
		var currentVertex = firstVertex;
		do
		{
			action(currentVertex);
			currentVertex = currentVertex.NextEdge.End;
		}
		while (firstVertex != currentVertex);
	}


	/// <summary>
	/// Lazily yields the edges of one overlap loop and marks each visited point. It moves with
	/// GetIntersectingNext and stops on reaching the start vertex or its partner on the other ring.
	/// A chosen edge that is not inside throws.
	/// </summary>
	private static IEnumerable<EdgeRecord> ParseEdges(this PathProcessVertex vertex, Action<Float2> markPoint)
	{
		var firstVertex = vertex;
		var currentVertex = firstVertex;
		while (true)
		{
			markPoint(currentVertex.Point);
			var intersecingNext = currentVertex.GetIntersectingNext();
			var intersectingNextVertex = intersecingNext.Item1;
			var intersectingNextEdge = intersecingNext.Item2;
			if (!intersectingNextEdge.IsInsideAnother)
				throw new AreaIntersectionProcessException();
			yield return intersectingNextEdge;
			if (intersectingNextVertex == firstVertex || intersectingNextVertex == firstVertex.BoundVertex)
				break;
			currentVertex = intersectingNextVertex;
		}
	}



	/// <summary>
	/// Looks only at original vertices within epsilon of point, and sets newVertex to null when
	/// none match. More than one match throws, since the crossing could not be placed.
	/// </summary>
	private static void FindVertex(PathProcessVertex vertex, Float2 point, float epsilon, out PathProcessVertex newVertex)
	{
		newVertex = null;
		var firstVertex = vertex;
		var currentVertex = firstVertex;
		do
		{
			if (currentVertex.Point.EpsilonEquals(point, epsilon)
				&& currentVertex.IsOriginalVertex)
			{
				if (newVertex != null)
					throw new AreaIntersectionProcessException();
				newVertex = currentVertex;
			}
			currentVertex = currentVertex.NextEdge.End;
		} while (firstVertex != currentVertex);
	}
}
