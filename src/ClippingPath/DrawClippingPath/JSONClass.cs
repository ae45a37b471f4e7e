/*
 * Plain data classes that Json.NET fills from the path JSON. They nest as root, path items,
 * components, subpath lists, points, and finally one anchor with forward and backward handles.
 * Utils walks this tree and copies the coordinates into its own Path lists. Property names follow
 * the JSON keys, so renaming a property stops its key from being read.
 */
using System.Collections.Generic;
using System.Drawing;

namespace DrawClippingPath.ClipingPath
{
    public class Anchor
    {
        public double horizontal { get; set; }
        public double vertical { get; set; }
    }

    /// <summary>
    /// Utils reads this handle as the control point leaving the anchor and stores it in cp1s.
    /// </summary>
    public class Forward
    {
        public double horizontal { get; set; }
        public double vertical { get; set; }
    }

    /// <summary>
    /// Utils reads this handle as the control point entering the anchor and stores it in cp2s.
    /// </summary>
    public class Backward
    {
        public double horizontal { get; set; }
        public double vertical { get; set; }
    }

    public class PathPoint
    {
        public Anchor anchor { get; set; }
        public Forward forward { get; set; }
        public Backward backward { get; set; }
        public bool smooth { get; set; }
    }

    /// <summary>
    /// A JSON wrapper that is separate from System.Windows.Point; Utils aliases Point to the WPF
    /// type so the two don't clash.
    /// </summary>
    public class Point
    {
        public PathPoint pathPoint { get; set; }
    }

    public class SubpathsList
    {
        public bool closedSubpath { get; set; }
        public List<Point> points { get; set; }
    }

    public class SubpathListKey
    {
        public SubpathsList subpathsList { get; set; }
    }

    public class PathComponent2
    {
        public string shapeOperation { get; set; }
        public List<SubpathListKey> subpathListKey { get; set; }
    }

    public class PathComponent
    {
        public PathComponent2 pathComponent { get; set; }
    }

    public class PathContents
    {
        public List<PathComponent> pathComponents { get; set; }
    }

    public class PathItem
    {
        public string pathName { get; set; }
        public PathContents pathContents { get; set; }
        public int itemIndex { get; set; }
        public int count { get; set; }
        public string kind { get; set; }
        public bool targetPath { get; set; }
        public int ID { get; set; }
    }

    public class RootObject
    {
        public List<PathItem> pathItems { get; set; }
    }
}
