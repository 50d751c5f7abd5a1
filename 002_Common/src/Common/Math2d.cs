/*
 * Provides 2D shapes (segment, circle, sector, oriented box) and overlap tests between them, built
 * on Unity's Vector2. The CollisionTest overloads reduce each shape pair to a distance check
 * against a nearest point: the circle-segment and sector tests go through
 * Closest_LineSegment_Circle, and the box test goes through ClosestPointOnObb. Sector stores its
 * edge directions and half-angle cosine, so the tests need no trigonometry. Two routines return
 * the points where a circle crosses a segment or an infinite line. The segment routine collects
 * its hits in a static list that every call shares, then copies them out.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
namespace Common
{
    public static partial class Math2d
    {
        public struct LineSegment
        {
            public Vector2 start;
            public Vector2 end;
        }
        public struct Circle
        {
            public Vector2 center;
            public float radius;
            public Circle(Vector2 center, float radius)
            {
                this.center = center;
                this.radius = radius;
            }
        }
        public partial struct Sector
        {
            public Vector2 center;
            public float radius;
            /// <summary>
            /// sideDir1 is dir turned counterclockwise by the half angle, and sideDir2 is dir
            /// turned clockwise by it. Together they are the sector's straight edges, and each has
            /// the same length as dir.
            /// </summary>
            public Vector2 sideDir1;
            public Vector2 sideDir2;
            public Vector2 dir;
            /// <summary>
            /// A unit direction whose dot product with dir is at least this value lies inside the
            /// cone, so dir should be unit length.
            /// </summary>
            public float cosHalfAngle;

            /// <summary>
            /// halfAngleRad is in radians. Example: dir (1,0) with a half angle of pi/2 gives cos 0
            /// and sin 1, so sideDir1 is (0,1) and sideDir2 is (0,-1).
            /// </summary>
            public Sector(Vector2 center, float radius, Vector2 dir, float halfAngleRad)
            {
                this.center = center;
                this.radius = radius;
                this.dir = dir;
                float cos = Mathf.Cos(halfAngleRad);
                float sin = Mathf.Sin(halfAngleRad);
                RotateDir(dir, cos, sin, out sideDir1, out sideDir2);
                this.cosHalfAngle = cos;
            }
            public Circle ToCircle()
            {
                return new Circle(center, radius);
            }
        }

        /// <summary>
        /// side1 applies the standard 2D rotation by the angle whose cosine and sine are given.
        /// side2 uses the transposed matrix, which rotates by the negative angle. Example: dir
        /// (1,0), cos 0.8, sin 0.6 give side1 (0.8,0.6) and side2 (0.8,-0.6).
        /// </summary>
        public static void RotateDir(Vector2 dir, float cos, float sin, out Vector2 side1, out Vector2 side2)
        {
            side1 = new Vector2(dir.x * cos - dir.y * sin, dir.x * sin + dir.y * cos);
            side2 = new Vector2(dir.x * cos + dir.y * sin, dir.y * cos - dir.x * sin);
        }

        public struct Obb
        {
            public Vector2 center;
            /// <summary>
            /// These are half sizes. x is the half extent across the axis, along (-axis.y, axis.x),
            /// and y is the half extent along the axis, matching how ClosestPointOnObb clamps them.
            /// </summary>
            public Vector2 exterts;
            /// <summary>
            /// This should be unit length, because ClosestPointOnObb measures distances as dot
            /// products with it.
            /// </summary>
            public Vector2 axis;
            public Obb(Vector2 center, Vector2 axisDir, float width, float height)
            {
                this.axis = axisDir;
                this.center = center;
                this.exterts = new Vector2(width * 0.5f, height * 0.5f);
            }
            /// <summary>
            /// Builds a box that starts at sideCenter and runs length units along axisDir. The int
            /// argument is never read; it gives this overload a signature distinct from the
            /// four-argument one. Example: sideCenter (0,0), axisDir (0,1) and length 4 give center
            /// (0,2) and exterts (halfWidth, 2).
            /// </summary>
            public Obb(Vector2 sideCenter, Vector2 axisDir, float halfWidth, float length, int unused)
            {
                Vector2 end = sideCenter + axisDir * length;
                this.center = (sideCenter + end) * 0.5f;
                axis = axisDir;
                exterts = new Vector2(halfWidth, length * 0.5f);
            }
        }
        public static float VectorDot(ref Vector2 a, ref Vector2 b)
        {
            return a.x * b.x + a.y * b.y;
        }
        /// <summary>
        /// A point exactly on the circle counts as inside, because the squared distance is compared
        /// with &lt;=.
        /// </summary>
        public static bool CollisionTest(ref Circle circle1, ref Vector2 pt)
        {
            Vector2 dir = circle1.center - pt;
            float radiusSum = circle1.radius;
            radiusSum *= radiusSum;

            return dir.sqrMagnitude <= radiusSum;
        }
        /// <summary>
        /// Squared distances are compared, so no square root is needed, and circles that only touch
        /// count as colliding.
        /// </summary>
        public static bool CollisionTest(ref Circle circle1, ref Circle circle2)
        {
            Vector2 dir = circle1.center - circle2.center;
            float  radiusSum = circle1.radius + circle2.radius;
            radiusSum *= radiusSum;

            return dir.sqrMagnitude <= radiusSum;

        }
        /// <summary>
        /// Finds the segment point nearest the circle's center and tests whether it lies within the
        /// radius, with the boundary included.
        /// </summary>
        public static bool CollisionTest(ref Circle circle, ref LineSegment line)
        {
            Vector2 pt;
            Closest_LineSegment_Circle(circle, line, out pt);
            if ((circle.center - pt).sqrMagnitude <= circle.radius * circle.radius)
                return true;
            return false;
        }
        /// <summary>
        /// The test runs in three steps. First it rejects the pair if the bounding circles are
        /// apart. Next it accepts if the direction to the circle's center lies inside the cone,
        /// since the distance check has already passed. Otherwise it tests the circle against each
        /// straight edge as a segment.
        /// </summary>
        public static bool CollisionTest(ref Sector sector, ref Circle circle)
        {
            Circle cirSector = sector.ToCircle();
            float radiusSum = cirSector.radius + circle.radius;
            radiusSum *= radiusSum;
            Vector2 diffPt = circle.center - cirSector.center;
            float diffSqrL = diffPt.sqrMagnitude;
            if (diffSqrL > radiusSum)
                return false;
            // When the two centers coincide, diffL is 0 and the normalized vector becomes
            // non-finite, so the cone comparison fails. The edge tests then decide, and they hit,
            // because each edge starts at the circle's center.
            float diffL = Mathf.Sqrt(diffSqrL);
            float invDL = 1f / diffL;
            diffPt.x *= invDL;
            diffPt.y *= invDL;
            // If sector.dir is unit length, this dot product is the cosine of the angle between
            // dir and the direction to the circle.
            float cosVal = VectorDot(ref sector.dir, ref diffPt);
            if (cosVal >= sector.cosHalfAngle)
                return true;
            LineSegment lineSeg;
            lineSeg.start = sector.center;
            lineSeg.end = sector.center + sector.sideDir1 * sector.radius;
            if (CollisionTest(ref circle, ref lineSeg))
                return true;
            lineSeg.end = sector.center + sector.sideDir2 * sector.radius;
            if (CollisionTest(ref circle, ref lineSeg))
                return true;
            return false;
        }
        public static bool CollisionTest(ref Obb obb, ref Circle circle)
        {
            Vector2 pt = ClosestPointOnObb(ref obb, ref circle.center);
            return (pt - circle.center).sqrMagnitude <= circle.radius * circle.radius;
        }
        /// <summary>
        /// Projects the point's offset onto the box axis and its perpendicular, clamps each
        /// coordinate to the half extents, then rebuilds the point. Example: center (0,0), axis
        /// (0,1), exterts (1,2) and pt (3,5): the axis part 5 clamps to 2, and the part along
        /// (-1,0), which is -3, clamps to -1, giving (1,2).
        /// </summary>
        public static Vector2 ClosestPointOnObb(ref Obb obb, ref Vector2 pt)
        {
            Vector2 result; Vector2 p; float d;
            p = pt - obb.center;
            result = obb.center;
            d = VectorDot(ref p, ref obb.axis);
            if (d > obb.exterts.y)
                d = obb.exterts.y;
            if (d < -obb.exterts.y)
                d = -obb.exterts.y;
            result += d * obb.axis;
            // This is the axis turned a quarter counterclockwise; the coordinate along it is
            // bounded by exterts.x.
            Vector2 tmp = new Vector2(-obb.axis.y, obb.axis.x);
            d = VectorDot(ref p, ref tmp);
            if (d > obb.exterts.x)
                d = obb.exterts.x;
            if (d < -obb.exterts.x)
                d = -obb.exterts.x;
            result += d * tmp;
            return result;
        }
        /// <summary>
        /// Three checks decide the result: the point is not behind start, it is collinear within
        /// EPS, and it is no farther from start than end is. Example: segment (0,0) to (2,0) holds
        /// (1,0) but not (3,0), since 9 &gt; 4.
        /// </summary>
        public static bool IsPointOnSegment(Vector2 point, Vector2 start, Vector2 end)
        {
            Vector2 seg = end - start;
            Vector2 diffPt = point - start;
            if (Vector2.Dot(diffPt, seg) >= 0)
            {
                Vector2 offset = new Vector2(-seg.y, seg.x);
                // This value is the 2D cross product of diffPt and seg. EPS is therefore an
                // absolute bound on a product that grows with both lengths, not a distance.
                float val = VectorDot(ref diffPt, ref offset);
                const float EPS = 0.00001f;
                if (Mathf.Abs(val) < EPS)
                {
                    if (diffPt.sqrMagnitude <= seg.sqrMagnitude)
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Every call of Intersect_LineSegment_Circle uses this same list. It is cleared before
        /// each use and copied out with ToArray, so the returned array is separate from it.
        /// </summary>
        static List<Vector2> SOLVES_HOLDER = new List<Vector2>(2);
        /// <summary>
        /// Returns null when there is no chord and no touching point within the segment. When a
        /// chord exists, it returns an array of zero, one or two points, with pt0 first. Example:
        /// center (0,0), radius 5, segment (-10,3) to (10,3): distToLine is 3, the half chord is 4
        /// and the foot is (0,3), giving (-4,3) and (4,3).
        /// </summary>
        public static Vector2[] Intersect_LineSegment_Circle(Circle circle, LineSegment line)
        {
            Vector2[] solves = null;
            Vector2 dirLine = line.end - line.start;
            float sqrLenDirLine = dirLine.sqrMagnitude;
            float radiusSqr = circle.radius * circle.radius;
            if (sqrLenDirLine > float.Epsilon)
            {
                Vector2 dirLineNormal = new Vector2(-dirLine.y, dirLine.x);
                dirLineNormal.Normalize();
                Vector2 targetVec = line.start - circle.center;
                // This is the signed distance from the center to the line. Because dirLineNormal
                // is unit length, the sign shows which side of the line the center lies on.
                float distToLine = VectorDot(ref targetVec, ref dirLineNormal);
                if (Mathf.Abs(distToLine) < circle.radius)
                {
                    float halfSolveSegLen = Mathf.Sqrt(radiusSqr - distToLine * distToLine);
                    // This is the foot of the perpendicular from the center to the line; the two
                    // hits lie half a chord to either side of it.
                    Vector2 pointOnLine = circle.center + distToLine * dirLineNormal;
                    // dirLine is reused as the unit direction from start toward end, rebuilt from
                    // the normal by a quarter turn back.
                    dirLine.x = dirLineNormal.y;
                    dirLine.y = -dirLineNormal.x;
                    Vector2 pt0 = pointOnLine - (halfSolveSegLen) * dirLine;
                    Vector2 pt1 = pointOnLine + (halfSolveSegLen) * dirLine;
                    var dir2pt0 = line.start - pt0;
                    var dir2ptEnd = line.end - pt0;
                    var ln = SOLVES_HOLDER;
                    ln.Clear();
                    // A non-positive dot product of the vectors from pt0 to the two ends means pt0
                    // lies between start and end.
                    if (VectorDot(ref dir2pt0, ref dir2ptEnd) <= 0)
                    {
                        Vector2 diffVC = pt0 - line.start;
                        float disSqr = diffVC.sqrMagnitude;
                        if (disSqr <= sqrLenDirLine)
                            ln.Add(pt0);
                    }
                    Vector2 dir2pt1 = line.start - pt1;
                    Vector2 dir2ptEnd1 = line.end - pt1;
                    if (VectorDot(ref dir2pt1, ref dir2ptEnd1) <= 0)
                    {
                        Vector2 diffVC = pt1 - line.start;
                        float disSqr = diffVC.sqrMagnitude;
                        if (disSqr <= sqrLenDirLine)
                            ln.Add(pt1);
                    }
                    solves = ln.ToArray();

                }
                else if (distToLine == circle.radius)
                {
                    // Reached only when the signed distance equals the radius exactly. The touch
                    // point lies along the normal and is kept if it falls between the ends.
                    Vector2 pt = circle.center + circle.radius * dirLineNormal;
                    Vector2 dir2pt0 = line.start - pt, dir2ptEnd = line.end - pt;
                    if (Vector2.Dot(dir2pt0, dir2ptEnd) <= 0)
                    {
                        solves = new Vector2[1];
                        solves[0] = pt;
                    }
                }
            }
            else
            {
                // A segment whose ends coincide is treated as a point and reported as line.start
                // when it lies strictly inside the circle.
                float distSqrt = (line.start - circle.center).sqrMagnitude;
                if (distSqrt < radiusSqr)
                {
                    solves = new Vector2[1];
                    solves[0] = line.start;
                }
            }
            return solves;
        }
        /// <summary>
        /// Intersects the infinite line through the segment's ends with the circle, working in
        /// coordinates relative to the center. Returns null on a miss, one point on tangency, or
        /// two points in ascending x, or ascending y for a vertical line.
        /// </summary>
        public static Vector2[] Intersect_Line_Circle(Circle circle, LineSegment _line)
        {
            Vector2[] solves = null;
            LineSegment line = _line;
            Vector2 diffStart = line.start - circle.center;
            Vector2 diffEnd = line.end - circle.center;
            float deltaX = diffEnd.x - diffStart.x;
            float cirRadiusSqrt = circle.radius * circle.radius;
            if (Mathf.Abs(deltaX) > float.Epsilon)
            {
                //y = ax + b
                float deltaY = diffEnd.y - diffStart.y;
                float a = deltaY / deltaX;
                float b = diffStart.y - a * diffStart.x;
                float bSqr = b * b;
                // Substituting y = ax + b into x*x + y*y = r*r gives a1*x*x + b1*x + c1 = 0.
                // Example: center (0,0), radius 5, line through (0,3) and (1,3): a is 0, b is 3,
                // a1 is 1, b1 is 0, c1 is -16, the discriminant is 64, and the roots are 4 and -4.
                float a1 = 1.0f + a * a, b1 = 2 * a * b, c1 = bSqr - cirRadiusSqrt;
                float DeltaSqrt = b1 * b1 - 4 * a1 * c1;
                if (DeltaSqrt < 0)
                    return null;
                // This is one over twice a1, the common factor of the quadratic formula.
                float mohe = 0.5f / a1;
                float DeltaVal = DeltaSqrt > 0 ? Mathf.Sqrt(DeltaSqrt) : 0;
                float ptX0 = (-b1 + DeltaVal) * mohe;
                if (DeltaSqrt == 0)
                {
                    solves = new Vector2[1];
                    solves[0].x = circle.center.x + ptX0;
                    solves[0].y = circle.center.y + a * ptX0 + b;
                    return solves;
                    //one
                }
                float ptX1 = (-b1 - DeltaVal) * mohe;
                float ptDiff = ptX0 - diffStart.x, ptDiff2 = ptX1 - diffStart.x;
                // Both sides subtract the same diffStart.x, so this simply compares the roots.
                // Since DeltaVal and mohe are positive, ptX0 is the larger root and is swapped
                // into second place, giving (-4,3) then (4,3) in the example.
                if (ptDiff > ptDiff2)
                {
                    float val = ptX0;
                    ptX0 = ptX1;
                    ptX1 = val;
                }
                solves = new Vector2[2];
                solves[0].x = circle.center.x + ptX0;
                solves[0].y = circle.center.y + a * ptX0 + b;
                solves[1].x = circle.center.x + ptX1;
                solves[1].y = circle.center.y + a * ptX1 + b;
                return solves;
            }
            else
            {
                //x = c
                float xSqrt = cirRadiusSqrt - diffStart.x * diffStart.x;
                // A vertical line fixes x at diffStart.x, so y*y = r*r - x*x, and a negative value
                // means a miss. Example: center (0,0), radius 5 and line x = 3 give xSqrt 16 and
                // ptY 4.
                if (xSqrt < 0)
                    return null;

                float ptY = Mathf.Sqrt(xSqrt);
                if (xSqrt > 0)
                {
                    float ptYPos = ptY, ptYNeg = -ptY;

                    float disPosDiff = ptYPos - diffStart.y, disNegDiff = ptYNeg - diffStart.y;
                    // This swap runs whenever ptY is positive, so the lower point comes first:
                    // (3,-4) then (3,4) in the example.
                    if (disPosDiff > disNegDiff)
                    {
                        float val = ptYPos;
                        ptYPos = ptYNeg;
                        ptYNeg = val;
                    }
                    solves = new Vector2[2];

                    // x is taken in world coordinates from _line.start.x rather than from the
                    // center-relative value.
                    solves[0].x = _line.start.x;
                    solves[0].y = circle.center.y + ptYPos;

                    solves[1].x = _line.start.x;
                    solves[1].y = circle.center.y + ptYNeg;
                }
                else if (xSqrt == 0)
                {
                    solves = new Vector2[1];

                    solves[0].x = _line.start.x;
                    solves[0].y = circle.center.y + ptY;
                }
                return solves;
            }

        }
        /// <summary>
        /// Picks the nearest segment point from the signs of the center's projections onto the
        /// direction, measured from each end. Example: segment (0,0) to (4,0) and center (1,2) give
        /// crossDir0 4 and crossDir1 -12, so the projection lies inside and the point is (1,0).
        /// </summary>
        public static void Closest_LineSegment_Circle(Circle circle, LineSegment line, out Vector2 point)
        {
            Vector2 dirLine = line.end - line.start;
            Vector2 diffStart = circle.center - line.start;
            Vector2 diffEnd = circle.center - line.end;
            float crossDir0 = VectorDot(ref diffStart, ref dirLine);
            float crossDir1 = VectorDot(ref diffEnd, ref dirLine);
            // Opposite signs mean the center projects strictly between the ends. Dividing
            // crossDir0 by the segment length gives the distance from start along the unit
            // direction.
            if (crossDir0 * crossDir1 < 0)
            {
                point = Vector2.zero;
                float sqrtLenDir = dirLine.sqrMagnitude;
                float Sinv = 1.0f / Mathf.Sqrt(sqrtLenDir);
                dirLine *= Sinv;
                crossDir0 *= Sinv;
                point = line.start + dirLine * crossDir0;
            }
            else if (crossDir0 <= 0)
            {
                // The center projects at or before start. A zero-length segment also ends here,
                // since both products are 0.
                point = line.start;
            }
            else if (crossDir1 >= 0)
            {
                // The center projects at or past end.
                point = line.end;
            }
            else
                point = line.start;
        }
    }
}
