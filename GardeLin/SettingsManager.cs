#region

using System;
using System.Configuration;
using System.Windows.Forms;
using GardeLin.Properties;

#endregion

namespace GardeLin
{
    /// <summary>
    /// The Settings tab: every setting in a property grid, where it can be changed; Save keeps the
    /// changes for the next start. Settings read once at start (I/O, axes, controller variables)
    /// take effect after a restart.
    /// </summary>
    public class SettingsManager : UserControl
    {
        private PropertyGrid propertyGridSettings;
        private Button btnSave;

        public SettingsManager()
        {
            propertyGridSettings = new PropertyGrid();
            propertyGridSettings.Dock = DockStyle.Fill;
            propertyGridSettings.SelectedObject = Settings.Default;

            btnSave = new Button();
            btnSave.Text = "Save";
            btnSave.Dock = DockStyle.Bottom;
            btnSave.Height = 40;
            btnSave.Click += new EventHandler(btnSave_Click);

            Controls.Add(propertyGridSettings);
            Controls.Add(btnSave);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Mono saves a setting still at its default as an empty value, which the next start
            // then reads instead of the default; set to itself, each value is saved as it stands.
            foreach (SettingsPropertyValue value in Settings.Default.PropertyValues)
                value.PropertyValue = value.PropertyValue;
            Settings.Default.Save();
        }
    }
}
