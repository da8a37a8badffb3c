using System;
using TrioControllerDriver;
using YamahaControllerDriver;
using ZalraRex;

namespace GardeLin
{
    /// <summary>
    /// An axis driven by the Trio controller like a TrioMotionAxis (moves, jogs, stop, speed and
    /// the axis updates IOContainer routes to it), whose homing is done by the Yamaha controller
    /// it is given: Home sends ORG there and the Yamaha reply completes HomeCompleteEvent.
    /// </summary>
    public class HybridYamahaTrioAxis : TrioMotionAxis, IMotionAxis
    {
        #region Member variables
        private YamahaController _yamaha;
        private double _homePosition;
        #endregion

        #region Events
        public new event MotionCompleteEventHandler HomeCompleteEvent;
        #endregion

        #region ctor
        /// <summary>
        /// The jog limits are passed on to TrioMotionAxis with no default limits, so Stop leaves
        /// the limits as the last jog set them. HomePosition is the position a home completion
        /// reports.
        /// </summary>
        public HybridYamahaTrioAxis(TrioController Trio, int AxisNumber, string AxisName, string PositionUnits, string VelocityUnits, int MaxSpeed,
            double PositiveJogLimit, double NegativeJogLimit, double HomePosition, int AbsMoveAddress, int RelMoveAddress, YamahaController Yamaha)
            : base(Trio, AxisNumber, AxisName, PositionUnits, VelocityUnits, MaxSpeed, PositiveJogLimit, NegativeJogLimit, 0, 0, AbsMoveAddress, RelMoveAddress)
        {
            _yamaha = Yamaha;
            _homePosition = HomePosition;
        }
        #endregion

        #region IMotionAxis Members
        /// <summary>
        /// Cancels the Trio motion, then homes through the Yamaha controller. Its next OK reply
        /// completes the home with the home position; its next error reply completes it with that
        /// error.
        /// </summary>
        public new void Home()
        {
            Stop();
            _yamaha.ResponseOKEvent += _yamaha_ResponseOKEvent;
            _yamaha.ResponseDataErrorEvent += _yamaha_ResponseDataErrorEvent;
            _yamaha.Home();
        }
        #endregion

        #region Private Members
        private void _yamaha_ResponseOKEvent(IEventArgs e)
        {
            EndHome();
            if (HomeCompleteEvent != null)
                HomeCompleteEvent(new MotionCompleteEventArgs(_name, _homePosition));
        }

        private void _yamaha_ResponseDataErrorEvent(IEventArgs e)
        {
            EndHome();
            if (HomeCompleteEvent != null)
                HomeCompleteEvent(new MotionCompleteEventArgs(_name, e.Description));
        }

        private void EndHome()
        {
            _yamaha.ResponseOKEvent -= _yamaha_ResponseOKEvent;
            _yamaha.ResponseDataErrorEvent -= _yamaha_ResponseDataErrorEvent;
        }
        #endregion
    }
}
