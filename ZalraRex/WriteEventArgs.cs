/*
 * Write result: the empty constructor means success; the string one sets IsError and keeps the
 * text.
 */
namespace ZalraRex
{
	public class WriteEventArgs
	{
		public string _error;
		bool	_isError;

		public WriteEventArgs()
		{
			_isError = false;
		}
		public WriteEventArgs(string Error)
		{
			_isError = true;
			_error = Error;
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
