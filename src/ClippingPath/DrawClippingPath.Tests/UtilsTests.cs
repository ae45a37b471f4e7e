/*
 * Checks that Utils.ReadInputPath turns a JSON file of named path items into objects whose Paths
 * list holds one entry per subpath, flattened across all components of an item, with anchors and
 * control points rounded to whole numbers. The test writes the embedded JSON to a temporary file,
 * reads it back, deletes it, and then compares names, point lists and point counts.
 */
using System.IO;
using System.Windows;
using Xunit;

namespace DrawClippingPath.Tests
{
    public class UtilsTests
    {
        // Two path items; the first has two components, the first of them with two subpaths;
        // the second has a point without forward/backward.
        private const string Json = @"{ 'pathItems': [
  { 'pathName': 'Path 1', 'pathContents': { 'pathComponents': [
    { 'pathComponent': { 'shapeOperation': 'add', 'subpathListKey': [
      { 'subpathsList': { 'closedSubpath': true, 'points': [
        { 'pathPoint': { 'anchor': { 'horizontal': 10.4, 'vertical': 20.6 }, 'forward': { 'horizontal': 11, 'vertical': 21 }, 'backward': { 'horizontal': 9.7, 'vertical': 19.2 } } },
        { 'pathPoint': { 'anchor': { 'horizontal': 30, 'vertical': 40 }, 'forward': { 'horizontal': 31, 'vertical': 41 }, 'backward': { 'horizontal': 29, 'vertical': 39 } } } ] } },
      { 'subpathsList': { 'closedSubpath': true, 'points': [
        { 'pathPoint': { 'anchor': { 'horizontal': 1, 'vertical': 2 }, 'forward': { 'horizontal': 3, 'vertical': 4 }, 'backward': { 'horizontal': 5, 'vertical': 6 } } } ] } } ] } },
    { 'pathComponent': { 'shapeOperation': 'add', 'subpathListKey': [
      { 'subpathsList': { 'closedSubpath': true, 'points': [
        { 'pathPoint': { 'anchor': { 'horizontal': 7, 'vertical': 8 }, 'forward': { 'horizontal': 9, 'vertical': 10 }, 'backward': { 'horizontal': 11, 'vertical': 12 } } } ] } } ] } } ] } },
  { 'pathName': 'Path 2', 'pathContents': { 'pathComponents': [
    { 'pathComponent': { 'shapeOperation': 'add', 'subpathListKey': [
      { 'subpathsList': { 'closedSubpath': true, 'points': [
        { 'pathPoint': { 'anchor': { 'horizontal': 50, 'vertical': 60 } } },
        { 'pathPoint': { 'anchor': { 'horizontal': 70, 'vertical': 80 }, 'forward': { 'horizontal': 71, 'vertical': 81 }, 'backward': { 'horizontal': 69, 'vertical': 79 } } } ] } } ] } } ] } } ] }";

        [Fact]
        public void ReadInputPath_ReadsEveryItemComponentAndSubpath()
        {
            // GetTempFileName creates an empty file on disk, which WriteAllText then overwrites
            // with the JSON.
            var file = System.IO.Path.GetTempFileName();
            File.WriteAllText(file, Json);
            var items = Utils.ReadInputPath(file);
            // Deleting before the asserts means a failing assertion cannot leave the file behind.
            File.Delete(file);

            Assert.Equal(new[] { "Path 1", "Path 2" }, items.ConvertAll(i => i.Name));
            var first = items[0];
            // Three entries come from the first component's two subpaths plus the second
            // component's one, so subpaths of different components end up in one flat list.
            Assert.Equal(3, first.Paths.Count);
            // Fractional input comes back rounded: anchor 10.4 and 20.6 become 10 and 21, and
            // backward 9.7 and 19.2 become 10 and 19 below.
            Assert.Equal(new[] { new Point(10, 21), new Point(30, 40) }, first.Paths[0].pointsAchors);
            Assert.Equal(new[] { new Point(11, 21), new Point(31, 41) }, first.Paths[0].cp1s);
            Assert.Equal(new[] { new Point(10, 19), new Point(29, 39) }, first.Paths[0].cp2s);
            Assert.Equal(new[] { new Point(1, 2) }, first.Paths[1].pointsAchors);
            Assert.Equal(new[] { new Point(7, 8) }, first.Paths[2].pointsAchors);
            // The count sums anchors over every subpath of the item: 2 + 1 + 1 = 4.
            Assert.Equal(4, first.GetNumOfPoint());

            // A point without forward/backward takes its anchor for both control points
            var second = items[1];
            Assert.Single(second.Paths);
            Assert.Equal(new[] { new Point(50, 60), new Point(70, 80) }, second.Paths[0].pointsAchors);
            Assert.Equal(new[] { new Point(50, 60), new Point(71, 81) }, second.Paths[0].cp1s);
            Assert.Equal(new[] { new Point(50, 60), new Point(69, 79) }, second.Paths[0].cp2s);
            // Both points count, whether or not they carried forward and backward handles.
            Assert.Equal(2, second.GetNumOfPoint());
        }
    }
}
