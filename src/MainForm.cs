/*
 * Lets the user pick a folder, then walks it and every subfolder and runs
 * pagespeed_optimize_image.exe on each .jpg, .jpeg, .png and .gif file, giving the same path as
 * input and output so the file is overwritten in place. The size of each file is read before and
 * after the tool runs, one line per file is appended to TextBox1, and running totals in Numero,
 * BytePrima and ByteDopo are shown in lblStato. The whole run happens on the UI thread inside
 * btnStart_Click, and Application.DoEvents calls let clicks be handled mid-run. The visibility of
 * btnStart is the shared stop flag: btnStart_Click hides it, btnStop_Click shows it, and Esplora
 * checks it on entry to each folder and after each file.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

namespace PageSpeedOptimizer.WinUI
{
	[DesignerGenerated]
	public class MainForm : System.Windows.Forms.Form
	{
		public MainForm()
		{
            // The Load handler is attached before InitializeComponent, and the counters start at
            // zero before any run.
            this.Load += this.MainForm_Load;
            Numero = 0L;
            BytePrima = 0L;
            ByteDopo = 0L;

            // The control properties assigned in here have setters that attach the Click handlers,
            // so the picture buttons respond only after this call.
            this.InitializeComponent();
        }

        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // components is disposed only on an explicit dispose, and base.Dispose runs even
                // if that throws.
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        internal virtual System.Windows.Forms.FolderBrowserDialog FolderBrowserDialog1
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _FolderBrowserDialog1; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _FolderBrowserDialog1 = value; }
        }
        private System.Windows.Forms.FolderBrowserDialog _FolderBrowserDialog1;


        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            FolderBrowserDialog1 = new FolderBrowserDialog();
            TextBox1 = new TextBox();
            StatusStrip1 = new StatusStrip();
            lblStato = new ToolStripStatusLabel();
            PictureBox1 = new PictureBox();
            Panel1 = new Panel();
            btnInfo = new PictureBox();
            btnStop = new PictureBox();
            btnStart = new PictureBox();
            btnFolder = new PictureBox();
            txtPath = new TextBox();
            Label1 = new Label();
            ImageList1 = new ImageList(components);
            ToolTip1 = new ToolTip(components);
            StatusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)PictureBox1).BeginInit();
            Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)btnInfo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)btnStop).BeginInit();
            ((System.ComponentModel.ISupportInitialize)btnStart).BeginInit();
            ((System.ComponentModel.ISupportInitialize)btnFolder).BeginInit();
            this.SuspendLayout();
            // 
            // TextBox1
            // 
            TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            TextBox1.Dock = DockStyle.Fill;
            TextBox1.Font = new System.Drawing.Font("Trebuchet MS", 9.0f, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            TextBox1.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            TextBox1.Location = new System.Drawing.Point(5, 130);
            TextBox1.Margin = new System.Windows.Forms.Padding(0);
            TextBox1.MaxLength = 0;
            TextBox1.Multiline = true;
            TextBox1.Name = "TextBox1";
            TextBox1.ScrollBars = ScrollBars.Both;
            TextBox1.Size = new System.Drawing.Size(624, 209);
            TextBox1.TabIndex = 1;
            // 
            // StatusStrip1
            // 
            StatusStrip1.BackColor = System.Drawing.Color.White;
            StatusStrip1.Font = new System.Drawing.Font("Trebuchet MS", 10.0f);
            StatusStrip1.Items.AddRange(new ToolStripItem[] { lblStato });
            StatusStrip1.Location = new System.Drawing.Point(5, 339);
            StatusStrip1.Name = "StatusStrip1";
            StatusStrip1.Size = new System.Drawing.Size(624, 22);
            StatusStrip1.TabIndex = 2;
            StatusStrip1.Text = "StatusStrip1";
            // 
            // lblStato
            // 
            lblStato.Font = new System.Drawing.Font("Trebuchet MS", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblStato.ForeColor = System.Drawing.Color.FromArgb(0, 112, 192);
            lblStato.Name = "lblStato";
            lblStato.Size = new System.Drawing.Size(0, 17);
            // 
            // PictureBox1
            // 
            PictureBox1.BackColor = System.Drawing.Color.White;
            PictureBox1.Dock = DockStyle.Top;
            PictureBox1.Image = (System.Drawing.Image)resources.GetObject("PictureBox1.Image");
            PictureBox1.Location = new System.Drawing.Point(5, 0);
            PictureBox1.Name = "PictureBox1";
            PictureBox1.Size = new System.Drawing.Size(624, 100);
            PictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            PictureBox1.TabIndex = 3;
            PictureBox1.TabStop = false;
            // 
            // Panel1
            // 
            Panel1.BackColor = System.Drawing.Color.White;
            Panel1.Controls.Add(btnInfo);
            Panel1.Controls.Add(btnStop);
            Panel1.Controls.Add(btnStart);
            Panel1.Controls.Add(btnFolder);
            Panel1.Controls.Add(txtPath);
            Panel1.Controls.Add(Label1);
            Panel1.Dock = DockStyle.Top;
            Panel1.Location = new System.Drawing.Point(5, 100);
            Panel1.Name = "Panel1";
            Panel1.Size = new System.Drawing.Size(624, 30);
            Panel1.TabIndex = 4;
            // 
            // btnInfo
            // 
            btnInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            btnInfo.Cursor = System.Windows.Forms.Cursors.Hand;
            btnInfo.Image = (System.Drawing.Image)resources.GetObject("btnInfo.Image");
            btnInfo.Location = new System.Drawing.Point(598, 4);
            btnInfo.Name = "btnInfo";
            btnInfo.Size = new System.Drawing.Size(20, 20);
            btnInfo.SizeMode = PictureBoxSizeMode.Zoom;
            btnInfo.TabIndex = 9;
            btnInfo.TabStop = false;
            ToolTip1.SetToolTip(btnInfo, "Informazioni su optimager");
            // 
            // btnStop
            // 
            btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            btnStop.Cursor = System.Windows.Forms.Cursors.Hand;
            btnStop.Image = (System.Drawing.Image)resources.GetObject("btnStop.Image");
            btnStop.Location = new System.Drawing.Point(567, 4);
            btnStop.Name = "btnStop";
            btnStop.Size = new System.Drawing.Size(25, 20);
            btnStop.SizeMode = PictureBoxSizeMode.Zoom;
            btnStop.TabIndex = 8;
            btnStop.TabStop = false;
            ToolTip1.SetToolTip(btnStop, "Arresta ottimizzazione optimager");
            btnStop.Visible = false;
            // 
            // btnStart
            // 
            btnStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            btnStart.Cursor = System.Windows.Forms.Cursors.Hand;
            btnStart.Image = (System.Drawing.Image)resources.GetObject("btnStart.Image");
            btnStart.Location = new System.Drawing.Point(567, 4);
            btnStart.Name = "btnStart";
            btnStart.Size = new System.Drawing.Size(25, 20);
            btnStart.SizeMode = PictureBoxSizeMode.Zoom;
            btnStart.TabIndex = 7;
            btnStart.TabStop = false;
            ToolTip1.SetToolTip(btnStart, "Avvia ottimizzazione optimager");
            // 
            // btnFolder
            // 
            btnFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            btnFolder.Cursor = System.Windows.Forms.Cursors.Hand;
            btnFolder.Image = (System.Drawing.Image)resources.GetObject("btnFolder.Image");
            btnFolder.Location = new System.Drawing.Point(541, 4);
            btnFolder.Name = "btnFolder";
            btnFolder.Size = new System.Drawing.Size(20, 20);
            btnFolder.SizeMode = PictureBoxSizeMode.Zoom;
            btnFolder.TabIndex = 6;
            btnFolder.TabStop = false;
            ToolTip1.SetToolTip(btnFolder, "Seleziona la cartella che contiene le immagini da ottimizzare");
            // 
            // txtPath
            // 
            txtPath.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
            txtPath.Font = new System.Drawing.Font("Trebuchet MS", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtPath.Location = new System.Drawing.Point(63, 5);
            txtPath.Name = "txtPath";
            txtPath.Size = new System.Drawing.Size(472, 21);
            txtPath.TabIndex = 1;
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Font = new System.Drawing.Font("Trebuchet MS", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            Label1.ForeColor = System.Drawing.Color.FromArgb(0, 112, 192);
            Label1.Location = new System.Drawing.Point(0, 5);
            Label1.Name = "Label1";
            Label1.Size = new System.Drawing.Size(57, 18);
            Label1.TabIndex = 0;
            Label1.Text = "Percorso";
            // 
            // ImageList1
            // 
            ImageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("ImageList1.ImageStream");
            ImageList1.TransparentColor = System.Drawing.Color.Transparent;
            ImageList1.Images.SetKeyName(0, "folder_closed.png");
            ImageList1.Images.SetKeyName(1, "page-speed_105.png");
            ImageList1.Images.SetKeyName(2, "stop-18.png");
            ImageList1.Images.SetKeyName(3, "help_about.png");
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(634, 361);
            this.Controls.Add(TextBox1);
            this.Controls.Add(Panel1);
            this.Controls.Add(StatusStrip1);
            this.Controls.Add(PictureBox1);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MinimumSize = new System.Drawing.Size(650, 300);
            this.Name = "MainForm";
            this.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "o p t i m a g e r  -   s p e e d   u p   y o u r   p i c t u r e s !";
            StatusStrip1.ResumeLayout(false);
            StatusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)PictureBox1).EndInit();
            Panel1.ResumeLayout(false);
            Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)btnInfo).EndInit();
            ((System.ComponentModel.ISupportInitialize)btnStop).EndInit();
            ((System.ComponentModel.ISupportInitialize)btnStart).EndInit();
            ((System.ComponentModel.ISupportInitialize)btnFolder).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        internal virtual System.Windows.Forms.TextBox TextBox1
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _TextBox1; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _TextBox1 = value; }
        }
        private System.Windows.Forms.TextBox _TextBox1;

        internal virtual System.Windows.Forms.StatusStrip StatusStrip1
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _StatusStrip1; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _StatusStrip1 = value; }
        }
        private System.Windows.Forms.StatusStrip _StatusStrip1;

        internal virtual System.Windows.Forms.ToolStripStatusLabel lblStato
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _lblStato; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _lblStato = value; }
        }
        private System.Windows.Forms.ToolStripStatusLabel _lblStato;

        internal virtual System.Windows.Forms.PictureBox PictureBox1
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _PictureBox1; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _PictureBox1 = value; }
        }
        private System.Windows.Forms.PictureBox _PictureBox1;

        internal virtual System.Windows.Forms.Panel Panel1
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _Panel1; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Panel1 = value; }
        }
        private System.Windows.Forms.Panel _Panel1;

        internal virtual System.Windows.Forms.ImageList ImageList1
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _ImageList1; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _ImageList1 = value; }
        }
        private System.Windows.Forms.ImageList _ImageList1;

        internal virtual System.Windows.Forms.TextBox txtPath
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _txtPath; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _txtPath = value; }
        }
        private System.Windows.Forms.TextBox _txtPath;

        internal virtual System.Windows.Forms.Label Label1
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _Label1; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label1 = value; }
        }
        private System.Windows.Forms.Label _Label1;

        internal virtual System.Windows.Forms.PictureBox btnStop
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _btnStop; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The handler is detached from the previous control before being attached to the
                // new one, so reassigning the property never leaves a click wired to an old
                // control or wired twice.
                System.EventHandler value_Click = this.btnStop_Click;
                if (_btnStop != null)
                {
                    _btnStop.Click -= value_Click;
                }
                _btnStop = value;
                if (_btnStop != null)
                {
                    _btnStop.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.PictureBox _btnStop;

        internal virtual System.Windows.Forms.PictureBox btnStart
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _btnStart; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = this.btnStart_Click;
                if (_btnStart != null)
                {
                    _btnStart.Click -= value_Click;
                }
                _btnStart = value;
                if (_btnStart != null)
                {
                    _btnStart.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.PictureBox _btnStart;

        internal virtual System.Windows.Forms.PictureBox btnFolder
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _btnFolder; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = this.btnFolder_Click;
                if (_btnFolder != null)
                {
                    _btnFolder.Click -= value_Click;
                }
                _btnFolder = value;
                if (_btnFolder != null)
                {
                    _btnFolder.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.PictureBox _btnFolder;

        internal virtual System.Windows.Forms.PictureBox btnInfo
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _btnInfo; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = this.btnInfo_Click;
                if (_btnInfo != null)
                {
                    _btnInfo.Click -= value_Click;
                }
                _btnInfo = value;
                if (_btnInfo != null)
                {
                    _btnInfo.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.PictureBox _btnInfo;
        internal virtual System.Windows.Forms.ToolTip ToolTip1
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _ToolTip1; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _ToolTip1 = value; }
        }
        private System.Windows.Forms.ToolTip _ToolTip1;
        /// <summary>
        /// Number of image files processed in the current run; zeroed at the start of each run.
        /// </summary>
        private long Numero;
        /// <summary>
        /// Sum of file sizes in bytes before optimisation, across the current run.
        /// </summary>
        private long BytePrima;
        /// <summary>
        /// Sum of file sizes in bytes after optimisation, across the current run.
        /// </summary>
        private long ByteDopo;

        void MainForm_Load(object sender, System.EventArgs e)
        {
            // Start shown and stop hidden is the idle state, which Esplora reads as "stopped".
            btnStart.Visible = true;
            btnStop.Visible = false;
        }


        void btnFolder_Click(object sender, System.EventArgs e)
        {
            // Falls back to the application folder when the text box doesn't name an existing
            // folder; otherwise the dialog opens at the last path it held.
            if (!Directory.Exists(txtPath.Text))
            {
                FolderBrowserDialog1.SelectedPath = Application.StartupPath;
            }
            if (FolderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                // Only OK copies the choice; cancelling keeps the current text.
                txtPath.Text = FolderBrowserDialog1.SelectedPath;
            }
        }

        void btnStart_Click(object sender, System.EventArgs e)
        {
            // An empty or nonexistent path does nothing and shows no message.
            if (Directory.Exists(txtPath.Text))
            {
                TextBox1.Text = "";
                Numero = 0L;
                BytePrima = 0L;
                ByteDopo = 0L;
                // Hiding start arms the run; it must come before Esplora, which returns at once
                // while btnStart is visible.
                btnStart.Visible = false;
                btnStop.Visible = true;
                // Runs synchronously and returns only when the whole tree is done, stopped, or cut
                // short by an error.
                Esplora(txtPath.Text);
                // Restores the idle state whether the run finished or was stopped.
                btnStart.Visible = true;
                btnStop.Visible = false;
            }
        }

        void btnStop_Click(object sender, System.EventArgs e)
        {
            // This only takes effect because Esplora pumps messages with DoEvents; the change is
            // seen at the next check, after the file being processed is finished.
            btnStart.Visible = true;
            btnStop.Visible = false;
        }

        void btnInfo_Click(object sender, System.EventArgs e)
        {
            // Shown modally; it is disposed explicitly once closed, since a form shown with
            // ShowDialog is not disposed on close.
            AboutForm frmAbout = new AboutForm();
            frmAbout.ShowDialog();
            frmAbout.Dispose();
        }


        //--- FUNZIONI ---

        private long GetDimensione(string Path)
        {
            // Reads the current length in bytes; a missing file throws, which ends up in Esplora's
            // catch.
            FileInfo F = new FileInfo(Path);
            return F.Length;
        }

        /// <summary>
        /// Depth-first walk: every matching file in this folder first, then one recursive call per
        /// subfolder.
        /// </summary>
        private void Esplora(string Path)
        {
            try
            {
                // On a stopped run each pending recursive call unwinds here without listing
                // anything.
                if (btnStart.Visible)
                {
                    System.Windows.Forms.Application.DoEvents();
                    return;
                }

                // ...Elaboro prima tutti i file presenti nella cartella...
                foreach (string PercorsoFile in Directory.GetFiles(Path))
                {
                    // The third argument makes the comparison ignore case, so "photo.JPG" matches
                    // while "photo.jpe" does not.
                    if ((Operators.CompareString(System.IO.Path.GetExtension(PercorsoFile), ".jpg", true) == 0) | (Operators.CompareString(System.IO.Path.GetExtension(PercorsoFile), ".jpeg", true) == 0) | (Operators.CompareString(System.IO.Path.GetExtension(PercorsoFile), ".png", true) == 0) | (Operators.CompareString(System.IO.Path.GetExtension(PercorsoFile), ".gif", true) == 0))
                    {
                        ProcessStartInfo PSI = new ProcessStartInfo();
                        PSI.FileName = "pagespeed_optimize_image.exe";
                        PSI.WindowStyle = ProcessWindowStyle.Hidden;
                        // Each path is wrapped in quotes so spaces survive, and the same path is
                        // passed twice, so the tool writes its result over the original file.
                        PSI.Arguments = " \"" + PercorsoFile + "\"  \"" + PercorsoFile + "\"";
                        System.Windows.Forms.Application.DoEvents();
                        // Measured before the process starts so the saving for this file can be
                        // computed afterwards.
                        long Prima = GetDimensione(PercorsoFile);
                        BytePrima += Prima;
                        Process PS = Process.Start(PSI);
                        // Blocks until the tool exits; the window does not repaint while one file
                        // is being processed, only between files.
                        PS.WaitForExit();
                        PS.Dispose();
                        long Dopo = GetDimensione(PercorsoFile);
                        System.Windows.Forms.Application.DoEvents();
                        // One line per file as path;before;after, for example
                        // "C:\img\a.png;20480;15360".
                        TextBox1.AppendText(PercorsoFile + ";" + Conversions.ToString(Prima) + ";" + Conversions.ToString(Dopo) + "\r\n");
                        ByteDopo += Dopo;
                        Numero += 1L;
                        // The gain is BytePrima minus ByteDopo; 20480 bytes before and 15360 after
                        // gives 5120, and it goes negative if the tool makes files larger.
                        lblStato.Text = "File analizzati: " + Numero.ToString("d") + " - Byte originali: " + BytePrima.ToString("d") + " - Byte ottimizzati: " + ByteDopo.ToString("d") + " - Guadagno: " + (BytePrima - ByteDopo).ToString("d");
                        System.Windows.Forms.Application.DoEvents();

                        // Leaves the file loop at once; the check below then stops the descent
                        // into subfolders.
                        if (btnStart.Visible)
                        {
                            break;
                        }
                    }
                }

                // ...poi proseguo per tutte le eventuali sottocartelle...
                if (btnStart.Visible)
                {
                    // Skips the subfolders when a stop was requested during the files of this
                    // folder.
                    return;
                }
                foreach (string TestoPath in Directory.GetDirectories(Path))
                {
                    System.Windows.Forms.Application.DoEvents();
                    // Each nested call checks the stop flag on entry, so a stop ends the rest of
                    // the walk without listing further folders.
                    Esplora(TestoPath);
                }
            }
            catch (Exception ex)
            {
                // An error, such as a folder that cannot be read or a tool that cannot be started,
                // ends only the current folder's call. The parent's loop goes on with its next
                // subfolder, so one run can show several messages.
                System.Windows.Forms.MessageBox.Show("Errore in optimager\r\n\r\n(" + ex.Message + ")", "Errore", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            }
        }
	}
}
