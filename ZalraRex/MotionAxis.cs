/*
 * Holds shared motion-axis data and two event-argument types. MotionAxis is an abstract base with
 * a name, unit labels and a maximum velocity that callers can only read and derived classes set;
 * its constructor creates a 500 ms timer but does not start it. MotionAxisParameterUpdateEventArgs
 * carries a position and a velocity. MotionCompleteEventArgs reports how a move ended, and every
 * constructor chains to the sender-only one, so the error and position flags start false.
 */
namespace ZalraRex
{
	public abstract class MotionAxis
	{
		protected string	_name;
		protected string	_positionUnits;
		protected string	_velocityUnits;
		public MotionAxis()
		{
			//
			// setup the parameter update timer
			//
			_parameterUpdateTimer = new System.Timers.Timer(500);
		}
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		public string PositionUnits
		{
			get{return _positionUnits;}
			set{_positionUnits = value;}
		}
		public string VelocityUnits
		{
			get { return _velocityUnits; }
			set { _velocityUnits = value; }
		}
		protected int	_maxVelocity;
		public int MaxVelocity { get { return _maxVelocity; } }
		protected System.Timers.Timer	_parameterUpdateTimer;
	}
	public class MotionAxisParameterUpdateEventArgs
	{
		double	_velocity;
		double	_position;

		/// <summary>
		/// Position comes first, then velocity, the reverse of the field order.
		/// </summary>
		public MotionAxisParameterUpdateEventArgs(double position, double velocity)
		{
			_position = position;
			_velocity = velocity;
		}
		public double Velocity
		{
			get { return _velocity;}
			set { _velocity = value;}
		}
		public double Position
		{
			get { return _position; }
			set { _position = value; }
		}
	}
	public class MotionCompleteEventArgs
	{
		public string	_errorText;
		bool			_isError;
		double			_positionUpdate;
		bool			_isPositionUpdated;
		private string _sender;

		public MotionCompleteEventArgs(string Sender)
		{
			_isError = false;
			_isPositionUpdated = false;
			_sender = Sender;
		}
		/// <summary>
		/// IsError can be true here while ErrorDescription stays null.
		/// </summary>
		public MotionCompleteEventArgs(string Sender, bool IsError)
			: this(Sender)
		{
			_isError = IsError;
		}
		public MotionCompleteEventArgs(string Sender, string ErrorDescription)
			: this(Sender)
		{
			_isError = true;
			_errorText = ErrorDescription;
		}
		/// <summary>
		/// PositionUpdate is 0 from every other constructor, so read IsPositionUpdated before
		/// trusting it.
		/// </summary>
		public MotionCompleteEventArgs(string Sender, double Position)
			: this(Sender)
		{
			_isPositionUpdated = true;
			_positionUpdate = Position;
		}
		public string ErrorDescription { get { return _errorText; } }
		public bool IsError { get { return _isError; } }
		public double PositionUpdate { get { return _positionUpdate; } }
		public bool IsPositionUpdated { get { return _isPositionUpdated; } }
		public string Sender { get { return _sender; } }
	}
}
