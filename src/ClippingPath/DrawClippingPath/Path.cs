/*
 * Holds one subpath as three parallel lists: the anchors and the two control points of each
 * anchor.
 */
using System.Collections.Generic;
using System.Windows;

namespace DrawClippingPath
{
    public class Path
    {
        public List<Point> cp1s { get; set; }
        public List<Point> cp2s { get; set; }
        public List<Point> pointsAchors { get; set; }
    }
}
