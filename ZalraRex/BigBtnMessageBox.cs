using System.Windows.Forms;

namespace ZalraRex
{
    /// <summary>
    /// This class exposes the ability to call anyone of the BigButtonMessagebox instances
    /// in one call.  Call this class using BigBtnMessageBox.Show(...).
    /// </summary>
    public static class BigBtnMessageBox
    {
        /// <summary>
        /// This enumeration defines the types of buttons that the message box will contain.
        /// </summary>
        public enum Buttons
        {
            /// <summary>
            /// Will create the message box with OK only. 
            /// </summary>
            OK,

            /// <summary>
            /// Will create the message box with OK/Cancel. 
            /// </summary>
            OKCancel,

            /// <summary>
            /// Will create the message box with YES/NO. 
            /// </summary>
            YesNo
        };

        /// <summary>
        /// This enumeration defines the types of icons that the standard Windows message box
        /// can use.
        /// </summary>
        public enum Icons
        {
            /// <summary>
            /// Will use the standard Windows Error icon. 
            /// </summary>
            Error,

            /// <summary>
            /// Will use the standard Windows Question icon. 
            /// </summary>
            Question,

            /// <summary>
            /// Will use the standard Windows Warning icon. 
            /// </summary>
            Warning,

            /// <summary>
            /// Will use the standard Windows Asterisk icon. 
            /// </summary>
            Asterisk,

            /// <summary>
            /// Will use the standard Windows Hand icon. 
            /// </summary>
            Hand,

            /// <summary>
            /// Will use the standard Windows Information icon. 
            /// </summary>
            Information,

            /// <summary>
            /// Will use no icon at all. 
            /// </summary>
            None
        };

        /// <summary>
        /// This method is similar to that provided by Microsoft, but hides the instantiatio of
        /// BigButtonMessageBox form.
        /// </summary>
        /// <param name="Message">The message to display in the message box.</param>
        /// <param name="Caption">The title text to use for the message box.</param>
        /// <param name="ButtonSelection">The button to enable.</param>
        /// <param name="IconSelection">The icon to enable.</param>
        /// <returns>A DialogResult object with the response from user.
        /// </returns>	
        public static DialogResult Show(string Message, string Caption, Buttons ButtonSelection,
                                        Icons IconSelection)
        {
            // Each call builds a new form, and the chosen buttons and icon are fixed at
            // construction.
            using (BigButtonMessageBox TempBox = new BigButtonMessageBox(Message, Caption,
                                                                  ButtonSelection, IconSelection))
            {
                // Shown modally, so the calling thread waits until a button closes the box. The
                // button that closes it decides the returned DialogResult. A modal form is not
                // disposed by closing, so the using block disposes it.
                return TempBox.ShowDialog();
            }
        }
    }
}
