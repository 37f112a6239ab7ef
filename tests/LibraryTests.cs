/*
 * Unit tests for the drawing library. They cover header parsing, VB-style string helpers, entities
 * writing command lines to standard output and painting onto a bitmap, line and pen attributes,
 * placed images, registry pen colours, XML settings, the history file and the work-folder property
 * editor. Output is checked through Out.Of, which captures Console.Out for one call. Constructors
 * that take a regex Group are fed through Out.Group. Console.Out is process-wide, so the assembly
 * turns off parallel test runs.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using App.Drawing;
using Common;
using Microsoft.Win32;
using Xunit;

// Console.Out is redirected by several tests below.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    static class Out
    {
        /// <summary>
        /// Swaps in a StringWriter for the action and restores the previous writer in finally, so a
        /// throwing test cannot leave later tests writing into its buffer. CRLF is folded to LF so
        /// expected strings can use \n on any platform.
        /// </summary>
        public static string Of(Action action)
        {
            TextWriter old = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try { action(); } finally { Console.SetOut(old); }
            return writer.ToString().Replace("\r\n", "\n");
        }

        public static Group Group(string text)
        {
            // The pattern (.*) captures the first line of text as group 1. For example, "12" gives
            // a Group whose Value is "12", the form the attribute constructors take.
            return Regex.Match(text, "(.*)").Groups[1];
        }
    }

    // L1 header lines, L10 VB-style helpers
    public class TextTests
    {
        [Fact]
        public void HeaderSplitsKeyValuesAndFileLines()
        {
            var header = new JwwHeader();
            // The expected values show keys split from values on runs of spaces or on '='. In
            // "scale  1 2.5", index 1 is the second value after the key, read as a float. After
            // '=' the rest of the line, spaces included, is one value. A key with no value reads
            // back as null.
            header.addL("scale  1 2.5");
            header.addL(@"file=C:\jww\a b.jww");
            header.addL("lonely");
            Assert.Equal(2.5f, header["scale", 1]);
            Assert.Equal(@"C:\jww\a b.jww", header["file"]);
            Assert.Null(header["lonely"]);
        }

        [Fact]
        public void VbHelpersCutCountAndSplit()
        {
            // Left and Right give an empty string when the count exceeds the length, while xLeft,
            // which drops characters from the left, throws instead.
            Assert.Equal("ab", VbCompatibility.Left("abc", 2));
            Assert.Equal("", VbCompatibility.Left("abc", 5));
            Assert.Equal("bc", VbCompatibility.Right("abc", 2));
            Assert.Equal("", VbCompatibility.Right("abc", 5));
            Assert.Equal("bc", VbCompatibility.xLeft("abc", 1));
            Assert.Equal("ab", VbCompatibility.xRight("abc", 1));
            Assert.Throws<ArgumentOutOfRangeException>(() => VbCompatibility.xLeft("abc", 5));
            // LenB counts 'a' as one byte and the kana as two, giving 3.
            Assert.Equal(3, VbCompatibility.LenB("aあ"));
            // Pack trims the outer spaces and quotes text that still holds a space. Empty input
            // stays empty.
            Assert.Equal("\"x y\"", VbCompatibility.Pack(" x y "));
            Assert.Equal("", VbCompatibility.Pack(""));
            // An index past the end gives "" for the string form and null for the object-array
            // form.
            Assert.Equal("b", VbCompatibility.GetItem("a,b", ",", 1));
            Assert.Equal("", VbCompatibility.GetItem("a,b", ",", 2));
            Assert.Equal(2, VbCompatibility.GetItem(new object[] { 1, 2 }, 1));
            Assert.Null(VbCompatibility.GetItem(new object[] { 1, 2 }, 2));
            byte r = 0, g = 0, b = 0;
            // RGBsplit takes the low byte as red, the COLORREF order: 0xFF8040 gives r 0x40, g
            // 0x80, b 0xFF.
            VbCompatibility.RGBsplit(0xFF8040, ref r, ref g, ref b);
            Assert.Equal(new byte[] { 0x40, 0x80, 0xFF }, new[] { r, g, b });
        }
    }

    // L4 solids, L5 entities as commands, L6 drawing onto a raster, L7 line attributes
    public class EntityTests
    {
        [Fact]
        public void PointAndLineWriteCommands()
        {
            Assert.Equal("pt 1.5 2\n", Out.Of(() => new JwwPoint(1.5, 2).cwrite()));
            // pllineWrite omits the "pt" tag and starts with a space. String coordinates print as
            // given.
            Assert.Equal(" 1.5 2\n", Out.Of(() => new JwwPoint("1.5", "2").pllineWrite()));
            Assert.Equal(" 1 2 3 4\n", Out.Of(() => new JwwLine(1, 2, 3, 4).cwrite()));
        }

        [Fact]
        public void SolidGridKeepsOneQuadAndColourAColumn()
        {
            // The eight captured groups of an sl line become the quad's four corners.
            var quad = new JwwQuad(Regex.Match("sl 0 0 0 1 1 1 1 0", @"^sl (\S+) (\S+) (\S+) (\S+) (\S+) (\S+) (\S+) (\S+)$").Groups);
            var rect = new JwwQuad(new RectangleF(1, 2, 3, 4));
            // A RectangleF (x 1, y 2, w 3, h 4) becomes corners (x, y+h), (x, y), (x+w, y), (x+w,
            // y+h).
            Assert.Equal(new[] { new PointF(1, 6), new PointF(1, 2), new PointF(4, 2), new PointF(4, 6) }, rect.PointFs);
            Assert.Equal(4, rect.Height);
            var grid = new SolidGrid(3);
            grid[2] = 255;
            // After both shifts column 1 holds no solid. The copy's output shows the quad written
            // after the colour 255 given to column 2.
            grid.SetSolid(1, quad);
            grid.ShiftSolid(1, 2);
            grid.ShiftSolid(0, 1);
            Assert.Null(grid.GetSolid(1));
            // The copy constructor keeps its own data: clearing the original afterwards leaves the
            // copy's output intact.
            var copy = new SolidGrid(grid);
            grid.Clear();
            // Clear resets column colours to -1, and a cleared grid writes nothing.
            Assert.Equal(-1, grid[2]);
            Assert.Equal("", Out.Of(grid.cwrite));
            Assert.Equal("lc10 255\nsl 0 0 0 1 1 1 1 0\n", Out.Of(copy.cwrite));
        }

        [Fact]
        public void EntitiesDrawOntoABitmap()
        {
            using (var bmp = new Bitmap(30, 30))
            {
                Graphics g = Graphics.FromImage(bmp);
                // draw takes the Graphics by ref.
                new JwwLine(0, 2, 29, 2).draw(ref g, Pens.Black);
                // Rgb uses the low-byte-red order, so 0xFF0000 fills blue and the quad's 0x0000FF
                // fills red. Alfa 255 makes the quad opaque.
                var triangle = new JwwTriangle { x1 = 0, y1 = 10, x2 = 20, y2 = 10, x3 = 0, y3 = 20, Rgb = 0xFF0000 };
                triangle.draw(ref g);
                var quad = new JwwQuad(new RectangleF(22, 10, 6, 6)) { Alfa = 255, Rgb = 0x0000FF };
                quad.draw(ref g);
                new jwEnko(0, 0, 5, 0, 360, 1, 0).draw(ref g, Pens.Lime);
                new jwEnko(8, 13, 5, 270, 90, 1, 0).draw(ref g, Pens.Lime);
                // The Graphics is released before the bitmap's pixels are read.
                g.Dispose();
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(15, 2).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(3, 13).ToArgb());
                // (15, 18) lies beyond the triangle's slanted side, where x = 15 gives y = 12.5,
                // so it stays transparent.
                Assert.Equal(0, bmp.GetPixel(15, 18).A);
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(25, 13).ToArgb());
                Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(15, 10).ToArgb());
                // Arcs are stroked, not filled: a point inside the full circle stays transparent.
                Assert.Equal(0, bmp.GetPixel(10, 7).A);
                // 270 to 90 passes 0: the right half of the circle centred at (18, 23)
                Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(21, 27).ToArgb());
                Assert.Equal(0, bmp.GetPixel(13, 23).A);
            }
        }

        [Fact]
        public void LineAttributesFromTheirNumbers()
        {
            // Line type numbers map to dash styles: 2 dot, 4 dash, 10 solid, 19 custom. 20 is past
            // the table and throws.
            Assert.Equal(DashStyle.Dot, new LineType(Out.Group("2")).Dash);
            Assert.Equal(DashStyle.Dash, new LineType(Out.Group("4")).Dash);
            Assert.Equal(DashStyle.Solid, new LineType(Out.Group("10")).Dash);
            Assert.Equal(DashStyle.Custom, new LineType(Out.Group("19")).Dash);
            Assert.Throws<IndexOutOfRangeException>(() => new LineType(Out.Group("20")));
            Assert.Equal(3, new LineWidth(Out.Group("3")).LineWidthValue);
            Assert.Equal("12", new JwwColorNumber(Out.Group("12")).ColorNumber);
            Assert.Equal("3", new JwwPenNumber('3').PenNumber);
        }
    }

    // L3 placed images
    public class BitmapTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets a fresh random name, and Dispose deletes its image, so tests
        /// share no file.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly string file;

        public BitmapTests()
        {
            // The class splits paths on backslashes; GDI+ here opens the same literal name.
            file = folder + "\\pic.png";
            using (var bmp = new Bitmap(10, 20))
            {
                // The single red pixel at column 1, row 10 is what getPixel should report.
                bmp.SetPixel(1, 10, Color.Red);
                bmp.Save(file, ImageFormat.Png);
            }
        }

        public void Dispose()
        {
            File.Delete(file);
        }

        [Fact]
        public void MapsDrawingCoordinatesToPixels()
        {
            // 10 x 20 pixels placed at (5,7) on 10 x 10 mm: 1 pixel a mm across, 2 down.
            var image = new JwwBitmap(5, 7, file, 10, 10);
            // The red pixel comes back as 0x0000FF, red in the low byte.
            Assert.Equal(0x0000FF, image.getPixel(6.5, 11.9));
            Assert.Equal(new Point(1, 10), image.getGridPoint(6, 12));
            // A point outside the placed image maps to (-1, -1).
            Assert.Equal(new Point(-1, -1), image.getGridPoint(100, -100));
            double x = 6.7, y = 12.3;
            // getNearGrid snaps (6.7, 12.3) onto the grid point (6, 12).
            image.getNearGrid(ref x, ref y);
            Assert.Equal(6, x, 5);
            Assert.Equal(12, y, 5);
            Assert.Equal(new Rectangle(1, 10, 5, 19), image.getGRect(6, 12, 9, 8));
            // Corner order does not matter, and corners beyond the image are clipped to the full
            // 10 x 20 pixels.
            Assert.Equal(new Rectangle(0, 0, 10, 20), image.getGRect(0, 100, 100, 0));
            image.Dispose();
        }

        [Fact]
        public void WritesTheChLineRelativeToTheDrawing()
        {
            var image = new JwwBitmap(5, 7, file, 10, 10);
            // cwrite writes the full image path.
            Assert.Equal("ch 5 7 1 0 \"^@BM" + file + ",10,10\n", Out.Of(image.cwrite));
            // Relative to a drawing in the image's folder only the file name is written. Another
            // folder keeps the full path.
            Assert.Equal("ch 5 7 1 0 \"^@BMpic.png,10,10\n", Out.Of(() => image.Write(folder + "/a.jww")));
            Assert.Equal("ch 5 7 1 0 \"^@BM" + file + ",10,10\n", Out.Of(() => image.Write("/other/a.jww")));
            image.Dispose();
        }
    }

    // L2 pen colours, L8 settings, L9 history, L11 work-folder editor
    public class SettingsTests
    {
        [Fact]
        public void PenColourComesFromTheRegistry()
        {
            // Pen 3 is stored as the two-digit value name Color03 under the current user.
            const string path = @"Software\Jw_cad\jw_win\Pen";
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
                key.SetValue("Color03", "FF0000");
            try
            {
                // The stored "FF0000" reads back blue, the low-byte-red order. Pen 4 has no value
                // and falls back to black.
                Assert.Equal(Color.FromArgb(255, 0, 0, 255).ToArgb(), new PenColor(Out.Group("3")).Argb.ToArgb());
                Assert.Equal(Color.Black.ToArgb(), new PenColor(Out.Group("4")).Argb.ToArgb());
                Match both = Regex.Match("10 255", @"(\d+) (\d*)");
                // With two groups the result is red, matching 255 read with red in its low byte.
                Assert.Equal(Color.Red.ToArgb(), new PenColor(both.Groups[1], both.Groups[2]).Argb.ToArgb());
            }
            finally
            {
                // The value is removed in finally so later runs start without it.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path, true))
                    key.DeleteValue("Color03");
            }
        }

        [Fact]
        public void SettingsSaveAndReadBack()
        {
            string file = Path.GetTempFileName();
            var saved = new Opt { Alfa = 100, TiffEnc = Tiffenc.LZW, TempPath = "/work" };
            XmlSettings.Save(saved, file);
            var read = new Opt();
            XmlSettings.Read(ref read, file);
            File.Delete(file);
            Assert.Equal(100, read.Alfa);
            Assert.Equal(Tiffenc.LZW, read.TiffEnc);
            Assert.Equal("/work", read.TempPath);
            var kept = new Opt();
            // Reading a file that no longer exists leaves the defaults, so Alfa stays 255.
            XmlSettings.Read(ref kept, file);
            Assert.Equal(255, kept.Alfa);
        }

        [Fact]
        public void TempFileMovesIntoTheWorkFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            // The created file lies inside the given folder and carries the requested extension.
            string tmp = new Opt().GetTempFileName(folder, "bmp");
            Assert.True(File.Exists(tmp));
            Assert.StartsWith(folder, tmp);
            Assert.EndsWith(".bmp", tmp);
            File.Delete(tmp);
            Directory.Delete(folder);
        }

        [Fact]
        public void HistorySavedShorterReadsBack()
        {
            string file = Path.GetTempFileName();
            var longer = new NameValueCollection { { "first", new string('a', 300) }, { "second", new string('b', 300) } };
            Sorpini.Save(longer, file);
            // The shorter second save must fully replace the longer first one. The duplicate key
            // "k" keeps both values in order.
            Sorpini.Save(new NameValueCollection { { "k", "v1" }, { "k", "v2" } }, file);
            NameValueCollection read = Sorpini.Read(file);
            File.Delete(file);
            Assert.Equal(new[] { "k" }, read.AllKeys);
            Assert.Equal(new[] { "v1", "v2" }, read.GetValues("k"));
            // A missing history file reads as null.
            Assert.Null(Sorpini.Read(file));
        }

        [Fact]
        public void WorkFolderIsEditedInAModalFolderDialog()
        {
            // TempPath's editor attribute resolves to MyFolderNameEditor, which reports a modal
            // style even with a null context.
            object editor = TypeDescriptor.GetProperties(typeof(Opt))["TempPath"].GetEditor(typeof(UITypeEditor));
            Assert.IsType<MyFolderNameEditor>(editor);
            Assert.Equal(UITypeEditorEditStyle.Modal, ((UITypeEditor)editor).GetEditStyle(null));
        }
    }
}
