/*
 * Tests whether an axis-aligned box touches a prism that starts at a square and runs without end
 * along one direction. CSemiSegment serves both as a ray (point and direction) and as a face plane
 * (point and outward normal). Collision5d intersects each of CSemiBox's four corner rays, then its
 * four square edges, with the box's six face planes, and counts a hit when a point passes the
 * bounds check in Outside.
 */
using System;
using System.Numerics;

namespace PelnoZo.Solid
{
   internal class CSegment
   {
      public Vector3 a;
      public Vector3 b;
      public CSegment(Vector3 ia, Vector3 ib) { a = ia; b = ib; }
   }

   internal class CSemiSegment
   {
      public Vector3 p;
      public Vector3 v;
      public CSemiSegment(Vector3 ip, Vector3 iv) { p = ip; v = iv; }
   }

   internal class CSemiBox
   {
      private Vector3[] points;
      private Vector3 v;
      public CSemiSegment GetSemiSegments(int i)
      {
         return new CSemiSegment(points[i], v);
      }
      /// <summary>
      /// Corners are in ring order, so edge i joins corner i to i + 1, and any i of 3 or more gives
      /// the edge from corner 3 back to corner 0.
      /// </summary>
      public CSegment GetSegments(int i)
      {
         if (i < 3) return new CSegment(points[i], points[i + 1]);
         else return new CSegment(points[3], points[0]);
      }
      /// <summary>
      /// Returns a vector whose dot product with v is zero, e.g. (1/x, -1/y, 0)·(x, y, z) = 1 - 1 +
      /// 0; when two components are zero, the unit axis of one zero component is used.
      /// </summary>
      private Vector3 CreatePerp(Vector3 v)
      {
         if (v.X != 0 && v.Y != 0) return new Vector3(1 / v.X, -1 / v.Y, 0); 
         if (v.Y != 0 && v.Z != 0) return new Vector3(0, 1 / v.Y, -1 / v.Z); 
         if (v.Z != 0 && v.X != 0) return new Vector3(-1 / v.X,0, 1 / v.Z);
         if (v.X == 0 && v.Y == 0) return new Vector3(1, 0, 0);
         if (v.Y == 0 && v.Z == 0) return new Vector3(0, 1, 0);
         if (v.Z == 0 && v.X == 0) return new Vector3(0, 0, 1);
         throw new System.Exception();
      }
      //Vector3→https://msdn.microsoft.com/ja-jp/library/system.numerics.vector3(v=vs.110).aspx
      int[,] squareEdges = new[,] { { -1, -1 }, { -1, 1 }, { 1, 1 }, { 1, -1 } };
      /// <summary>
      /// Keeps the caller's array and scales iV to unit length; GetSegments needs the corners in
      /// ring order.
      /// </summary>
      public CSemiBox(Vector3[] iPoints,Vector3 iV)
      {
         float k = iV.Length();
         points = iPoints;
         v = new Vector3(iV.X / k, iV.Y / k, iV.Z / k);
      }
      /// <summary>
      /// Builds a square of half-side r centred on p0, normal to iV. Example: iV = (0,0,1), r = 1
      /// gives w1 = (1,0,0), w2 = (0,1,0) and corners p0 + (-1,-1,0), (-1,1,0), (1,1,0), (1,-1,0),
      /// in ring order.
      /// </summary>
      public CSemiBox(Vector3 p0, Vector3 iV, double r)
      {
         float k = iV.Length();
         v = new Vector3(iV.X / k, iV.Y / k, iV.Z / k);
         Vector3 w1, w2;
         w1 = CreatePerp(v);
         k = w1.Length();
         w1 = new Vector3(w1.X / k, w1.Y / k, w1.Z / k);
         // Cross product of two perpendicular unit vectors is unit and perpendicular to both.
         w2 = Vector3.Cross(v, w1);
         points = new Vector3[4];
         for (int i = 0; i < 4; i++)
         {
            Vector3 p =
              (float)r * (squareEdges[i, 0] * w1 + squareEdges[i, 1] * w2);
            points[i] = p0 + p;
         }
      }

   }
   internal class CBoundingBox
   {
      private CSemiSegment[] semiSpace;
      private Vector3[] points;
      /// <summary>
      /// Reads the minimum corner from points[0] and maximum X, Y, Z from points[3], points[1],
      /// points[4]; bounds are inclusive, so a point on a face is inside.
      /// </summary>
      private bool Outside(Vector3 _is)
      {
         return !(
            points[0].X <= _is.X && _is.X <= points[3].X
           && points[0].Y <= _is.Y && _is.Y <= points[1].Y
           && points[0].Z <= _is.Z && _is.Z <= points[4].Z
           );
      }
      /// <summary>
      /// Solves w·(p + k m - q) = 0 for k. Example: ray from (0,0,5) along (0,0,-1) against plane z
      /// = 0, normal (0,0,1), gives k = 5 and point (0,0,0).
      /// </summary>
      private bool InterSection_SemiSection_SemiSpace(
         out Vector3 _is, CSemiSegment semiSegment, CSemiSegment semiSpace)
      {
         //平面は点PVでp ,法線ベクトルwであらわされる。 
         //面をなす座標をp(x1,y1,z1), 法線ベクトルwVをw(u1,v2,w1), t = (x1,y1,z1)-(v1,v2,v3)とする。直線は半直線 
         //DotProduct(w,PV) p ・w=w・v を満たすベクトルの集合が平面である。 <1>
         //p t をの線上などに置くと直線は半無限　p t0≦p
         //ところで線分が入った平面に含まれるには交点pと交線lで pl＝pt ot t = tl  <2> 
         //<2>を<1> に代入し = tl・w=w・tvなる。
         Vector3 w = semiSpace.v;
         Vector3 t = semiSegment.p - semiSpace.p;
         Vector3 m = semiSegment.v;
         float dirCosSpace = Vector3.Dot(w, m);
         if (Math.Abs(dirCosSpace) > 0)//交差している
         {
            float kt = -Vector3.Dot(w, t) / dirCosSpace;
            _is = semiSegment.p + kt * m;
            // Only points at or ahead of the ray origin count.
            return kt >= 0;
         }
         else
         {
            _is = default(Vector3);
            return false;
         }
      }
      /// <summary>
      /// Returns k·a + (1 - k)·b, since the plane point cancels. Example: a = (0,0,-1), b = (0,0,3)
      /// against z = 0 gives k = 0.75 and point (0,0,0).
      /// </summary>
      private bool InterSection_Section_SemiSpace(
          out Vector3 _is, CSegment segment, CSemiSegment semiSpace)
      {
         Vector3 w = semiSpace.v;
         Vector3 ta = segment.a - semiSpace.p;
         Vector3 tb = segment.b - semiSpace.p;
         float dirCosSpace = Vector3.Dot(w, tb - ta);

         if (Math.Abs(dirCosSpace) > 0)
         {
            float k = Vector3.Dot(w, tb) / dirCosSpace;
            _is = semiSpace.p + k * ta + (1 - k) * tb;
            return true;
         }
         else
         {
            _is = default(Vector3);
            return false;
         }
      }

      /// <summary>
      /// Stops at the first hit.
      /// </summary>
      private bool Collision5d(CSemiBox semiBox)
      {
         //VectorCollision
         for (int i = 0; i < 4; i++)
         {
            for (int j = 0; j < 6; j++)
            {
               Vector3 _is;
               if (
                  InterSection_SemiSection_SemiSpace(
                     out _is,
                     semiBox.GetSemiSegments(i),
                     semiSpace[j]
                     )
                  && !Outside(_is)) return true;
            }
         }
         //LineCollision
         for (int i = 0; i < 4; i++)
         {
            for (int j = 0; j < 6; j++)
            {
               Vector3 _is;
               if (
                  InterSection_Section_SemiSpace(
                  out _is,
                  semiBox.GetSegments(i),
                  semiSpace[j]
                  )
                  && !Outside(_is)) return true;
            }
         }
         return false;
      }

      /// <summary>
      /// Needs at least five points; each plane pairs a corner with an outward unit normal.
      /// </summary>
      private CBoundingBox(Vector3[] ipoints)
      {
         // 　　　　　　　　□Ｐ３
         // 　　　　　　／｜
         //     　　　／  ｜
         //      　　□Ｐ２｜
         // 　　　　　｜　　｜
         // 　　　　　｜P１□
         // 　　　　　｜　／□Ｐ4
         // 　　　　　□／
         // 　　　　PＢ 
         semiSpace = new CSemiSegment[]{
            new CSemiSegment(ipoints[0], new Vector3(-1, 0, 0) ),
            new CSemiSegment(ipoints[0], new Vector3(0, -1, 0) ),
            new CSemiSegment(ipoints[0], new Vector3(0, 0, -1) ),
            new CSemiSegment(ipoints[3], new Vector3(+1, 0, 0) ),
            new CSemiSegment(ipoints[1], new Vector3(0, 1, 0) ),
            new CSemiSegment(ipoints[4], new Vector3(0, 0, 1) )
         };
         points = ipoints;
      }

   }
}
