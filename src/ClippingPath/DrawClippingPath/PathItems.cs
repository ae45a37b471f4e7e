/*
 * Groups every subpath read for one named path item and counts its anchors.
 */
using System.Collections.Generic;

namespace DrawClippingPath
{
    public class PathItems
    {
        /// <summary>
        /// Tên path 
        /// </summary>
        public string Name { get; set; }
        public List<Path> Paths { get; set; }
        /// <summary>
        /// Sums cp1s counts; Utils adds one cp1 per anchor, so this equals the anchor count. For
        /// example, subpaths of 4 and 6 points give 10.
        /// </summary>
        public int GetNumOfPoint()
        {
            var i = 0;
            foreach (var path in this.Paths)
            {
                i += path.cp1s.Count;
            }
            return i;
        }
    }
}
