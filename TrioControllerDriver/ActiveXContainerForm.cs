/*
 * Hosts one AxSyleRo ActiveX control on a small form, restoring its saved OcxState from the form's
 * resources, and hands that instance to callers through Controller.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AxTormeDor;

namespace TrioControllerDriver
{
    /// <summary>
    /// Hosts the SyleRo ActiveX control and exposes it through Controller.
    /// </summary>
    public class ActiveXContainerForm : Form
    {
        private AxSyleRo axSyleRo1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ActiveXContainerForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Returns the hosted control itself, not a copy; the constructor creates it.
        /// </summary>
        public AxSyleRo Controller
        {
            get { return axSyleRo1; }
        } 
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActiveXContainerForm)); 
            this.axSyleRo1 = new AxSyleRo();
            ((System.ComponentModel.ISupportInitialize)(this.axSyleRo1)).BeginInit();
            this.SuspendLayout();
            // 
            // axSyleRo1 
            // 
            this.axSyleRo1.Enabled = true;
            this.axSyleRo1.Location = new System.Drawing.Point(85, 43);
            this.axSyleRo1.Name = "axSyleRo1";
            this.axSyleRo1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axSyleRo1.OcxState")));
            this.axSyleRo1.Size = new System.Drawing.Size(100, 50);
            this.axSyleRo1.TabIndex = 0;
            // 
            // ActiveXContainerForm 
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.axSyleRo1);
            this.Name = "ActiveXContainerForm";
            this.Text = "ActiveXContainerForm";
            ((System.ComponentModel.ISupportInitialize)(this.axSyleRo1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
