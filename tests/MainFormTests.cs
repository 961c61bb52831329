/*
 * xUnit tests that drive MainForm through its controls the way a user would. They cover startup,
 * choosing a folder, the about box, optimizing the pictures in a folder tree, stopping a run, and
 * the error shown when no optimizer can be found. Clicks reach the protected OnClick through
 * reflection. Modal dialogs are answered by an Application.Idle handler that the static
 * constructor registers once, so a test must set whenModal before the click that opens a dialog.
 * Each test works in its own randomly named temp folder, with small pictures drawn into it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PageSpeedOptimizer.WinUI.My;
using Xunit;

namespace PageSpeedOptimizer.WinUI.Tests
{
    public class MainFormTests
    {
        // A user's click: raises the control's Click, as MainForm wires it.
        private static void Click(Control control)
        {
            // OnClick is protected, so reflection is the way to reach it; calling it raises the
            // Click handlers directly.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// One-shot answer for the next modal form; it is cleared before it runs, so any later
        /// dialog falls back to being closed.
        /// </summary>
        private static Action<Form> whenModal;

        // Answers each modal form once it is shown: with the test's action, else by closing it.
        static MainFormTests()
        {
            // Idle keeps firing while a modal loop pumps messages, so this runs while ShowDialog
            // is still blocking the test's click.
            Application.Idle += (sender, e) =>
            {
                Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                if (modal != null)
                {
                    Action<Form> action = whenModal ?? (f => f.Close());
                    whenModal = null;
                    action(modal);
                }
            };
        }

        private static string Folder()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(path);
            return path;
        }

        private static string Picture(string path, ImageFormat format)
        {
            // A 64 by 64 bitmap with a solid background and an ellipse, saved in the given format;
            // the path is returned so calls can sit inline.
            using (Bitmap bitmap = new Bitmap(64, 64))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.SteelBlue);
                    graphics.FillEllipse(Brushes.Orange, 8, 8, 40, 30);
                }
                bitmap.Save(path, format);
            }
            return path;
        }

        private static MainForm Shown()
        {
            // Show rather than ShowDialog keeps the test in control, and each test closes the form
            // itself.
            MainForm form = new MainForm();
            form.Show();
            return form;
        }

        [Fact]
        public void Start_OpensMainFormWithItsResources()
        {
            int images = -1;
            bool start = false, stop = true;
            // The images < 0 guard makes this handler, which is never removed, read only the first
            // visible MainForm; closing that form ends Run.
            Application.Idle += (sender, e) =>
            {
                MainForm form = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
                if (form != null && form.Visible && images < 0)
                {
                    images = form.ImageList1.Images.Count;
                    start = form.btnStart.Visible;
                    stop = form.btnStop.Visible;
                    form.Close();
                }
            };
            // Blocks until the main form closes, because the application shuts down after its main
            // form closes.
            MyApplication.Main(new string[0]);

            Assert.Equal(4, images);
            Assert.True(start);
            Assert.False(stop);
        }

        [Fact]
        public void Folder_PutsTheChosenFolderIntoPercorso()
        {
            MainForm form = Shown();
            string chosen = Folder();
            // The preset differs from the chosen folder, so the assertion proves that the choice
            // replaced it.
            form.txtPath.Text = Path.GetTempPath();
            form.FolderBrowserDialog1.SelectedPath = chosen;
            whenModal = dialog => ((Button)dialog.AcceptButton).PerformClick();
            Click(form.btnFolder);

            Assert.Equal(chosen, form.txtPath.Text);
            form.Close();
        }

        [Fact]
        public void Info_ShowsNameAndVersionAndClosesWithOK()
        {
            MainForm form = Shown();
            AboutForm about = null;
            whenModal = dialog =>
            {
                about = (AboutForm)dialog;
                about.btnOK.PerformClick();
            };
            Click(form.btnInfo);

            Assert.Equal("optimager 1.0.0", about.lblVersione.Text);
            Assert.Equal(DialogResult.OK, about.DialogResult);
            Assert.False(about.Visible);
            form.Close();
        }

        [Fact]
        public void Start_OptimizesEveryPictureInTheFolderAndItsSubfolders()
        {
            MainForm form = Shown();
            string folder = Folder();
            string text = Path.Combine(folder, "note.txt");
            File.WriteAllText(text, "not a picture");
            // Pictures sit both in the root and in a subfolder; D.JPG has an upper-case extension
            // and must still be picked up, while note.txt must be skipped.
            string[] pictures =
            {
                Picture(Path.Combine(folder, "a.png"), ImageFormat.Png),
                Picture(Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "sub")).FullName, "b.jpg"), ImageFormat.Jpeg),
                Picture(Path.Combine(folder, "sub", "c.gif"), ImageFormat.Gif),
                Picture(Path.Combine(folder, "D.JPG"), ImageFormat.Jpeg),
            };

            // A missing folder must leave the log empty.
            form.txtPath.Text = Path.Combine(folder, "missing");
            Click(form.btnStart);
            Assert.Equal("", form.TextBox1.Text);

            form.txtPath.Text = folder;
            Click(form.btnStart);

            // Each non-empty log line splits at ';' into the path, the original size and the
            // optimized size.
            string[][] lines = form.TextBox1.Lines.Where(l => l != "").Select(l => l.Split(';')).ToArray();
            // Both sides are sorted, so processing order doesn't matter.
            Assert.Equal(pictures.OrderBy(p => p), lines.Select(l => l[0]).OrderBy(p => p));
            long before = lines.Sum(l => long.Parse(l[1]));
            long after = lines.Sum(l => long.Parse(l[2]));
            foreach (string[] line in lines)
            {
                // The third field must match the file's new length on disk and never exceed the
                // original.
                Assert.Equal(new FileInfo(line[0]).Length, long.Parse(line[2]));
                Assert.True(long.Parse(line[2]) <= long.Parse(line[1]));
            }
            Assert.True(after < before);
            Assert.Equal("not a picture", File.ReadAllText(text));
            // With before 1000 and after 800 the expected text is "File analizzati: 4 - Byte
            // originali: 1000 - Byte ottimizzati: 800 - Guadagno: 200".
            Assert.Equal("File analizzati: 4 - Byte originali: " + before + " - Byte ottimizzati: " + after + " - Guadagno: " + (before - after), form.lblStato.Text);
            Assert.True(form.btnStart.Visible);
            Assert.False(form.btnStop.Visible);
            form.Close();
        }

        [Fact]
        public void Stop_EndsTheRunAfterTheCurrentFile()
        {
            MainForm form = Shown();
            string folder = Folder();
            Picture(Path.Combine(folder, "a.png"), ImageFormat.Png);
            Picture(Path.Combine(folder, "b.png"), ImageFormat.Png);
            string skipped = Picture(Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "sub")).FullName, "c.png"), ImageFormat.Png);
            byte[] untouched = File.ReadAllBytes(skipped);
            // Clicks Stop as soon as the first log line appears, so exactly one file is expected
            // to finish.
            form.TextBox1.TextChanged += (sender, e) =>
            {
                if (form.TextBox1.Text != "" && form.btnStop.Visible)
                {
                    Click(form.btnStop);
                }
            };

            form.txtPath.Text = folder;
            Click(form.btnStart);

            Assert.Single(form.TextBox1.Lines, l => l != "");
            Assert.StartsWith("File analizzati: 1 -", form.lblStato.Text);
            // The subfolder picture must stay byte-for-byte unchanged.
            Assert.Equal(untouched, File.ReadAllBytes(skipped));
            Assert.True(form.btnStart.Visible);
            Assert.False(form.btnStop.Visible);
            form.Close();
        }

        [Fact]
        public void Start_WithNoOptimizerEndsInTheErrorBox()
        {
            MainForm form = Shown();
            string folder = Folder();
            Picture(Path.Combine(folder, "a.png"), ImageFormat.Png);
            string path = Environment.GetEnvironmentVariable("PATH");
            string caption = null;
            // Records the error box's caption, then closes it so the run can return.
            whenModal = box =>
            {
                caption = box.Text;
                box.Close();
            };
            try
            {
                // With PATH pointing only at the temp folder the optimizer can't be found; the
                // finally block restores PATH even if the click throws.
                Environment.SetEnvironmentVariable("PATH", folder);
                form.txtPath.Text = folder;
                Click(form.btnStart);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }

            // The run must end with the "Errore" box, an empty log and the buttons back in their
            // idle state.
            Assert.Equal("Errore", caption);
            Assert.Equal("", form.TextBox1.Text);
            Assert.True(form.btnStart.Visible);
            Assert.False(form.btnStop.Visible);
            form.Close();
        }
    }
}
