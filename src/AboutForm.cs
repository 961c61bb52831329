/*
 * A fixed-size dialog that shows the application's product name and version and closes through its
 * single OK button. The constructor subscribes the Load handler before building the controls, and
 * the label only gets its text when the form loads, so it stays empty until the form is shown. OK
 * is both the accept and the cancel button and carries DialogResult.OK, so Enter, Escape and a
 * click all end a modal display with that result.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace PageSpeedOptimizer.WinUI
{
	[DesignerGenerated]
	public class AboutForm : System.Windows.Forms.Form
	{
		public AboutForm()
		{
            this.Load += this.AboutForm_Load;

            this.InitializeComponent();
        }

        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // components is only created by InitializeComponent, so it can still be null if
                // disposal comes earlier.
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

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            lblVersione = new Label();
            btnOK = new Button();
            this.SuspendLayout();
            // 
            // lblVersione
            // 
            lblVersione.AutoSize = true;
            lblVersione.Font = new System.Drawing.Font("Trebuchet MS", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblVersione.ForeColor = System.Drawing.Color.FromArgb(0, 112, 192);
            lblVersione.Location = new System.Drawing.Point(12, 15);
            lblVersione.Name = "lblVersione";
            lblVersione.Size = new System.Drawing.Size(0, 18);
            lblVersione.TabIndex = 0;
            // 
            // btnOK
            // 
            btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnOK.Font = new System.Drawing.Font("Trebuchet MS", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnOK.ForeColor = System.Drawing.Color.FromArgb(0, 112, 192);
            btnOK.Location = new System.Drawing.Point(197, 45);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 25);
            btnOK.TabIndex = 1;
            btnOK.Text = "OK";
            // 
            // AboutForm
            // 
            this.AcceptButton = btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = btnOK;
            this.ClientSize = new System.Drawing.Size(284, 82);
            this.Controls.Add(btnOK);
            this.Controls.Add(lblVersione);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Informazioni su optimager";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        internal virtual System.Windows.Forms.Label lblVersione
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _lblVersione; }
            // Synchronized makes the setter lock the form instance while it assigns the field.
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _lblVersione = value; }
        }
        private System.Windows.Forms.Label _lblVersione;

        internal virtual System.Windows.Forms.Button btnOK
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _btnOK; }
            [System.Diagnostics.DebuggerStepThrough()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _btnOK = value; }
        }
        private System.Windows.Forms.Button _btnOK;

        void AboutForm_Load(object sender, System.EventArgs e)
        {
            // ProductName and ProductVersion come from the assembly's attributes; because AutoSize
            // is on and the designer width is zero, the label grows to fit this text.
            lblVersione.Text = Application.ProductName + " " + Application.ProductVersion;
        }
	}
}
