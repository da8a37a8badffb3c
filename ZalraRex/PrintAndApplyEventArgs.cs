/*
 * Carries either a status message or an error message, chosen by which constructor is used; the
 * other message field stays null.
 */
namespace ZalraRex
{
    public class PrintAndApplyEventArgs
    {
        public string _status;
        public string _error; 
        private bool _isError; 

        public PrintAndApplyEventArgs(string Status)
        {
            _isError = false;
            _status = Status; 
        }

        /// <summary>
        /// IsError ends up true whatever the IsError argument says, so this constructor always
        /// marks an error.
        /// </summary>
        public PrintAndApplyEventArgs(bool IsError, string Error)
        {
            _isError = true;
            _error = Error;
        }

        public string Status
        {
            get { return _status; }
        }

        public string Error
        {
            get { return _error; }
        }

        public bool IsError
        {
            get { return _isError; }
        }
         
    }
}
