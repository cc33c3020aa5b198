/*
 * UI tests that build the forms, show them without a message loop and drive them by setting
 * control values, clicking buttons and raising protected event methods through reflection.
 * Parallel runs are disabled because the tests share the open-forms list, the cursor, PATH and the
 * current directory. CloseNewWindow lets a test pass through a modal dialog by closing it from a
 * timer. TempDir and SolidImage build the files the tests feed in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FormsTests
{
    // The stand-ins for what the Windows shell opens are found on PATH, as the README starts the program.
    static FormsTests()
    {
        // The static constructor runs once, before any test in the class. The directory is
        // resolved four levels up from the test binaries and put first, so it is searched before
        // the rest of PATH.
        string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
        Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
    }

    static T Find<T>(Control parent, int nameId) where T : Control
    {
        // The Controls string indexer matches a child by its Name, here built from the id, and
        // returns null when no child has that name.
        return (T)parent.Controls[StringLookup.ta(nameId)];
    }

    // Raises a control's protected event method, as a real mouse or drag would.
    static void Raise(Control control, string method, EventArgs e)
    {
        // The method is looked up among non-public instance methods by its name and the argument's
        // runtime type, so OnMouseDown is found with a MouseEventArgs.
        control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null)
            .Invoke(control, new object[] { e });
    }

    // Runs action, closing the first new window it opens (a modal dialog), and returns that window.
    static Form CloseNewWindow(Action action)
    {
        // Forms already open are recorded first, so the first form missing from this set is the
        // one the action opened.
        var before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        Form shown = null;
        // This is the Windows Forms timer, which ticks on the UI thread. A modal ShowDialog keeps
        // pumping messages, so Tick still fires while action is blocked inside it.
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !before.Contains(f));
            if (shown != null)
            {
                timer.Stop();
                // Closing the modal form ends its ShowDialog, which lets action return.
                shown.Close();
            }
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            // Stopping in finally keeps the timer from firing after the call even when action
            // throws. If no window ever appeared, shown stays null.
            timer.Stop();
        }
        return shown;
    }

    static string TempDir()
    {
        // The GUID in "N" format gives each call its own fresh directory name.
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    static string SolidImage(string dir, string name, Color color, ImageFormat format)
    {
        string path = Path.Combine(dir, name);
        // An 8 x 6 bitmap cleared to one colour, so every pixel has a known value.
        using (var bmp = new Bitmap(8, 6))
        {
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(color);
            }
            bmp.Save(path, format);
        }
        return path;
    }

    [Fact]
    public void MainWindowOpensWithItsFourButtons()
    {
        using (var main = new MainForm())
        {
            main.Show();
            // Only visible buttons are counted, and four are expected.
            Assert.Equal(4, main.Controls.OfType<Button>().Count(b => b.Visible));
        }
    }

    [Fact]
    public void SizeDialogOkKeepsTheNumbersAndCancelTheDefaults()
    {
        using (var dialog = new SizeDialog())
        {
            dialog.Show();
            Find<NumericUpDown>(dialog, 1735220836).Value = 7;
            Find<NumericUpDown>(dialog, 1735220750).Value = 30;
            Find<Button>(dialog, 1735218447).PerformClick();
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal(7, dialog.Width);
            Assert.Equal(30, dialog.Height);
        }
        // A fresh dialog shows that Cancel discards the edit of 7 and leaves the defaults of 10
        // and 20.
        using (var dialog = new SizeDialog())
        {
            dialog.Show();
            Find<NumericUpDown>(dialog, 1735220836).Value = 7;
            Find<Button>(dialog, 1735218424).PerformClick();
            Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
            Assert.Equal(10, dialog.Width);
            Assert.Equal(20, dialog.Height);
        }
    }

    // Presses at from, moves to to when they differ, releases there, and returns the viewer it opened.
    static ImageViewerForm Drag(Point from, Point to)
    {
        var viewer = new ImageViewerForm();
        // A delay of 0 and a count of 3 take three frames without waiting between them.
        using (var selection = new SelectionForm { FrameDelay = 0, FrameCount = 3 })
        {
            selection.SetResultForm(viewer);
            selection.Show();
            Cursor.Position = from;
            Raise(selection, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
            if (to != from)
            {
                Cursor.Position = to;
                Raise(selection, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
            }
            // The release runs inside CloseNewWindow because it opens a modal window. The
            // assertion checks that this window is the same viewer that was passed in.
            Assert.Same(viewer, CloseNewWindow(() => Raise(selection, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0))));
        }
        return viewer;
    }

    [Fact]
    public void DraggingARegionCapturesFramesAndTheViewerStepsThroughThem()
    {
        // The drag from (10, 20) to (50, 50) spans a 40 x 30 region. Three frames give a track bar
        // Maximum of 2.
        var viewer = Drag(new Point(10, 20), new Point(50, 50));
        var picture = viewer.Controls.OfType<PictureBox>().Single();
        var track = viewer.Controls.OfType<TrackBar>().Single();
        Assert.Equal(2, track.Maximum);
        var first = picture.Image;
        Assert.Equal(new Size(40, 30), first.Size);
        track.Value = track.Maximum;
        // Moving to the last frame shows a different Image object of the same size.
        Assert.NotSame(first, picture.Image);
        Assert.Equal(new Size(40, 30), picture.Image.Size);

        viewer.LoadImages(new ArrayList());
        Assert.Null(picture.Image);

        // A drag up and to the left captures the same region; a click captures nothing.
        Assert.Equal(new Size(40, 30), Drag(new Point(50, 50), new Point(10, 20)).Controls.OfType<PictureBox>().Single().Image.Size);
        // Press and release at the same point still open the viewer, but it has no image to show.
        Assert.Null(Drag(new Point(30, 30), new Point(30, 30)).Controls.OfType<PictureBox>().Single().Image);
    }

    [Fact]
    public void ImagePickerListsDroppedImagesAndIgnoresOtherFiles()
    {
        string dir = TempDir();
        string text = Path.Combine(dir, "notes.txt");
        File.WriteAllText(text, "not an image");
        string png = SolidImage(dir, "frame.png", Color.Red, ImageFormat.Png);
        using (var picker = new ImagePickerForm())
        {
            picker.Show();
            var ok = Find<Button>(picker, 1735218447);
            foreach (string file in new[] { text, png })
            {
                // Each drop carries a single path in the FileDrop format. The effect starts as
                // None, so the Link asserted below must come from the form.
                var data = new DataObject(DataFormats.FileDrop, new[] { file });
                var args = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                Raise(picker, "OnDragEnter", args);
                Assert.Equal(DragDropEffects.Link, args.Effect);
                Raise(picker, "OnDragDrop", args);
                // Both files are accepted as Link on enter, but the OK button is enabled only
                // after the PNG is dropped, and only the PNG ends up in the item tags.
                Assert.Equal(file == png, ok.Enabled);
            }
            Assert.Equal(new ArrayList { png }, picker.GetItemTags());
        }
    }

    [Fact]
    public void ProgressFormWritesTheAnimatedGifAndHandsItToOpenWith()
    {
        string dir = TempDir();
        Color[] colors = { Color.Red, Color.Lime, Color.Blue };
        var paths = new ArrayList();
        for (int i = 0; i < colors.Length; i++)
        {
            paths.Add(SolidImage(dir, "frame" + i + ".png", colors[i], ImageFormat.Png));
        }
        string cwd = Environment.CurrentDirectory;
        // The GIF is expected at a path relative to the working directory, so the directory is
        // switched to the temp folder and restored in finally.
        Environment.CurrentDirectory = dir;
        try
        {
            string gif = Path.Combine(dir, StringLookup.ta(1735219488), "PCHandler Combo", "frame0" + StringLookup.ta(1735219541));
            var progress = new ProgressForm();
            // The size matches the 8 x 6 frames. The 200 is a delay in the same millisecond terms
            // that MainForm passes as Width * 100.
            progress.SetImages(8, 6, 200, paths);
            progress.Show();
            var bar = progress.Controls.OfType<ProgressBar>().Single();
            DateTime end = DateTime.Now.AddSeconds(20);
            // DoEvents keeps the shown form's messages flowing while the test waits up to 20
            // seconds for the file to appear.
            while (!File.Exists(gif) && DateTime.Now < end)
            {
                Application.DoEvents();
            }
            // One step per frame brings the bar to 3 for the three input files.
            Assert.Equal(3, bar.Value);
            using (var image = Image.FromFile(gif))
            {
                Assert.Equal(ImageFormat.Gif, image.RawFormat);
                Assert.Equal(3, image.GetFrameCount(FrameDimension.Time));
                for (int i = 0; i < colors.Length; i++)
                {
                    image.SelectActiveFrame(FrameDimension.Time, i);
                    var frame = new Bitmap(image);
                    Assert.Equal(new Size(8, 6), frame.Size);
                    // An exact match at two opposite corners shows that each frame kept its own
                    // solid colour, in input order.
                    Assert.Equal(colors[i].ToArgb(), frame.GetPixel(0, 0).ToArgb());
                    Assert.Equal(colors[i].ToArgb(), frame.GetPixel(7, 5).ToArgb());
                }
            }
            Find<Button>(progress, 1735218447).PerformClick();
            // The button click is expected to dispose the progress form.
            Assert.True(progress.IsDisposed);
        }
        finally
        {
            Environment.CurrentDirectory = cwd;
        }
    }

    [Fact]
    public void LoginFormNeedsBothFieldsAndReturnsThem()
    {
        using (var login = new LoginForm())
        {
            login.Show();
            var finish = Find<Button>(login, 1735218424);
            // Finishing with both fields empty opens a window, which is closed here, and the login
            // form stays visible. The same happens with only the user name filled in.
            Assert.NotNull(CloseNewWindow(finish.PerformClick));
            Assert.True(login.Visible);
            Find<TextBox>(login, 1735214531).Text = "Alice";
            Assert.NotNull(CloseNewWindow(finish.PerformClick));
            Find<TextBox>(login, 1735214546).Text = "Acme";
            // With both fields set, finishing gives OK and the two properties return the typed
            // text.
            finish.PerformClick();
            Assert.Equal(DialogResult.OK, login.DialogResult);
            Assert.Equal("Alice", login.UserName);
            Assert.Equal("Acme", login.Password);
        }
        using (var login = new LoginForm())
        {
            login.Show();
            // The agreement button and link hand their targets to the desktop's opener.
            Find<Button>(login, 1735218447).PerformClick();
            Raise(Find<LinkLabel>(login, 1735218369), "OnLinkClicked", new LinkLabelLinkClickedEventArgs(null));
            Find<Button>(login, 1735219104).PerformClick();
            Assert.Equal(DialogResult.Cancel, login.DialogResult);
            // Cancel gives DialogResult.Cancel and leaves UserName as an empty string.
            Assert.Equal("", login.UserName);
        }
    }
}
