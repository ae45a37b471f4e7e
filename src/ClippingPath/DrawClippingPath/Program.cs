/*
 * A console tool that reads clipping-path JSON through Utils and loads a thumbnail image as a WPF
 * canvas background. It draws each path item's Bezier outline in a cycling color, with green
 * anchor dots and a "name: count" label per item. It then renders the canvas to a bitmap and
 * writes it as PNG or JPEG. Layout must run before rendering, so Measure and Arrange are repeated
 * after each change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace DrawClippingPath
{
    class Program
    {
        /// <summary>
        /// Frees the GDI bitmap handle that Bitmap.GetHbitmap allocates.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        private static extern bool DeleteObject(IntPtr hObject);
        private static Color GetColor(int R, int G, int B)
        {
            return Color.FromRgb((byte)R, (byte)G, (byte)B);
        }
        /// <summary>
        /// Nine colors in fixed order. DrawPath cycles through them per item, uses index 4 (green)
        /// for anchor dots, and uses index 0 (red) for the total.
        /// </summary>
        private static List<Color> CreateColorTemplate()
        {
            List<Color> listColor = new List<Color>();
            Color RED = GetColor(255, 0, 0);
            listColor.Add(RED);

            Color ORANGE = GetColor(226, 87, 30);
            listColor.Add(ORANGE);

            Color Orange_2 = GetColor(255, 127, 0);
            listColor.Add(Orange_2);

            Color Yellow = GetColor(255, 255, 0);
            listColor.Add(Yellow);

            Color Green = GetColor(0, 255, 0);
            listColor.Add(Green);

            Color Brown = GetColor(150, 91, 51);
            listColor.Add(Brown);

            Color Blue = GetColor(0, 0, 255);
            listColor.Add(Blue);

            Color Indigo = GetColor(75, 0, 130);
            listColor.Add(Indigo);

            Color Violet = GetColor(139, 0, 255);
            listColor.Add(Violet);
            return listColor;
        }
        /// <summary>
        /// The three required arguments are the JSON file, the input image and the output image;
        /// any extra arguments are ignored.
        /// </summary>
        private static bool CheckInput(string[] args)
        {
            if (args.Count() < 3)
            {
                Console.Write("Please input file");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Create bitmap source from bitmap
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static BitmapSource CreateBitmapSourceFromBitmap(System.Drawing.Bitmap bitmap)
        {
            if (bitmap == null)
            {
                throw new ArgumentNullException("Param Bitmap is null");
            }
            // GetHbitmap creates a new GDI handle, and the finally block releases it whether or
            // not the conversion throws.
            var bitmapPtr = bitmap.GetHbitmap();
            try
            {
                return Imaging.CreateBitmapSourceFromHBitmap(
                    bitmapPtr,
                    IntPtr.Zero,
                    Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(bitmapPtr);
            }
        }

        /// <summary>
        /// Hàm vẽ các đường cong Bezier
        /// </summary>
        /// <param name="canvas">Canvar cần vẽ</param>
        /// <param name="image">Hình ảnh cần sử dụng để tạo background cho canvas</param>
        /// <param name="achor">Toa dộ achor</param>
        /// <param name="control1"> Toa độ control point 1</param>
        /// <param name="control2">Toa độ control point 2</param>
        /// <param name="ShowControlPoint">Hiển thị điểm contr</param>
        /// <param name="colorLine">Màu nét</param>
        /// <param name="coloAchor">Màu neo</param>
        /// <returns>Canvas</returns>
        public static Canvas DrawClippingPath(
            Canvas canvas, 
            System.Drawing.Bitmap image,
            Point[] achor,
            Point[] control1, Point[] control2, 
            bool ShowControlPoint,
            SolidColorBrush colorLine,
            SolidColorBrush coloAchor)
        {

            ImageBrush ib = new ImageBrush();
            ib.ImageSource = CreateBitmapSourceFromBitmap(image);
            PathSegmentCollection psc = new PathSegmentCollection();
            try
            {
                // Each segment runs from anchor i-1 to anchor i, using the forward handle of the
                // previous anchor and the backward handle of the current one. With anchors A0, A1
                // and A2, this gives A0→A1 (F0, B1) and A1→A2 (F1, B2). The loop bound uses
                // control1's length, so the three lists must be the same length.
                for (int i = 1; i < control1.Length; i++)
                {
                    psc.Add(new BezierSegment(control1[i - 1], control2[i], achor[i], true));
                }
                // The closing segment runs from the last anchor back to A0 using F2 and B0, so the
                // outline ends where it began even though the figure is not marked closed. An
                // empty list makes the index -1, and the throw is caught, so no outline is drawn.
                psc.Add(new BezierSegment(control1[control1.Length - 1], control2[0], achor[0], true));
                // Create path line
                PathFigure figure = new PathFigure(achor[0], psc, false);
                // Create path gemetry from path line 
                PathGeometry geometry = new PathGeometry(new PathFigure[] { figure });
                // Create path use draw 
                System.Windows.Shapes.Path path = new System.Windows.Shapes.Path()
                {
                    Stroke = colorLine,
                    StrokeThickness = 1,
                    Data = geometry
                };
                // Add path into canvas 
                canvas.Children.Add(path);
            }
            catch (Exception) { }
            // Draw achor point
            double widthPoint = 2;
            // The anchor dots are 2 units wide and shifted by half their width so each one is
            // centered on its anchor. For an anchor at (10, 20), the dot's top-left is (9, 19).
            if (ShowControlPoint)
            {
                for (int i = 0; i < achor.Length; i++)
                {
                    // Setup attribute
                    var ellipse = new Ellipse()
                    {
                        Stroke = coloAchor,
                        Fill = coloAchor,
                        Height = widthPoint,
                        Width = widthPoint
                    };
                    // Set position 
                    Canvas.SetLeft(ellipse, achor[i].X - widthPoint / 2);
                    Canvas.SetTop(ellipse, achor[i].Y - widthPoint / 2);
                    // Add into canvas 
                    canvas.Children.Add(ellipse);
                }
            }
            // Update attribute into image 
            canvas.Measure(new System.Windows.Size(canvas.Width, canvas.Height));
            // Measure and Arrange lay out the new children so that a later
            // RenderTargetBitmap.Render draws them at their Canvas positions.
            canvas.Arrange(new Rect(new System.Windows.Size(canvas.Width, canvas.Height)));
            return canvas;
        }

        /// <summary>
        /// Places a label so that location is its left, center or right edge horizontally and its
        /// top, center or bottom edge vertically. With Bottom, a label whose DesiredSize.Height is
        /// 40 placed at Y = 50 gets a top of 10.
        /// </summary>
        private static Canvas DrawText(Canvas can, string text, System.Windows.Point location, double font_size,
            System.Windows.HorizontalAlignment halign, System.Windows.VerticalAlignment valign, SolidColorBrush textColor)
        {
            Label label = new Label();
            label.Content = text;
            label.FontSize = font_size;
            label.Foreground = textColor;

            can.Children.Add(label);
            // DesiredSize stays zero until Measure runs. Unlimited space lets the label take its
            // natural size, which the offsets below rely on.
            label.Measure(new Size(Double.MaxValue, Double.MaxValue));

            // Position the label.
            double x = location.X;
            if (halign == System.Windows.HorizontalAlignment.Center)
                x -= label.DesiredSize.Width / 2.0;
            else if (halign == System.Windows.HorizontalAlignment.Right)
                x -= label.DesiredSize.Width;
            Canvas.SetLeft(label, x);

            double y = location.Y;
            if (valign == System.Windows.VerticalAlignment.Center)
                y -= label.DesiredSize.Height / 2.0;
            else if (valign == System.Windows.VerticalAlignment.Bottom)
                y -= label.DesiredSize.Height;
            Canvas.SetTop(label, y);

            return can;
        }
        /// <summary>
        /// Draws all items onto one canvas and renders it once at the end, so every label and path
        /// ends up in the single output file.
        /// </summary>
        private static void DrawPath(List<PathItems> listPathItems, List<Color> listColors, string pathOfImage, string pathOfOutputImage)
        {
            // Read image - convert to image brash 
            var imageThum = System.Drawing.Image.FromFile(pathOfImage);
            System.Drawing.Bitmap bitmapImage = new System.Drawing.Bitmap(imageThum);
            // The converted image becomes the canvas background, so it appears under every path in
            // the render.
            var ib = new ImageBrush(Imaging.CreateBitmapSourceFromHBitmap(
                bitmapImage.GetHbitmap(),
                IntPtr.Zero,
                System.Windows.Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions()));

            // Setup canvas for drawing
            Canvas canvas = new Canvas();
            canvas.Width = imageThum.Width;
            canvas.Height = imageThum.Height;
            canvas.Margin = new Thickness(0);
            canvas.Background = ib;
            // At 96 DPI one WPF unit equals one pixel, so the render matches the canvas size set
            // from the image.
            var renderBitmap = new RenderTargetBitmap(imageThum.Width, imageThum.Height, 96, 96, PixelFormats.Pbgra32);
            canvas.Measure(new System.Windows.Size(canvas.Width, canvas.Height));
            canvas.Arrange(new Rect(new System.Windows.Size(canvas.Width, canvas.Height)));

            // Draw notification and color
            int colorIndex = 0;
            var locationNotification = new System.Windows.Point(5, 50);
            int numOfPoint = 0;
            for (var i = 0; i < listPathItems.Count; i++)
            {
                var itemPath = listPathItems[i];
                // Wraps to the first color after the ninth. For example, the tenth item (i = 9) is
                // red again.
                if (colorIndex == listColors.Count)
                {
                    colorIndex = 0;
                }
                // The label shows the item name with its anchor count, each label 40 units below
                // the previous one starting at Y = 50.
                string text = itemPath.Name + ": " + itemPath.GetNumOfPoint();
                numOfPoint += itemPath.GetNumOfPoint();
                canvas = DrawText(canvas, text,
                        locationNotification, 28, System.Windows.HorizontalAlignment.Left,
                        System.Windows.VerticalAlignment.Bottom, new SolidColorBrush(listColors[colorIndex]));
                locationNotification.Y += 40;
                // After the last item's label, the grand total of anchors is drawn in red one row
                // lower.
                if (i == listPathItems.Count - 1)
                {
                    canvas = DrawText(canvas, numOfPoint.ToString(),
                         locationNotification, 28, System.Windows.HorizontalAlignment.Left,
                         System.Windows.VerticalAlignment.Bottom, new SolidColorBrush(listColors[0]));
                }
                // Each subpath is drawn as its own closed outline in the item's color.
                // Control-point display is always on here, so every anchor gets a dot.
                foreach (var path in itemPath.Paths)
                {
                    canvas = DrawClippingPath(canvas, bitmapImage, path.pointsAchors.ToArray(), path.cp1s.ToArray(), path.cp2s.ToArray(), true, new SolidColorBrush(listColors[colorIndex]), new SolidColorBrush(listColors[4]));
                }
                canvas.Measure(new System.Windows.Size(canvas.Width, canvas.Height));
                canvas.Arrange(new Rect(new System.Windows.Size(canvas.Width, canvas.Height)));
                colorIndex++;
            }
            // Render into bitmap
            renderBitmap.Render(canvas);

            // Save as file
            using (var fileStream = new FileStream(pathOfOutputImage, FileMode.Create))
            {
                var isPng = false;
                // Only the exact extensions ".png" and ".PNG" select PNG; ".Png" or any other
                // extension is written as JPEG.
                if (System.IO.Path.GetExtension(pathOfOutputImage) == ".PNG" || System.IO.Path.GetExtension(pathOfOutputImage) == ".png")
                {
                    isPng = true;
                }
                if (!isPng)
                {
                    BitmapEncoder encoder = new JpegBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(renderBitmap));
                    encoder.Save(fileStream);
                } else
                {
                    BitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(renderBitmap));
                    encoder.Save(fileStream);
                }
            }

        }
        /// <summary>
        /// WPF controls such as Canvas and Label must be created on a single-threaded apartment
        /// thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (!CheckInput(args))
            {
                Console.Write("DrawClippingPath.exe pathInfo.json pathOfThumImage.jpg pathOfResult.jpg");
                return;
            }
            string pathFile = args[0];
            // All coordinates come from the JSON, so they must be in the same pixel space as the
            // thumbnail given in args[1].
            List<PathItems> listPathItems = Utils.ReadInputPath(pathFile);
            List<Color> listColors = CreateColorTemplate();
            DrawPath(listPathItems, listColors, args[1], args[2]);
        }
    }
}
