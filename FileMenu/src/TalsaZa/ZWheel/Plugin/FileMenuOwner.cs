/*
 * A borderless form fixed at 1×1 pixels, hidden from the taskbar and drawn at 1% opacity;
 * InitializeComponent wires its Deactivate event so that losing activation closes and disposes it,
 * which makes each instance single-use.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalsaZa.ZWheel.Plugin
{
    public class FileMenuOwner : Form
    {
        private System.ComponentModel.Container components;

        public FileMenuOwner()
        {
            InitializeComponent();
        }

        private void DisposeComponents()
        {
            if (components != null) {
                components.Dispose();
            }
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FileMenuOwner
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1, 1);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MaximumSize = new Size(1, 1);
            MinimizeBox = false;
            MinimumSize = new Size(1, 1);
            Name = "FileMenuOwner";
            Opacity = 0.01;
            RightToLeftLayout = true;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TransparencyKey = Color.Transparent;
            Deactivate += new System.EventHandler(this.Form_Deactivate);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Dispose follows Close because a form shown with ShowDialog is not disposed by Close
        /// alone.
        /// </summary>
        private void Form_Deactivate(object sender, EventArgs e)
        {
            Close();
            Dispose();
        }

        #region Overridden_methods

        /// <summary>
        /// The designer container is released only on explicit disposal, and the finally block
        /// still runs base disposal if that throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                try {
                    DisposeComponents();
                } finally {
                    base.Dispose(true);
                }
            } else {
                base.Dispose(false);
            }
        }

        #endregion
    }
}
