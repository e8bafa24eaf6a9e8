/*
 * Builds Bezier curves from point lists and writes them back out as C# source text. The general
 * Make picks a concrete curve type by control-point count: two points give a straight segment,
 * four give a cubic, and any other count gives the general NBezier. MakePolygon turns a point
 * sequence into closed straight edges. The ToCsharpConstruction overloads emit text that calls the
 * Make1, Make3 or MakeN factories on the same control points.
 */
using Alpha;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GalmeRel.Shapes2
{
    public class Bezier
    {
        /// <summary>
        /// Emits one straight edge per point, each running from the previous point to the current
        /// one. Index 0 wraps around to the last point, so the closing edge comes first. For A,B,C
        /// the edges are C→A, A→B, B→C. Empty input yields nothing, and a single point yields one
        /// zero-length edge. The input is only read once enumeration starts.
        /// </summary>
        public static IEnumerable<IBezier<TVector>> MakePolygon<TVector>(IEnumerable<TVector> points) where TVector : IVector<TVector> {
            TVector[] ps = points.ToArray();
            for (int i = 0; i < ps.Length; i++) {
                if (i == 0) {
                    yield return Bezier.Make(ps[ps.Length - 1], ps[i]);
                }
                else {
                    yield return Bezier.Make(ps[i - 1], ps[i]);
                }
            }
        }
        public static IBezier<TVector> Make<TVector>(TVector point1, TVector point2) where TVector : IVector<TVector> {
            return Make(new[] { point1, point2}.Enumerate());
        }
        /// <summary>
        /// Dispatches on count: 2 → Bezier1, 4 → Bezier3, and any other count, including 0, 1 and
        /// 3, → NBezier.
        /// </summary>
        public static IBezier<TVector> Make<TVector>(IEnumerable<TVector> points) where TVector : IVector<TVector> {
            TVector[] ps = points.ToArray();
            if (ps.Length == 2) { return Make1(ps); }
            if (ps.Length == 4) { return Make3(ps); }
            return new NBezier<TVector>(ps);
        }
        public static IBezier<TVector> MakeN<TVector>(IEnumerable<TVector> points) where TVector : IVector<TVector> {
            return new NBezier<TVector>(points.ToArray());
        }        
        /// <summary>
        /// Reads only the first two points, so extra points are ignored and fewer than two throw an
        /// index exception.
        /// </summary>
        public static IBezier<TVector> Make1<TVector>(IEnumerable<TVector> points) where TVector : IVector<TVector> {
            TVector[] ps = points.ToArray();
            return new Bezier1<TVector>(ps[0], ps[1]);
        }
        /// <summary>
        /// Reads only the first four points, so extra points are ignored and fewer than four throw
        /// an index exception.
        /// </summary>
        public static IBezier<TVector> Make3<TVector>(IEnumerable<TVector> points) where TVector : IVector<TVector> {
            TVector[] ps = points.ToArray();
            return new Bezier3<TVector>(ps[0], ps[1], ps[2], ps[3]);
        }

        public static string ToCsharpConstruction<TVector>(IBezier<TVector> bezier) where TVector : IVector<TVector> {
            var sb = new StringBuilder();
            // The suffix becomes a digit only when the runtime type is the Float2 specialisation.
            // Every other curve is written as a MakeN call.
            char n = 'N';
            if (bezier is Bezier1<Float2>) {
                n = '1';
            } else if (bezier is Bezier3<Float2>) {
                n = '3';
            }
            // The doubled brace in the format string produces one literal "{". A segment comes out
            // as "Bezier.Make1(new []{a, b, })", since C# accepts the trailing comma in array
            // initialisers.
            sb.AppendFormat("Bezier.Make{0}(new []{{", n);
            foreach (var cp in bezier.GetControlPoints()) {
                sb.Append(cp.ConstructionString);
                sb.Append(", ");
            }
            sb.Append("})");
            return sb.ToString();
        }

        public static string ToCsharpConstruction<TVector>(IEnumerable<IBezier<TVector>> beziers) where TVector : IVector<TVector> {
            var sb = new StringBuilder();
            sb.Append("new []{");
            foreach (var b in beziers) {
                // Resolves to the single-curve overload above, so each element is written as its
                // own factory call.
                sb.Append(ToCsharpConstruction(b));
                sb.Append(", ");
            }
            sb.Append("}");
            return sb.ToString();
        }
    }
}
