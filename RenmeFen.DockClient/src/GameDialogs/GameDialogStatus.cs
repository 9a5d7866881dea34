/*
 * Shows a small status dialog with a title, a subtitle, a description and a link that closes it as
 * cancelled. Callers change the SubTitle and Description properties, which read and write the
 * label texts directly, so the labels can be updated while the dialog is open. The Escape key and
 * the cancel link both produce DialogResult.Cancel.
 */
using Common.WinForms;
using RenmeFen.DockClient.Core.GameDialog;
using RenmeFen.DockClient.Properties;
using System.ComponentModel;
using System.Windows.Forms;

namespace RenmeFen.DockClient.GameDialogs
{
    public class GameDialogStatus : GameDialogBase
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblSubtitle1;
        private Label lblTitle;
        private LinkLabel llCancelConnection;
        private Label lblDescription;

        public GameDialogStatus()
        {
            InitializeComponent();

            lblTitle.EnableMoveFormOnMouseDown();
            lblSubtitle1.EnableMoveFormOnMouseDown();
        }

        /// <summary>
        /// Browsable(false) hides this from the property grid, and EditorBrowsable(Never) hides it
        /// from IntelliSense.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string SubTitle
        { get { return lblSubtitle1.Text; } set { lblSubtitle1.Text = value; } }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string Description
        { get { return lblDescription.Text; } set { lblDescription.Text = value; } }

        private void llCancelConnection_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // When the form is shown modally, setting DialogResult closes it. Cancel matches the
            // EscapeKeyDialogResult value set in InitializeComponent.
            DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GameDialogStatus));
            this.lblSubtitle1 = new Label();
            this.lblTitle = new Label();
            this.llCancelConnection = new LinkLabel();
            this.lblDescription = new Label();
            this.SuspendLayout();
            //
            // lblSubtitle1
            //
            this.lblSubtitle1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblSubtitle1.Font = new System.Drawing.Font("Calibri", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubtitle1.Location = new System.Drawing.Point(7, 56);
            this.lblSubtitle1.Name = "lblSubtitle1";
            this.lblSubtitle1.Size = new System.Drawing.Size(357, 36);
            this.lblSubtitle1.TabIndex = 37;
            this.lblSubtitle1.Text = "Host:Port";
            //
            // lblTitle
            //
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Calibri", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(6, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(167, 36);
            this.lblTitle.TabIndex = 36;
            this.lblTitle.Text = "Connecting...";
            //
            // llCancelConnection
            //
            this.llCancelConnection.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.llCancelConnection.AutoSize = true;
            this.llCancelConnection.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llCancelConnection.LinkBehavior = LinkBehavior.HoverUnderline;
            this.llCancelConnection.Location = new System.Drawing.Point(12, 171);
            this.llCancelConnection.Name = "llCancelConnection";
            this.llCancelConnection.Size = new System.Drawing.Size(119, 16);
            this.llCancelConnection.TabIndex = 4;
            this.llCancelConnection.TabStop = true;
            this.llCancelConnection.Text = "Cancel Connection";
            this.llCancelConnection.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llCancelConnection_LinkClicked);
            //
            // lblDescription
            //
            this.lblDescription.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.Location = new System.Drawing.Point(9, 102);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(355, 62);
            this.lblDescription.TabIndex = 38;
            this.lblDescription.Text = "Description";
            //
            // GameDialogStatus
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(376, 196);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.llCancelConnection);
            this.Controls.Add(this.lblSubtitle1);
            this.Controls.Add(this.lblTitle);
            this.EscapeKeyDialogResult = DialogResult.Cancel;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GameDialogStatus";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
