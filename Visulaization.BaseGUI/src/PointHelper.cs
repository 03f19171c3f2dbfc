/*
 * Static helpers that order point lists by one coordinate and test whether any point has a given
 * X. Each sort method reorders the caller's list in place through List.Sort with a comparison on X
 * or Y, then returns that same list, so the ref parameter and the return value refer to one
 * object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Visulaization.BaseGUI
{
    public static class PointHelper
    {
        public static List<PointF> SortByXPointF(ref List<PointF> points)
        {
            // List.Sort is not stable, so points with equal X may end up in any relative order.
            points.Sort((p1, p2) => { return (p1.X.CompareTo(p2.X)); });
            return points;
        }

        public static List<PointF> SortByYPointF(ref List<PointF> points)
        {
            points.Sort((p1, p2) => { return (p1.Y.CompareTo(p2.Y)); });

            return points;
        }

        public static List<Point> SortByXPoint(ref List<Point> points)
        {
            points.Sort((p1, p2) => { return (p1.X.CompareTo(p2.X)); });

            return points;
        }

        public static List<Point> SortByYPoint(ref List<Point> points)
        {
            points.Sort((p1, p2) => { return (p1.Y.CompareTo(p2.Y)); });

            return points;
        }

        public static bool ListFContainsXValue(List<PointF> points, float xValue)
        {
            foreach (PointF f in points)
            {
                // Float Equals matches exact values only, so an X that is merely close to xValue
                // after arithmetic returns false.
                if (f.X.Equals(xValue)) return true;
            }
            return false;
        }

        public static bool ListContainsXValue(List<Point> points, int xValue)
        {
            foreach (Point f in points)
            {
                if (f.X.Equals(xValue)) return true;
            }
            return false;
        }





    }
}
