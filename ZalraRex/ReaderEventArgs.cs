/*
 * Describes one reader outcome, chosen by constructor: a barcode, a no-read or an error with its
 * text. The string constructor is the only one that fills Barcode; the other two leave it null.
 */
namespace ZalraRex
{
	public class ReaderEventArgs
	{
		public string _barcode;
		public string _error;
		bool	_isError;
		bool	_noRead;

		public ReaderEventArgs(bool NoRead)
		{
			_noRead = NoRead;
			_isError = false;
		}

		public ReaderEventArgs(string Barcode)
		{
			_noRead = false;
			_isError = false;
			_barcode = Barcode;
		}
		public ReaderEventArgs(bool IsError, string Error)
		{
			_isError = true;
			_error = Error;
		}
		public string Barcode { get { return _barcode; } }
		public string Error
		{
			get { return _error; }
		}
		public bool IsError
		{
			get { return _isError; }
		}
		public bool NoRead { get { return _noRead; } }
	}
}
