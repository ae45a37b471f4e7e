/*
 * Reads the path JSON with Json.NET and flattens it into PathItems. For each item, every subpath
 * of every component becomes one Path, and the subpaths keep their JSON order. Each point adds one
 * entry to each of the three lists, which keeps them the same length. DrawClippingPath relies on
 * that to pair one anchor's forward handle with the next anchor's backward handle.
 */
using DrawClippingPath.ClipingPath;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Point = System.Windows.Point;

namespace DrawClippingPath
{
    public class Utils
    {
        /// <summary>
        /// Returns one PathItems per JSON path item, in file order. Subpaths from all components of
        /// an item are merged into a single list.
        /// </summary>
        public static List<PathItems> ReadInputPath(string filePath)
        {
            List<PathItems> listPath = new List<PathItems>();
            string textFile = System.IO.File.ReadAllText(filePath);
            RootObject json = JsonConvert.DeserializeObject<RootObject>(textFile);
            var listPathItems = json.pathItems;
            foreach (var item in listPathItems)
            {
                PathItems pathItems = new PathItems();
                pathItems.Name = item.pathName;
                pathItems.Paths = new List<Path>();
                List<Path> subpaths = new List<Path>();
                foreach (var c in item.pathContents.pathComponents)
                {
                    var listSubpathListKeys = c.pathComponent.subpathListKey;
                    foreach (var subpathListKey in listSubpathListKeys)
                    {
                        var points = subpathListKey.subpathsList.points;
                        var subPath = new Path
                        {
                            cp1s = new List<Point>(),
                            cp2s = new List<Point>(),
                            pointsAchors = new List<Point>()
                        };
                        foreach (var point in points)
                        {
                            // Coordinates are rounded to whole units before becoming doubles
                            // again. Math.Round rounds midpoints to even, so 12.5 gives 12, 13.5
                            // gives 14 and 12.6 gives 13.
                            var anchorPoint = new Point((int)Math.Round(point.pathPoint.anchor.horizontal), (int)Math.Round(point.pathPoint.anchor.vertical));
                            // If forward or backward is null, reading its coordinates throws, and
                            // the catch uses the anchor for both handles. That segment then draws
                            // as a straight line. The anchor is read outside the try, so a missing
                            // anchor ends the whole read.
                            try
                            {
                                var forwardPoint = new Point((int)Math.Round(point.pathPoint.forward.horizontal), (int)Math.Round(point.pathPoint.forward.vertical));
                                var backwardPoint = new Point((int)Math.Round(point.pathPoint.backward.horizontal), (int)Math.Round(point.pathPoint.backward.vertical));
                                subPath.pointsAchors.Add(anchorPoint);
                                subPath.cp1s.Add(forwardPoint);
                                subPath.cp2s.Add(backwardPoint);
                            }
                            catch (Exception)
                            {
                                subPath.pointsAchors.Add(anchorPoint);
                                subPath.cp1s.Add(anchorPoint);
                                subPath.cp2s.Add(anchorPoint);
                            }
                        }
                        // Every subpath is kept, including those with no points. Such a subpath
                        // adds nothing to the count and draws no outline.
                        subpaths.Add(subPath);
                    }
                }
                pathItems.Paths = subpaths;
                listPath.Add(pathItems);
            }
            return listPath;
        }
    }
}
