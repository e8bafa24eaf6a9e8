using System;
using System.Collections.Generic;

namespace LibTessDotNet
{
  /// <summary>
  /// Called when a new vertex is created; it merges the data of the source vertices using the given
  /// weights.
  /// </summary>
  public delegate object CombineCallback(Vec3 position, object[] data, float[] weights);

  /// <summary>
  /// Polygon tessellator working in the X/Y plane by ear clipping. Each contour is cut into
  /// triangles on its own, so contours must be simple and must not overlap; no new vertices are
  /// made, so the combine callback is never called. Triangles keep the winding of their contour
  /// after the requested orientation has been applied.
  /// </summary>
  public class Tess
  {
    private readonly List<ContourVertex[]> m_contours = new List<ContourVertex[]>();
    private ContourVertex[] m_vertices = new ContourVertex[0];
    private int[] m_elements = new int[0];
    private int m_elementCount;

    public ContourVertex[] Vertices
    {
      get { return m_vertices; }
    }

    /// <summary>
    /// polySize entries per element, unused corners hold -1.
    /// </summary>
    public int[] Elements
    {
      get { return m_elements; }
    }

    public int ElementCount
    {
      get { return m_elementCount; }
    }

    public void AddContour(ContourVertex[] vertices, ContourOrientation forceOrientation)
    {
      ContourVertex[] contour = (ContourVertex[])vertices.Clone();
      double area = SignedArea(contour);
      if ((forceOrientation == ContourOrientation.Clockwise && area > 0)
          || (forceOrientation == ContourOrientation.CounterClockwise && area < 0))
      {
        Array.Reverse(contour);
      }
      m_contours.Add(contour);
    }

    public void Tessellate(WindingRule windingRule, ElementType elementType, int polySize, CombineCallback combineCallback)
    {
      if (elementType != ElementType.Polygons)
      {
        throw new NotSupportedException("Only ElementType.Polygons is supported.");
      }
      if (polySize < 3)
      {
        throw new ArgumentOutOfRangeException("polySize");
      }
      var vertices = new List<ContourVertex>();
      var triangles = new List<int>();
      foreach (ContourVertex[] contour in m_contours)
      {
        int offset = vertices.Count;
        vertices.AddRange(contour);
        foreach (int index in ClipEars(contour))
        {
          triangles.Add(index + offset);
        }
      }
      m_vertices = vertices.ToArray();
      m_elementCount = triangles.Count / 3;
      m_elements = new int[m_elementCount * polySize];
      for (int i = 0; i < m_elementCount; i++)
      {
        for (int corner = 0; corner < polySize; corner++)
        {
          m_elements[i * polySize + corner] = corner < 3 ? triangles[i * 3 + corner] : -1;
        }
      }
    }

    private static double SignedArea(ContourVertex[] contour)
    {
      double area = 0;
      for (int i = 0, j = contour.Length - 1; i < contour.Length; j = i++)
      {
        area += (double)contour[j].Position.X * contour[i].Position.Y - (double)contour[i].Position.X * contour[j].Position.Y;
      }
      return area / 2;
    }

    private static double Cross(Vec3 a, Vec3 b, Vec3 c)
    {
      return ((double)b.X - a.X) * ((double)c.Y - a.Y) - ((double)b.Y - a.Y) * ((double)c.X - a.X);
    }

    /// <summary>
    /// Triangle indexes into the contour. An ear is a convex corner (in the contour's own turning
    /// direction) whose triangle holds no other remaining vertex; when none is found, as in a
    /// self-crossing contour, the first corner is cut so that the loop always ends.
    /// </summary>
    private static List<int> ClipEars(ContourVertex[] contour)
    {
      var result = new List<int>();
      var remaining = new List<int>();
      for (int i = 0; i < contour.Length; i++)
      {
        remaining.Add(i);
      }
      double sign = SignedArea(contour) < 0 ? -1 : 1;
      while (remaining.Count > 3)
      {
        int ear = -1;
        for (int i = 0; i < remaining.Count && ear < 0; i++)
        {
          Vec3 a = contour[remaining[(i + remaining.Count - 1) % remaining.Count]].Position;
          Vec3 b = contour[remaining[i]].Position;
          Vec3 c = contour[remaining[(i + 1) % remaining.Count]].Position;
          if (Cross(a, b, c) * sign <= 0)
          {
            continue;
          }
          bool empty = true;
          for (int k = 0; k < remaining.Count && empty; k++)
          {
            Vec3 p = contour[remaining[k]].Position;
            if ((p.X == a.X && p.Y == a.Y) || (p.X == b.X && p.Y == b.Y) || (p.X == c.X && p.Y == c.Y))
            {
              continue;
            }
            empty = !(Cross(a, b, p) * sign >= 0 && Cross(b, c, p) * sign >= 0 && Cross(c, a, p) * sign >= 0);
          }
          if (empty)
          {
            ear = i;
          }
        }
        if (ear < 0)
        {
          ear = 0;
        }
        result.Add(remaining[(ear + remaining.Count - 1) % remaining.Count]);
        result.Add(remaining[ear]);
        result.Add(remaining[(ear + 1) % remaining.Count]);
        remaining.RemoveAt(ear);
      }
      if (remaining.Count == 3)
      {
        result.Add(remaining[0]);
        result.Add(remaining[1]);
        result.Add(remaining[2]);
      }
      return result;
    }
  }
}
