/*
 * A fixed-size dialog with large touch-friendly buttons shows a message, a caption and an optional
 * icon. The constructor first builds the default layout through InitializeComponent, then
 * overwrites the caption, text, button labels, button DialogResult values and the icon according
 * to the two enum selections. Because each visible button carries a DialogResult, clicking it
 * closes a modal ShowDialog call with that result.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ZalraRex
{
    // Subclass of the generic Form class, designed to show a message box with big buttons (designed for touch-screen)
    // Useful for big touch-screen friendly yes/no type of messages
    public class BigButtonMessageBox : Form
    {
        // Declare control
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Left button, used as OK or Yes depending on the button selection.
        /// </summary>
        private Button btnOKYes;
        private PictureBox pictureBoxIcon;
        /// <summary>
        /// Right button, used as Cancel or No, and hidden when only OK is wanted.
        /// </summary>
        private Button btnCancelNo;
        private Label lblText;

        // Dispose all controls in memory
        protected override void Dispose(bool disposing)
        {
            // Only the container is disposed here; the child controls are disposed by the base
            // Form through its Controls collection.
            if (disposing && (components != null))
                {
                    components.Dispose();
                }
            base.Dispose(disposing);
        }

        // Visually positions all controls
        private void InitializeComponent()
        {
            btnOKYes = new Button();
            pictureBoxIcon = new PictureBox();
            btnCancelNo = new Button();
            lblText = new Label();
            ((System.ComponentModel.ISupportInitialize)pictureBoxIcon).BeginInit();
            this.SuspendLayout();
            // 
            // btnOKYes
            // 
            btnOKYes.Font = new Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnOKYes.Location = new Point(57, 148);
            btnOKYes.Name = "btnOKYes";
            btnOKYes.Size = new Size(100, 60);
            btnOKYes.TabIndex = 0;
            btnOKYes.Text = "OK";
            btnOKYes.UseVisualStyleBackColor = true;
            // 
            // pictureBoxIcon
            // 
            pictureBoxIcon.Image = Properties.Resources.forbidden;
            pictureBoxIcon.Location = new System.Drawing.Point(1, 40);
            pictureBoxIcon.Name = "pictureBoxIcon";
            pictureBoxIcon.Size = new System.Drawing.Size(48, 48);
            pictureBoxIcon.TabIndex = 2;
            pictureBoxIcon.TabStop = false;
            // 
            // btnCancelNo
            // 
            btnCancelNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnCancelNo.Location = new System.Drawing.Point(271, 148);
            btnCancelNo.Name = "btnCancelNo";
            btnCancelNo.Size = new System.Drawing.Size(100, 60);
            btnCancelNo.TabIndex = 1;
            btnCancelNo.Text = "Cancel";
            btnCancelNo.UseVisualStyleBackColor = true;
            // 
            // lblText
            // 
            lblText.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblText.Location = new System.Drawing.Point(56, 9);
            lblText.Name = "lblText";
            lblText.Size = new System.Drawing.Size(348, 120);
            lblText.TabIndex = 4;
            lblText.Text = "label1";
            // 
            // BigButtonMessageBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 218);
            this.Controls.Add(lblText);
            this.Controls.Add(btnCancelNo);
            this.Controls.Add(pictureBoxIcon);
            this.Controls.Add(btnOKYes);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(440, 250);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(440, 250);
            this.Name = "BigButtonMessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "BigButtonMessageBox";
            ((System.ComponentModel.ISupportInitialize)pictureBoxIcon).EndInit();
            this.ResumeLayout(false);
        }

        // Set message, caption, and Options
        public BigButtonMessageBox(string Message, string Caption, BigBtnMessageBox.Buttons ButtonSelection, BigBtnMessageBox.Icons IconSelection)
        {
            // Must run first, since the controls are created here and the assignments below would
            // otherwise hit null fields.
            InitializeComponent();
            this.Text = Caption;
            this.lblText.Text = Message;
            // A value matching no case keeps the designer defaults: both buttons visible, labelled
            // OK and Cancel, with no DialogResult set.
            switch (ButtonSelection)
            {
                case BigBtnMessageBox.Buttons.OK:
                    this.btnOKYes.Text = "OK";
                    this.btnOKYes.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.btnCancelNo.Visible = false;
                    break;
                case BigBtnMessageBox.Buttons.OKCancel:
                    this.btnOKYes.Text = "OK";
                    this.btnOKYes.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.btnCancelNo.Text = "Cancel";
                    this.btnCancelNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    break;
                case BigBtnMessageBox.Buttons.YesNo:
                    this.btnOKYes.Text = "Yes";
                    this.btnOKYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
                    this.btnCancelNo.Text = "No";
                    this.btnCancelNo.DialogResult = System.Windows.Forms.DialogResult.No;
                    break;
            }

            // A value matching no case keeps the forbidden resource image set by the designer.
            switch (IconSelection)
            {
                case BigBtnMessageBox.Icons.Error:
                    // PictureBox.Image needs an Image, so each system icon is converted to a
                    // bitmap.
                    this.pictureBoxIcon.Image = SystemIcons.Error.ToBitmap();
                    break;
                case BigBtnMessageBox.Icons.Question:
                    this.pictureBoxIcon.Image = SystemIcons.Question.ToBitmap();
                    break;
                case BigBtnMessageBox.Icons.Warning:
                    this.pictureBoxIcon.Image = SystemIcons.Warning.ToBitmap();
                    break;
                case BigBtnMessageBox.Icons.Asterisk:
                    this.pictureBoxIcon.Image = SystemIcons.Asterisk.ToBitmap();
                    break;
                case BigBtnMessageBox.Icons.Hand:
                    this.pictureBoxIcon.Image = SystemIcons.Hand.ToBitmap();
                    break;
                case BigBtnMessageBox.Icons.Information:
                    this.pictureBoxIcon.Image = SystemIcons.Information.ToBitmap();
                    break;
                case BigBtnMessageBox.Icons.None:
                    this.pictureBoxIcon.Image = null;
                    break;
            }
        }
    }
}
