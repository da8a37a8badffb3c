using System;

namespace ZalraRex
{
    /// <summary>
    /// This class updates a status indicator button.
    /// </summary>
    public class StatusIndicatorUpdateArgs : EventArgs
    {
        #region Members
        /// <summary>
        /// These fields are assigned only in the constructors, so an instance never changes after
        /// creation.
        /// </summary>
        private string _ButtonText;
        private string _LabelText;
        private StatusIndicator.Colors _color;
        #endregion

        #region Public Properties
        /// <summary>
        /// The text of the button indicator
        /// </summary>
        public string ButtonLabelText
        {
            get { return _ButtonText; }
        }

        /// <summary>
        /// The text of the label for the indicator
        /// </summary>
        public string AddressLabelText
        {
            get { return _LabelText; }
        }

        /// <summary>
        /// The color of the indicator
        /// </summary>
        public StatusIndicator.Colors Color
        {
            get { return _color; }
        }
        #endregion


        #region Constructor
        /// <summary>
        /// Updates the status indicator button with the specified text and color
        /// </summary>
        /// <param name="ButtonLabelText">New text for the indicator button</param>
        /// <param name="AddressLabelText">New text for the button label</param>
        /// <param name="Color">New color for the indicator</param>
        public StatusIndicatorUpdateArgs(string ButtonLabelText, string AddressLabelText, StatusIndicator.Colors Color)
        {
            _ButtonText = ButtonLabelText;
            _LabelText = AddressLabelText;
            _color = Color;
        }


        /// <summary>
        /// Updates the status indicator button with the just the the specified text and color
        /// </summary>
        /// <param name="ButtonLabelText">New text for the indicator button</param>
        /// <param name="Color">New color for the indicator</param>
        public StatusIndicatorUpdateArgs(string ButtonLabelText, StatusIndicator.Colors Color)
        {
            // The address text is set empty, which StatusIndicator treats as keeping its current
            // address label.
            _ButtonText = ButtonLabelText;
            _LabelText = string.Empty;
            _color = Color;
        }
        #endregion
    }
}
