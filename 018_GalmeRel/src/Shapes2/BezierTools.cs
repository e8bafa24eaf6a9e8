/*
 * Supplies geometry helpers for Bezier curves: a control-point or sampled-walk comparison,
 * curve–curve and curve–ray intersection searches that keep halving curves and pruning by bounding
 * boxes, a nearest-point search, flattening into straight segments, and reversal or mapping of
 * control points. The intersection searches track each sub-curve's parameter range on the original
 * curve, so the parameters they report refer to the caller's curves. Both searches raise the
 * shared static MaxDepth as they descend. The exception types at the end carry the inputs of a
 * failed search and render them as C# construction code, so the case can be rebuilt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Alpha;

namespace GalmeRel.Shapes2
{
	public static class BezierTools
	{
		/// <summary>
		/// Evaluated lazily: each curve's point at t = 0 is computed only when the sequence is
		/// enumerated.
		/// </summary>
		public static IEnumerable<TVector> EnumerateVertices<TVector>(this IEnumerable<IBezier<TVector>> beziers) where TVector : IVector<TVector>
		{
			return beziers.Select(x => x.GetStartPoint());
		}

		/// <summary>
		/// Public, static and only ever raised by the two intersection searches, so every call and
		/// thread shares it and nothing in this class resets it.
		/// </summary>
		public static int MaxDepth = 0;

		/// <summary>
		/// With equal control-point counts the curves match only if their control points match
		/// pairwise within epsilon. The same shape built from differently placed control points
		/// therefore counts as different.
		/// </summary>
		public static bool AreSame<TVector>(IBezier<TVector> bezier1, IBezier<TVector> bezier2, float epsilon)
			where TVector : IVector<TVector>, IEpsilonEquatable<TVector, float>
		{
			var points1 = bezier1.GetControlPoints()
			 .ToArray();
			var points2 = bezier2.GetControlPoints()
			 .ToArray();
			if (points1.Length == points2.Length)
			{
				for (int i = 0; i < points1.Length; i++)
					if (!points1[i].EpsilonEquals(points2[i], epsilon))
						return false;

				return true;
			}
			// Walks both curves with the same parameter step of epsilon and requires each
			// sampled pair of points to stay within epsilon; the loop stops once either parameter
			// passes 1.
			var step = epsilon;

			var t1 = 0f;
			var t1Old = 0f;

			var t2 = 0f;
			var t2Old = 0f;
			while (true)
			{
				if (t1 > 1 || t2 > 1)
					break;

				// A matching pair advances both parameters. Otherwise one curve may lag: after t2
				// falls back to t2Old, the next pass repeats the now-matching pair and advances
				// both. With epsilon 0.1 each curve is sampled at roughly t = 0, 0.1, 0.2 and so
				// on.
				if (bezier1.CalculatePoint(t1).EpsilonEquals(bezier2.CalculatePoint(t2), epsilon))
				{
					t1Old = t1;
					t1 += step;

					t2Old = t2;
					t2 += step;
				}
				else if (bezier1.CalculatePoint(t1).EpsilonEquals(bezier2.CalculatePoint(t2Old), epsilon))
					t2 = t2Old;
				else if (bezier1.CalculatePoint(t1Old).EpsilonEquals(bezier2.CalculatePoint(t2), epsilon))
					t1 = t1Old;
				else
					return false;
			}

			return true;
		}

		public static IEnumerable<BezierIntersection<TVector>> FindIntersections<TVector>(IBezier<TVector> bezier1, IBezier<TVector> bezier2, float epsilon)
			where TVector : IVector<TVector>, IEpsilonEquatable<TVector, float>
		{
			// Curves judged the same return no intersections at all.
			if (AreSame(bezier1, bezier2, epsilon))
				return Enumerable.Empty<BezierIntersection<TVector>>();

			// The search yields pairs of (t on bezier1, t on bezier2). EliminateClose receives
			// them keyed by the point on bezier1, with a threshold of twice epsilon.
			var intersections = ComputeIntersectingRangesThroughBoundingBoxesSubdivision(bezier1, bezier2, epsilon, new Range<float>(0, 1), new Range<float>(0, 1), 0).ToArray();

			return intersections
				.EliminateClose(x => bezier1.CalculatePoint(x.Item1), epsilon * 2)
				.Select(x => new BezierIntersection<TVector>(bezier1, bezier2, x.Item1, x.Item2))
			 ;
		}

		/// <summary>
		/// One crossing, stored as a parameter on each curve rather than as a point.
		/// </summary>
		public class BezierIntersection<TVector>
			where TVector : IVector<TVector>
		{
			public readonly IBezier<TVector> Bezier1;
			public readonly IBezier<TVector> Bezier2;
			public readonly float T1;
			public readonly float T2;

			public BezierIntersection(IBezier<TVector> bezier1, IBezier<TVector> bezier2, float t1, float t2)
			{
				Bezier1 = bezier1;
				Bezier2 = bezier2;
				T1 = t1;
				T2 = t2;
			}

			public TVector CalculatePoint()
			{
				// The two parameters only approximately hit the same spot, so the point is taken
				// halfway between the two curve points.
				return Bezier1.CalculatePoint(T1).Lerp(Bezier2.CalculatePoint(T2), 0.5f);
			}

			public void AssertEpsilon(float epsilon)
			{
				// Throws when the two curve points lie more than epsilon apart.
				if (Bezier1.CalculatePoint(T1).DistanceTo(Bezier2.CalculatePoint(T2)) > epsilon)
					throw new InvalidOperationException();
			}
		}

		public static IEnumerable<RayIntersection<TVector>> FindIntersections<TVector>(IBezier<TVector> bezier, Ray<TVector> ray, float epsilon)
			where TVector : IVector<TVector>, IEpsilonEquatable<TVector, float>
		{
			// Unlike the curve–curve search, this one runs no sameness check and yields plain
			// parameters on the single curve.
			var intersections = ComputeIntersections(bezier, ray, epsilon, new Range<float>(0, 1), 0).ToArray();

			return intersections.EliminateClose(bezier.CalculatePoint, epsilon * 2).Select(x => new RayIntersection<TVector>(x, bezier));
		}

		public class RayIntersection<TVector>
			where TVector : IVector<TVector>
		{
			public readonly IBezier<TVector> Bezier;
			public readonly float T;

			public RayIntersection(float x, IBezier<TVector> bezier)
			{
				T = x;
				Bezier = bezier;
			}

			public TVector CalculatePoint()
			{
				return Bezier.CalculatePoint(T);
			}
		}

		/// <summary>
		/// Pairs a sub-curve with its straight chord, whose StartT and EndT are parameters on the
		/// curve Linearize was given.
		/// </summary>
		private class SubdivisionEntry<TVector> where TVector : IVector<TVector>
		{
			public BezierLinearizedSegment<TVector> Segment;
			public IBezier<TVector> Bezier;
		}

		/// <summary>
		/// Samples ControlPointsCount × 10 points evenly over [0, 1]. A cubic has 4 control points,
		/// giving 40 samples with tStep = 1/39. Squared distances avoid square roots.
		/// </summary>
		public static TVector FindNearestPoint<TVector>(this IBezier<TVector> bezier, TVector point, float epsilon) where TVector : IVector<TVector>
		{
			var lutEntriesCount = bezier.ControlPointsCount * 10;
			float tStep = 1f / (lutEntriesCount - 1);

			var entries = new LutEntry<TVector>[lutEntriesCount];
			float t = 0;
			for (int i = 0; i < lutEntriesCount; i++, t += tStep)
			{
				entries[i] = new LutEntry<TVector>
				{
					Point = bezier.CalculatePoint(t),
					T = t
				};
				entries[i].Distance = entries[i].Point.DistanceToSquared(point);
			}

			var minEntry = entries.Min2(x => x.Distance);
			// The tolerance is squared to compare with squared distances. The search starts one
			// sample spacing to either side of the best sample.
			return TuneNearestPoint(bezier, point, minEntry.T, minEntry.Distance, tStep, epsilon * epsilon).Point;
		}

		/// <summary>
		/// Runs a local descent on squared distance. It steps to t ± offset when that is closer,
		/// and halves the offset when neither side is.
		/// </summary>
		private static LutEntry<TVector> TuneNearestPoint<TVector>(IBezier<TVector> bezier, TVector point, float t, float distance, float offset, float epsilon)
			where TVector : IVector<TVector>
		{
			while (true)
			{
				var t1 = t - offset;
				var t2 = t + offset;
				var point1 = bezier.CalculatePoint(t1);
				var point2 = bezier.CalculatePoint(t2);
				var distance1 = point.DistanceToSquared(point1);
				var distance2 = point.DistanceToSquared(point2);

				// It returns only once the offset is below the tolerance and a neighbour's squared
				// distance is within that tolerance of the current one.
				if (offset < epsilon)
					if (distance1.EpsilonEquals(distance, epsilon) || distance2.EpsilonEquals(distance, epsilon))
						return new LutEntry<TVector>
						{
							Distance = distance,
							Point = bezier.CalculatePoint(t),
							T = t
						};

				// The search moves only to strictly closer neighbours inside [0, 1], although
				// out-of-range points are still evaluated. Example: at t = 0.3 with offset 0.025
				// it tries 0.275 and 0.325.
				if (t1 >= 0 && distance1 < distance)
				{
					t = t1;
					distance = distance1;
				}
				else if (t2 <= 1 && distance2 < distance)
				{
					t = t2;
					distance = distance2;
				}
				else
					offset = offset / 2;
			}
		}

		private struct LutEntry<TVector>
		{
			public TVector Point;
			public float Distance;
			public float T;
		}

		/// <summary>
		/// Returns the normalized chord from the first to the last control point, not the tangent
		/// at any parameter.
		/// </summary>
		public static TVector GetDirection<TVector>(this IBezier<TVector> bezier) where TVector : IVector<TVector>
		{
			var controlPoints = bezier.GetControlPoints();
			return controlPoints.Last().Subtract(controlPoints.First()).Normalize();
		}

		public static TVector GetEndPoint<TVector>(this IBezier<TVector> bezier) where TVector : IVector<TVector>
		{
			return bezier.CalculatePoint(1);
		}

		public static TVector GetStartPoint<TVector>(this IBezier<TVector> bezier) where TVector : IVector<TVector>
		{
			return bezier.CalculatePoint(0);
		}

		/// <summary>
		/// Reversing the control points of a Bezier curve traces the same shape with t replaced by
		/// 1 − t.
		/// </summary>
		public static IBezier<TVector> Invert<TVector>(this IBezier<TVector> bezier) where TVector : IVector<TVector>
		{
			return Bezier.Make(bezier.GetControlPoints().Reverse());
		}

		/// <summary>
		/// Splits at local t = 0.5 and gives each half a chord. The chords meet at the curve point
		/// at 0.5 and end at the parent's first and last control points.
		/// </summary>
		private static Tuple<SubdivisionEntry<TVector>, SubdivisionEntry<TVector>> ComputeSubdivision<TVector>(SubdivisionEntry<TVector> first)
			where TVector : IVector<TVector>
		{
			const float t = 0.5f;

			Tuple<IBezier<TVector>, IBezier<TVector>> subdivided = first.Bezier.Subdivide(t, 0);

			// Maps the local midpoint into parameters of the original curve. A segment spanning
			// [0.5, 1] splits at 0.75.
			var newTStart = first.Segment.StartT.Lerp(first.Segment.EndT, t);
			var newStart = first.Bezier.CalculatePoint(t);

			var endAndStart = first.Bezier.GetControlPoints().FirstLast();

			var first1 = new SubdivisionEntry<TVector>
			{
				Bezier = subdivided.Item1,
				Segment = new BezierLinearizedSegment<TVector>(first.Segment.StartT, newTStart, endAndStart.Item1, newStart)
			};
			var first2 = new SubdivisionEntry<TVector>
			{
				Bezier = subdivided.Item2,
				Segment = new BezierLinearizedSegment<TVector>(newTStart, first.Segment.EndT, newStart, endAndStart.Item2)
			};
			return new Tuple<SubdivisionEntry<TVector>, SubdivisionEntry<TVector>>(first1, first2);
		}

		/// <summary>
		/// Keeps replacing pieces with their two halves until every piece either has at most two
		/// control points or bounds whose largest extent is at most epsilon.
		/// </summary>
		public static IEnumerable<BezierLinearizedSegment<TVector>> Linearize<TVector>(this IBezier<TVector> bezier, float epsilon) where TVector : IVector<TVector>
		{
			var entries = new List<SubdivisionEntry<TVector>>();
			entries.Add(new SubdivisionEntry<TVector>
				{
					Bezier = bezier,
					Segment = new BezierLinearizedSegment<TVector>(0, 1, bezier.GetControlPoints().First(), bezier.GetControlPoints().Last())
				}
			);

			while (true)
			{
				bool isSomethingHappened = false;
				for (int i = 0; i < entries.Count; i++)
				{
					var entry = entries[i];

					if (entry.Bezier.ControlPointsCount <= 2)
						continue;

					if (entry.Bezier.GetBounds().GetMaxExtent() <= epsilon)
						continue;

					isSomethingHappened = true;
					// The halves are appended at the end and i steps back, so the entry shifted
					// into slot i is examined next. The appended halves are reached later in the
					// same pass.
					entries.RemoveAt(i);
					var pair = ComputeSubdivision(entry);
					entries.Add(pair.Item1);
					entries.Add(pair.Item2);
					i--;
				}

				if (!isSomethingHappened)
					break;
			}

			// Segments come out in split order, not by StartT. Splitting the left half of [left,
			// right] gives [right, left-left, left-right].
			return entries.Select(x => x.Segment);
		}

		public struct BezierLinearizedSegment<TVector>
		{
			public readonly float StartT;
			public readonly float EndT;
			public readonly TVector Start;
			public readonly TVector End;

			public BezierLinearizedSegment(float startT, float endT, TVector start, TVector end)
			{
				StartT = startT;
				EndT = endT;
				Start = start;
				End = end;
			}
		}

		/// <summary>
		/// Mapping only the control points equals transforming the whole curve when the transform
		/// is affine.
		/// </summary>
		public static IBezier<TVector> Transform<TVector>(this IBezier<TVector> bezier, Func<TVector, TVector> transform) where TVector : IVector<TVector>
		{
			var points = bezier.GetControlPoints().Select(transform);
			return Bezier.Make(points);
		}

		/// <summary>
		/// Prunes any piece whose bounding box the ray misses. A piece whose box is smaller than
		/// epsilon reports the middle of its parameter range.
		/// </summary>
		private static IEnumerable<float> ComputeIntersections<TVector>(IBezier<TVector> bezier, Ray<TVector> ray, float epsilon, Range<float> range, int d)
			where TVector : IVector<TVector>
		{
			if (d > MaxDepth)
				MaxDepth = d;

			var boundingBox = bezier.GetBounds();
			if (!ray.Intersects(boundingBox))
				yield break;

			if (boundingBox.GetMaxExtent() < epsilon)
			{
				yield return (range.Max - range.Min) / 2 + range.Min;
				yield break;
			}

			const float t = 0.5f;
			var subbeziers = bezier.Subdivide(t, epsilon);

			// Adjacent ranges overlap by epsilon of the parent range on each side. With range [0,
			// 1] and epsilon 0.01 they become [0, 0.51] and [0.49, 1].
			var range1 = new Range<float>(range.Min, MathF.Lerp(range.Min, range.Max, t + epsilon));
			var range2 = new Range<float>(MathF.Lerp(range.Min, range.Max, t - epsilon), range.Max);

			foreach (var v in ComputeIntersections(subbeziers.Item1, ray, epsilon, range1, d + 1))
				yield return v;
			foreach (var v in ComputeIntersections(subbeziers.Item2, ray, epsilon, range2, d + 1))
				yield return v;
		}

		/// <summary>
		/// One pending pair of sub-curves, with their parameter ranges on the original curves.
		/// </summary>
		private struct IntersectionFindParameters<TVector> where TVector : IVector<TVector>
		{
			public IBezier<TVector> bezier1;
			public IBezier<TVector> bezier2;
			public Range<float> t1;
			public Range<float> t2;
		}

		/// <summary>
		/// Processes pairs breadth-first from a queue. A pair survives only if its bounding boxes
		/// overlap, and each survivor yields all four combinations of halves. The parameter d only
		/// feeds MaxDepth.
		/// </summary>
		private static List<Tuple<float, float>> ComputeIntersectingRangesThroughBoundingBoxesSubdivision<TVector>(
			IBezier<TVector> bezier1, IBezier<TVector> bezier2, float epsilon, Range<float> t1, Range<float> t2, int d) where TVector : IVector<TVector>
		{
			if (d > MaxDepth)
				MaxDepth = d;

			var queue = new Queue<IntersectionFindParameters<TVector>>();
			var intersections = new List<Tuple<float, float>>();
			queue.Enqueue(new IntersectionFindParameters<TVector>
				{
					bezier1 = bezier1,
					bezier2 = bezier2,
					t1 = t1,
					t2 = t2,
				});

			while (queue.Count != 0)
			{
				// Pending pairs are capped at 20000. Past that cap the search throws, carrying the
				// original curves.
				if (queue.Count > 20000)
					throw new FindBeziersIntersectionException<TVector>(epsilon, bezier1, bezier2);

				var parameters = queue.Dequeue();
				var bezier1X = parameters.bezier1;
				var bezier2X = parameters.bezier2;
				var t1X = parameters.t1;
				var t2X = parameters.t2;

				var boundingBox1 = bezier1X.GetBounds();
				var boundingBox2 = bezier2X.GetBounds();
				if (boundingBox1.Intersects(boundingBox2, 0f))
				{
					var extent1 = boundingBox1.GetMaxExtent();
					var extent2 = boundingBox2.GetMaxExtent();

					var middleTs = Tuple.Create(t1X.Min.Lerp(t1X.Max, 0.5f), t2X.Min.Lerp(t2X.Max, 0.5f));
					// The original curves are evaluated at the middle of the tracked ranges, so
					// the hit is measured on the caller's curves and not on the small pieces.
					var point1 = bezier1.CalculatePoint(middleTs.Item1);
					var point2 = bezier2.CalculatePoint(middleTs.Item2);
					var distance = point1.DistanceTo(point2);
					// if distance < epsilon, we are close enough
					if (extent1 < epsilon && extent2 < epsilon && distance < epsilon)
					{
						// ugly hacks to ensure we don't confuse the solution
						var intersection = new BezierIntersection<TVector>(bezier1, bezier2, middleTs.Item1, middleTs.Item2);
						intersection.AssertEpsilon(epsilon);

						intersections.Add(middleTs);
						continue;
					}

					var t = 0.5f;
					var t2Sub = 0.5f;

					int dSub1 = 0;
					int dSub2 = 0;

					var subbeziers1 = bezier1X.Subdivide(t, dSub1);
					var subbeziers2 = bezier2X.Subdivide(t2Sub, dSub2);

					// With dSub1 = 0 the halves meet exactly at the middle. A range [0.5, 1]
					// splits into [0.5, 0.75] and [0.75, 1].
					var range1 = new Range<float>(t1X.Min, MathF.Lerp(t1X.Min, t1X.Max, t + dSub1));

					var range12 = new Range<float>(MathF.Lerp(t1X.Min, t1X.Max, t - dSub1), t1X.Max);

					var range2 = new Range<float>(t2X.Min, MathF.Lerp(t2X.Min, t2X.Max, t2Sub + dSub2));

					var range22 = new Range<float>(MathF.Lerp(t2X.Min, t2X.Max, t2Sub - dSub2), t2X.Max);

					// All four pairings of halves are queued, because a crossing can lie in any of
					// them.
					queue.Enqueue(new IntersectionFindParameters<TVector>
						{
							bezier1 = subbeziers1.Item1,
							bezier2 = subbeziers2.Item1,
							t1 = range1,
							t2 = range2,
						});
					queue.Enqueue(new IntersectionFindParameters<TVector>
						{
							bezier1 = subbeziers1.Item1,
							bezier2 = subbeziers2.Item2,
							t1 = range1,
							t2 = range22,
						});
					queue.Enqueue(new IntersectionFindParameters<TVector>
						{
							bezier1 = subbeziers1.Item2,
							bezier2 = subbeziers2.Item1,
							t1 = range12,
							t2 = range2,
						});
					queue.Enqueue(new IntersectionFindParameters<TVector>
						{
							bezier1 = subbeziers1.Item2,
							bezier2 = subbeziers2.Item2,
							t1 = range12,
							t2 = range22,
						});
				}
			}

			return intersections;
		}
	}

	/// <summary>
	/// Records the two areas so the failing input can be reproduced, with or without an inner
	/// exception.
	/// </summary>
	public class FindAreaIntersectionException<TVector> : AlgorithmProblemException where TVector : IVector<TVector>, IEpsilonEquatable<TVector, float>
	{
		public readonly Area<TVector> Area1;
		public readonly Area<TVector> Area2;

		public FindAreaIntersectionException(float epsilon, Area<TVector> area1, Area<TVector> area2) : base(epsilon)
		{
			Area1 = area1;
			Area2 = area2;
		}

		public FindAreaIntersectionException(float epsilon, Exception exception, Area<TVector> area1, Area<TVector> area2) : base(epsilon, exception)
		{
			Area1 = area1;
			Area2 = area2;
		}

		/// <summary>
		/// Emits one line of C# that rebuilds both areas from their segments, using the vector
		/// type's short name.
		/// </summary>
		protected override string MakeEntitiesConstructionCodeImpl()
		{
			var builder = new System.Text.StringBuilder();
			builder.AppendFormat("var area1 = new Area<{0}>(", typeof(TVector).Name);
			builder.Append(Bezier.ToCsharpConstruction(Area1.GetSegments()));
			builder.Append(");");
			builder.AppendFormat("var area2 = new Area<{0}>(", typeof(TVector).Name);
			builder.Append(Bezier.ToCsharpConstruction(Area2.GetSegments()));
			builder.Append(");");
			return builder.ToString();
		}
	}

	public class FindBeziersIntersectionException<TVector> : AlgorithmProblemException where TVector : IVector<TVector>
	{
		public readonly IBezier<TVector> Bezier1;
		public readonly IBezier<TVector> Bezier2;

		public FindBeziersIntersectionException(float epsilon, IBezier<TVector> bezier1, IBezier<TVector> bezier2) : base(epsilon)
		{
			Bezier1 = bezier1;
			Bezier2 = bezier2;
		}

		protected override string MakeEntitiesConstructionCodeImpl()
		{
			// Emits C# declarations that rebuild both curves of a failed curve–curve search.
			return "var bezier1 = " + Bezier.ToCsharpConstruction(Bezier1) + "; var bezier2 = " + Bezier.ToCsharpConstruction(Bezier2) + ";";
		}
	}

	public class FindRayBezierIntersectionException<TVector> : AlgorithmProblemException where TVector : IVector<TVector>
	{
		public readonly IBezier<TVector> Bezier;
		public readonly Ray<TVector> Ray;

		public FindRayBezierIntersectionException(float epsilon, IBezier<TVector> bezier, Ray<TVector> ray) : base(epsilon)
		{
			Bezier = bezier;
			Ray = ray;
		}

		protected override string MakeEntitiesConstructionCodeImpl()
		{
			var builder = new System.Text.StringBuilder();
			builder.AppendFormat("var ray = new Ray<{0}>(", typeof(TVector).Name);
			builder.Append(Ray.Origin.ConstructionString);
			builder.Append(", ");
			builder.Append(Ray.Direction.ConstructionString);
			builder.AppendLine(");");
			// Qualified in full because inside this class the field Bezier would hide the Bezier
			// type.
			builder.AppendLine("var bezier = " + GalmeRel.Shapes2.Bezier.ToCsharpConstruction(Bezier) + ";");
			return builder.ToString();
		}
	}
}
