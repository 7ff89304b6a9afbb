/*
 * Drives the Ev3d form through its constructor with command-line style arguments, renders its
 * picture box to a bitmap, and judges the drawing by where pixels of a given colour lie. Status
 * and tool items are found by name, mouse input goes straight to the protected On* handlers by
 * reflection, and modal boxes are answered by a polling timer. A box opened by a constructor or
 * click blocks that call, so Answer or AnswerBox must be started before the action. Tests share
 * the settings file beside the executable and the clipboard, so they run one at a time and each
 * starts by deleting that file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ev3d.Tests {
    // One test a job of the program through the real form, as Main creates it, then the rules the
    // jobs rest on.
    public class Ev3dTests
    {
        /// <summary>
        /// Deleted before each test so settings saved by an earlier test cannot replace the
        /// defaults the tests expect, 600x600 px with theta 60 and phi 30.
        /// </summary>
        static readonly string Ini = Application.StartupPath + Path.DirectorySeparatorChar + "ev3d.ini";

        // A red line along X from 0 to 1 beside a white one from -1.5 to 2.5, so the red line is
        // 50 px long on a 200 px picture viewed from +Z.
        const string RedLine = "-1\n2 0 -1.5 0 0 2.5 0 0 255 255 255\n2 0 0 0 0 1 0 0 255 0 0\n";

        /// <summary>
        /// Filled by AnswerBox; xUnit builds a new instance for each test, so it starts empty every
        /// time.
        /// </summary>
        readonly List<string> boxes = new List<string>();

        public Ev3dTests()
        {
            File.Delete(Ini);
        }

        static string Write(string text)
        {
            // A fresh GUID name keeps tests from reading each other's files.
            string fn = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".ev3");
            File.WriteAllText(fn, text);
            return fn;
        }

        static ToolStripItem Item(Form f, string name)
        {
            // Items whose names start with "Tss" live on the status strip, all others on the tool
            // strip.
            ToolStrip strip = (ToolStrip)f.Controls[name.StartsWith("Tss") ? "statusStrip" : "toolStrip"];
            return strip.Items[name];
        }

        static Bitmap Picture(Form f)
        {
            Control pic = f.Controls["picEv"];
            Bitmap bmp = new Bitmap(pic.Width, pic.Height);
            // Rendering runs the control's paint, so tests also call this just to force a draw
            // before reading the title or status.
            pic.DrawToBitmap(bmp, new Rectangle(0, 0, pic.Width, pic.Height));
            return bmp;
        }

        // Bounds of the pixels that are near the colour c; empty when there are none.
        static Rectangle Extent(Bitmap bmp, Color c)
        {
            // x1 stays -1 when no pixel matches, which selects Rectangle.Empty below.
            int x0 = int.MaxValue, y0 = int.MaxValue, x1 = -1, y1 = -1;
            for (int y = 0; y < bmp.Height; y++) {
                for (int x = 0; x < bmp.Width; x++) {
                    Color p = bmp.GetPixel(x, y);
                    // Each channel may differ by up to 80, so anti-aliased edge pixels still
                    // count; a pixel (60,200,40) matches Lime (0,255,0).
                    if (Math.Abs(p.R - c.R) > 80 || Math.Abs(p.G - c.G) > 80 || Math.Abs(p.B - c.B) > 80) continue;
                    x0 = Math.Min(x0, x); y0 = Math.Min(y0, y);
                    x1 = Math.Max(x1, x); y1 = Math.Max(y1, y);
                }
            }
            // FromLTRB takes an exclusive right and bottom, so one matching pixel at (5,7) gives a
            // 1x1 rectangle at (5,7).
            return x1 < 0 ? Rectangle.Empty : Rectangle.FromLTRB(x0, y0, x1 + 1, y1 + 1);
        }

        static void Mouse(Control c, string on, MouseButtons button, int x, int y, int delta = 0)
        {
            // The On* methods are protected on Control, so reflection raises the events without
            // real mouse input; the click count is always 0.
            typeof(Control).GetMethod("On" + on, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(c, new object[] { new MouseEventArgs(button, 0, x, y, delta) });
        }

        static void Drag(Form f, MouseButtons button, int dx, int dy)
        {
            Control pic = f.Controls["picEv"];
            // Starts at (100,100), the centre of the 200 px pictures most tests use, and moves in
            // a single step.
            Mouse(pic, "MouseDown", button, 100, 100);
            Mouse(pic, "MouseMove", button, 100 + dx, 100 + dy);
            Mouse(pic, "MouseUp", button, 100 + dx, 100 + dy);
        }

        // Answers the next modal box or dialog that a handler opens.
        static Timer Answer(Action<Form> answer)
        {
            // A Windows Forms timer ticks on the UI thread, including inside the message loop of a
            // modal box, so it can answer a box while the call that opened it is still blocked.
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) => {
                foreach (Form m in Application.OpenForms) {
                    // The main form, once shown, is open but not modal and is skipped.
                    if (!m.Modal) continue;
                    // Stopped before answering, so each timer answers one modal form only.
                    t.Stop();
                    answer(m);
                    return;
                }
            };
            t.Start();
            return t;
        }

        // Keeps the caption and message of the next MessageBox as "caption: message" and answers it.
        Timer AnswerBox(DialogResult result)
        {
            return Answer(m => {
                // The message text is read from the box form's non-public msgbox_text field;
                // setting DialogResult closes the modal form.
                boxes.Add(m.Text + ": " + m.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m));
                m.DialogResult = result;
            });
        }

        [Fact]
        public void OpenDrawsPageOneWithLabelsAxisAndStatus()
        {
            // One page: a magenta label of height 16 with the text "label", a red line, a Lime
            // triangle and a blue quadrangle; Lime is used because Color.Green is only (0,128,0).
            string fn = Write("-1\n-4 0 16 255 0 255\nlabel\n2 0 0 0 0 1 1 1 255 0 0\n"
                            + "3 0 0 0 0 1 0 0 0 1 0 0 255 0\n4 0 0 0 1 1 0 1 1 1 1 0 1 1 0 0 255\n");
            Ev3d f = new Ev3d(new[] { fn });
            Bitmap bmp = Picture(f);

            Assert.Equal("ev3d 1/1", f.Text);
            Assert.Equal(fn, Item(f, "TssInfo1").Text);
            // The file is well under 1024 bytes yet is shown as 1KB.
            Assert.Equal("1KB", Item(f, "TssInfo2").Text);
            Assert.Equal(File.GetLastWriteTime(fn).ToString(), Item(f, "TssInfo3").Text);
            Assert.Equal("600x600px", Item(f, "TssInfo4").Text);
            Assert.Equal("theta=60deg phi=30deg", Item(f, "TssInfo5").Text);
            Assert.NotEqual(Rectangle.Empty, Extent(bmp, Color.Red));
            Assert.NotEqual(Rectangle.Empty, Extent(bmp, Color.Lime));
            Assert.NotEqual(Rectangle.Empty, Extent(bmp, Color.Blue));
            Rectangle label = Extent(bmp, Color.Magenta);
            // The label sits near the top left and is taller than 8 px.
            Assert.True(label.Left < 20 && label.Bottom < 40 && label.Height > 8, label.ToString());
            // Only the bottom-left 100x100 corner of the 600x600 picture is searched for the black
            // axis.
            Rectangle axis = Extent(bmp.Clone(new Rectangle(0, 500, 100, 100), bmp.PixelFormat), Color.Black);
            Assert.True(axis.Width > 30 && axis.Height > 30, axis.ToString());
        }

        [Fact]
        public void MissingFileGivesMessageAndEmptyWindow()
        {
            // Started first because the box opens during construction.
            AnswerBox(DialogResult.OK);
            Ev3d f = new Ev3d(new[] { "nothere.ev3" });

            Assert.Equal(new[] { "ev3d: File nothere.ev3 not found." }, boxes);
            Picture(f);
            // With nothing loaded the title has no page counter.
            Assert.Equal("ev3d", f.Text);
        }

        [Fact]
        public void PageButtonsMoveThroughPagesWhereTheyCan()
        {
            // Three pages, each with one line in red, Lime and blue.
            string fn = Write("-1\n2 0 0 0 0 1 1 1 255 0 0\n-1\n2 0 0 0 0 1 1 1 0 255 0\n-1\n2 0 0 0 0 1 1 1 0 0 255\n");
            Ev3d f = new Ev3d(new[] { "-w", "200", "-h", "200", fn });

            Assert.False(Item(f, "TsbPrev").Enabled);
            Assert.True(Item(f, "TsbNext").Enabled);
            Item(f, "TsbNext").PerformClick();
            Bitmap bmp = Picture(f);
            Assert.Equal("ev3d 2/3", f.Text);
            // Page 2 draws only its own Lime line; nothing from page 1 remains.
            Assert.Equal(Rectangle.Empty, Extent(bmp, Color.Red));
            Assert.NotEqual(Rectangle.Empty, Extent(bmp, Color.Lime));
            Assert.True(Item(f, "TsbPrev").Enabled && Item(f, "TsbNext").Enabled);

            Item(f, "TsbLast").PerformClick();
            Picture(f);
            Assert.Equal("ev3d 3/3", f.Text);
            Assert.False(Item(f, "TsbNext").Enabled);
            Item(f, "TsbPrev").PerformClick();
            Item(f, "TsbFirst").PerformClick();
            Picture(f);
            Assert.Equal("ev3d 1/3", f.Text);
            Assert.False(Item(f, "TsbPrev").Enabled);
        }

        [Fact]
        public void ViewPresetsSetTheAnglesAndResetZoomAndPan()
        {
            string fn = Write(RedLine);
            Ev3d f = new Ev3d(new[] { "-w", "200", "-h", "200", fn });
            // Each entry is a button and the theta and phi it must set.
            foreach (string[] view in new[] { new[] { "TsbX", "90", "0" }, new[] { "TsbY", "90", "90" }, new[] { "TsbZ", "0", "270" } }) {
                // Zoom and pan first, so the preset is seen to clear them.
                Item(f, "TsbZoomIn").PerformClick();
                Drag(f, MouseButtons.Right, 20, 10);
                Item(f, view[0]).PerformClick();
                Bitmap bmp = Picture(f);
                Assert.Equal("theta=" + view[1] + "deg phi=" + view[2] + "deg", Item(f, "TssInfo5").Text);
                Ev3d g = new Ev3d(new[] { "-w", "200", "-h", "200", "-theta", view[1], "-phi", view[2], fn });
                // A fresh form opened at the same angles has no zoom or pan, so equal extents show
                // both were reset.
                Assert.Equal(Extent(Picture(g), Color.Red), Extent(bmp, Color.Red));
            }
            // From +Z the line along X lies flat.
            Rectangle z = Extent(Picture(f), Color.Red);
            Assert.True(z.Width > 40 && z.Height <= 2, z.ToString());
        }

        [Fact]
        public void ZoomButtonsAndWheelScaleThePicture()
        {
            Ev3d f = new Ev3d(new[] { "-w", "200", "-h", "200", "-theta", "0", "-phi", "270", Write(RedLine) });
            // At theta 0 and phi 270 the view is from +Z.
            Assert.InRange(Extent(Picture(f), Color.Red).Width, 49, 52);

            Item(f, "TsbZoomIn").PerformClick();
            // The ranges fit a factor near 1.41 a step: 50 px in, about 71 px, then two steps out,
            // about 35 px.
            Assert.InRange(Extent(Picture(f), Color.Red).Width, 70, 73);
            Item(f, "TsbZoomOut").PerformClick();
            Item(f, "TsbZoomOut").PerformClick();
            Assert.InRange(Extent(Picture(f), Color.Red).Width, 35, 38);
            // Init returns to the starting 50 px, so one wheel notch down is measured from there:
            // about 46 px.
            Item(f, "TsbInit").PerformClick();
            // The wheel goes to the form, not to the picture.
            Mouse(f, "MouseWheel", MouseButtons.None, 0, 0, -120);
            Assert.InRange(Extent(Picture(f), Color.Red).Width, 45, 47);
            // A touchpad step below one notch still zooms in.
            Mouse(f, "MouseWheel", MouseButtons.None, 0, 0, 30);
            Assert.InRange(Extent(Picture(f), Color.Red).Width, 49, 52);
        }

        [Fact]
        public void MouseDragsRotateWithinLimitsAndPan()
        {
            Ev3d f = new Ev3d(new[] { "-w", "200", "-h", "200", "-theta", "0", "-phi", "270", Write(RedLine) });
            Rectangle red = Extent(Picture(f), Color.Red);
            // A right drag pans the picture by exactly the dragged pixels.
            Drag(f, MouseButtons.Right, 20, 10);
            red.Offset(20, 10);
            Assert.Equal(red, Extent(Picture(f), Color.Red));

            // 500 / (200 + 200) = 1.25 degree a pixel: theta stops at 180, phi wraps below 0 and
            // above 360.
            Drag(f, MouseButtons.Left, 240, -200);
            Picture(f);
            Assert.Equal("theta=180deg phi=330deg", Item(f, "TssInfo5").Text);
            // Trace: phi 330 + 40×1.25 = 380 wraps to 20; theta 180 − 200×1.25 = −70 stops at 0.
            Drag(f, MouseButtons.Left, -40, 200);
            Picture(f);
            Assert.Equal("theta=0deg phi=20deg", Item(f, "TssInfo5").Text);
        }

        [Fact]
        public void ResizeFitsThePictureBetweenTheStrips()
        {
            Ev3d f = new Ev3d(new[] { "-w", "200", "-h", "200", "-theta", "0", "-phi", "270", Write(RedLine) });
            // Adding both strip heights leaves exactly 400x300 for the picture.
            int strips = f.Controls["toolStrip"].Height + f.Controls["statusStrip"].Height;
            f.ClientSize = new Size(400, 300 + strips);

            Assert.Equal("400x300px", Item(f, "TssInfo4").Text);
            Assert.Equal(new Size(400, 300), f.Controls["picEv"].Size);
            // About 75 px fits the smaller side: 50 px × 300/200.
            Assert.InRange(Extent(Picture(f), Color.Red).Width, 74, 77);
        }

        [Fact]
        public void CopyPutsThePictureOnTheClipboardOnlyOnOk()
        {
            Ev3d f = new Ev3d(new[] { "-w", "200", "-h", "150", Write(RedLine) });
            // Putting text on the clipboard first removes any bitmap, so the null check below
            // proves Cancel copied nothing.
            Clipboard.SetText("before");
            AnswerBox(DialogResult.Cancel);
            Item(f, "TsbCopy").PerformClick();
            Assert.Null(Clipboard.GetDataObject().GetData(typeof(Bitmap)));

            AnswerBox(DialogResult.OK);
            Item(f, "TsbCopy").PerformClick();
            Bitmap bmp = (Bitmap)Clipboard.GetDataObject().GetData(typeof(Bitmap));
            // The confirmation box appears both times, whatever the answer.
            Assert.Equal(new[] { "ev3d: Copy to the clipboard.", "ev3d: Copy to the clipboard." }, boxes);
            // The copied bitmap has the -w and -h size.
            Assert.Equal(new Size(200, 150), bmp.Size);
            Assert.NotEqual(Rectangle.Empty, Extent(bmp, Color.Red));
        }

        [Fact]
        public void SaveWritesThePictureInTheFormatOfItsName()
        {
            Ev3d f = new Ev3d(new[] { "-w", "200", "-h", "150", Write(RedLine) });
            string fn = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".bmp");
            Answer(d => {
                // Puts the .bmp path into the file name box, whose proposed name is "ev3d", then
                // presses Save.
                foreach (Control c in d.Controls) {
                    if (c is ComboBox && c.Text == "ev3d") c.Text = fn;
                }
                foreach (Control c in d.Controls) {
                    if (c is Button && c.Text == "Save") ((Button)c).PerformClick();
                }
            });
            Item(f, "TsbSave").PerformClick();

            // FromFile keeps the file locked until disposed.
            using (Image img = Image.FromFile(fn)) {
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Bmp, img.RawFormat);
                Assert.Equal(new Size(200, 150), img.Size);
            }
        }

        [Fact]
        public void HelpShowsTheMouseHelp()
        {
            Ev3d f = new Ev3d(new[] { Write(RedLine) });
            AnswerBox(DialogResult.OK);
            Item(f, "TsbHelp").PerformClick();

            Assert.Equal(new[] { "ev3d: mouse left drag : rotation\nmouse right drag : translation\nmouse wheel : zoom" }, boxes);
        }

        [Fact]
        public void OptionsSetSizeAndViewAndHelpShowsUsage()
        {
            string fn = Write(RedLine);
            AnswerBox(DialogResult.OK);
            // "-h x" is not a number, so the height stays 600; only the last file name is opened,
            // since a missing other.ev3 would add a not-found box.
            Ev3d f = new Ev3d(new[] { "--help", "-w", "300", "-h", "x", "-theta", "10", "-phi", "20", "other.ev3", fn });
            Picture(f);

            Assert.Equal(new[] { "ev3d: usage : ev3d.exe [-w <width>] [-h <height>] [-theta <theta>] [-phi <phi>] [--help] [<filename>=ev.ev3]" }, boxes);
            Assert.Equal("300x600px", Item(f, "TssInfo4").Text);
            Assert.Equal("theta=10deg phi=20deg", Item(f, "TssInfo5").Text);
            Assert.Equal(fn, Item(f, "TssInfo1").Text);
        }

        [Fact]
        public void SettingsAreSavedOnCloseAndRestoredWithoutOptions()
        {
            string fn = Write(RedLine);
            Ev3d f = new Ev3d(new[] { fn });
            // Shown so that Close runs the closing path that writes the settings.
            f.Show();
            f.Location = new Point(40, 30);
            f.ClientSize = new Size(300, 200 + f.Controls["toolStrip"].Height + f.Controls["statusStrip"].Height);
            Item(f, "TsbY").PerformClick();
            // Catches any box raised on close; it is stopped afterwards so it cannot answer a
            // later box, and the empty list proves none appeared.
            Timer t = AnswerBox(DialogResult.OK);
            f.Close();
            t.Stop();

            Assert.Empty(boxes);
            // Window keeps the location and the picture size, not the window size; Angle keeps
            // theta and phi from the Y preset.
            Assert.Equal(new[] { "Version=1,0", "Window=40,30,300,200", "Angle=90,90" }, File.ReadAllLines(Ini));
            // No options, so the saved settings are read back.
            Ev3d g = new Ev3d(new[] { fn });
            Picture(g);
            Assert.Equal(new Point(40, 30), g.Location);
            Assert.Equal("300x200px", Item(g, "TssInfo4").Text);
            Assert.Equal("theta=90deg phi=90deg", Item(g, "TssInfo5").Text);

            // An option keeps the saved settings out, and no settings are written on close.
            Ev3d h = new Ev3d(new[] { "-phi", "45", fn });
            Picture(h);
            Assert.Equal("600x600px", Item(h, "TssInfo4").Text);
            Assert.Equal("theta=60deg phi=45deg", Item(h, "TssInfo5").Text);
            // The file is removed first, so its absence after closing shows nothing was written.
            File.Delete(Ini);
            h.Show();
            h.Close();
            Assert.False(File.Exists(Ini));
        }

        [Fact]
        public void RepeatedPageMarksOpenNoEmptyPage()
        {
            // Two page marks in a row at the start give two pages, not three.
            Ev3d f = new Ev3d(new[] { "-w", "200", "-h", "200", Write("-1\n-1\n2 0 0 0 0 1 1 1 255 0 0\n-1\n2 0 0 0 0 1 0 0 0 0 255\n") });
            Picture(f);
            Assert.Equal("ev3d 1/2", f.Text);

            Item(f, "TsbLast").PerformClick();
            Bitmap bmp = Picture(f);
            Assert.Equal("ev3d 2/2", f.Text);
            Assert.NotEqual(Rectangle.Empty, Extent(bmp, Color.Blue));
            Assert.Equal(Rectangle.Empty, Extent(bmp, Color.Red));
        }

        [Fact]
        public void TextRecordsOwnTheNextLineAndOnePageDisablesThePageButtons()
        {
            // Both "-1" lines after the -3 and -4 records are taken as their text, not as page
            // marks, so everything stays on one page and the label text shows in blue.
            Ev3d f = new Ev3d(new[] { "-w", "200", "-h", "200",
                Write("-1\n-3 0\n-1\n-4 0 12 0 0 255\n-1\n2 0 0 0 0 1 1 1 255 0 0\n") });
            Bitmap bmp = Picture(f);

            Assert.Equal("ev3d 1/1", f.Text);
            Assert.NotEqual(Rectangle.Empty, Extent(bmp, Color.Red));
            Assert.NotEqual(Rectangle.Empty, Extent(bmp, Color.Blue));
            foreach (string name in new[] { "TsbFirst", "TsbPrev", "TsbNext", "TsbLast" })
                Assert.False(Item(f, name).Enabled, name);
        }

        [Fact]
        public void BadRecordShowsTheReaderError()
        {
            AnswerBox(DialogResult.OK);
            // The "x" coordinate cannot be read as a number; the box caption starts with ReadEv3.
            new Ev3d(new[] { Write("-1\n2 0 0 0 0 1 x 1 255 0 0\n") });

            Assert.Single(boxes);
            Assert.StartsWith("ReadEv3: ", boxes[0]);
        }
    }
}
