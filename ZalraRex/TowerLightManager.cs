/*
 * Drives amber, green and red tower light outputs to show one of seven states. ChangeState turns
 * the chosen colour on and the others off; solid states stop the timer, and blinking states start
 * a 400 ms timer whose ticks toggle the chosen colour. The timer thread and ChangeState both write
 * the outputs, so each does its writes under _lightsLock. StateChanged reports the old and new
 * state after the outputs are set.
 */
using System.Diagnostics.CodeAnalysis;
using System.Timers;

namespace ZalraRex
{
    public class TowerLightManager
    {
        public enum States
        {
            Off,
            SolidGreen,
            BlinkyGreen,
            SolidRed,
            BlinkyRed,
            SolidAmber,
            BlinkyAmber
        }

        private OutputPoint _towerAmberLight;
        private OutputPoint _towerGreenLight;
        private OutputPoint _towerRedLight;

        private System.Timers.Timer _blinkyTimer;
        private States _currentState;
        private readonly object _lightsLock = new object();

        public TowerLightManager(OutputPoint AmberTowerLight, 
            OutputPoint RedTowerLight, OutputPoint GreenTowerLight)
        {
            _towerAmberLight = AmberTowerLight;
            _towerGreenLight = GreenTowerLight;
            _towerRedLight = RedTowerLight;
            // All outputs start off so the lights match the initial Off state.
            _towerAmberLight.State = false;
            _towerGreenLight.State = false;
            _towerRedLight.State = false;

            // System.Timers.Timer raises Elapsed on a thread-pool thread every 400 ms while
            // enabled, so a blinking colour is on for 400 ms and off for 400 ms, an 800 ms cycle.
            _blinkyTimer = new System.Timers.Timer(400.0);
            _blinkyTimer.Elapsed += new ElapsedEventHandler(_blinkyTimer_Elapsed);
            _currentState = States.Off;
        }

        void _blinkyTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Only the colour of the current blinking state is toggled. A tick already queued when
            // the timer is stopped can still arrive; solid and Off states ignore it. The lock keeps
            // a tick from toggling a colour while ChangeState sets the lights.
            lock (_lightsLock) switch (_currentState)
            {
                case States.BlinkyAmber:
                    if (_towerAmberLight.State)
                    {
                        _towerAmberLight.State = false;
                    }
                    else
                    {
                        _towerAmberLight.State = true;
                    }
                    break;
                case States.BlinkyRed:
                    if (_towerRedLight.State)
                    {
                        _towerRedLight.State = false;
                    }
                    else
                    {
                        _towerRedLight.State = true;
                    }
                    break;
                case States.BlinkyGreen:
                    if (_towerGreenLight.State)
                    {
                        _towerGreenLight.State = false;
                    }
                    else
                    {
                        _towerGreenLight.State = true;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The current state of the light tower
        /// </summary>
        public States CurrentState { get { return _currentState; } }

        /// <summary>
        /// Change the state of the light tower
        /// </summary>
        /// <param name="NewState">The new light tower state</param>
        public void ChangeState(States NewState)
        {
            // Saved so StateChanged can report the transition.
            States OldState = _currentState;
            _currentState = NewState;
            lock (_lightsLock) switch (NewState)
            {
                // Blinking states start with the colour on, so the first tick turns it off.
                case States.BlinkyAmber:
                    _towerGreenLight.State = false;
                    _towerRedLight.State = false;
                    _towerAmberLight.State = true;
                    _blinkyTimer.Enabled = true;
                    break;
                case States.BlinkyGreen:
                    _towerAmberLight.State = false;
                    _towerRedLight.State = false;
                    _towerGreenLight.State = true;
                    _blinkyTimer.Enabled = true;
                    break;
                case States.BlinkyRed:
                    _towerAmberLight.State = false;
                    _towerGreenLight.State = false;
                    _towerRedLight.State = true;
                    _blinkyTimer.Enabled = true;
                    break;
                // Solid states stop the timer before setting the outputs.
                case States.SolidAmber:
                    _blinkyTimer.Enabled = false;
                    _towerGreenLight.State = false;
                    _towerRedLight.State = false;
                    _towerAmberLight.State = true;
                    break;
                case States.SolidGreen:
                    _blinkyTimer.Enabled = false;
                    _towerAmberLight.State = false;
                    _towerRedLight.State = false;
                    _towerGreenLight.State = true;
                    break;
                case States.SolidRed:
                    _blinkyTimer.Enabled = false;
                    _towerAmberLight.State = false;
                    _towerGreenLight.State = false;
                    _towerRedLight.State = true;
                    break;
                // Also handles any value outside the enum by turning every light off.
                case States.Off:
                default:
                    _blinkyTimer.Enabled = false;
                    _towerAmberLight.State = false;
                    _towerGreenLight.State = false;
                    _towerRedLight.State = false;
                    break;
            }

            // Raised on the caller's thread after the lock is released, even when NewState equals
            // OldState.
            if (StateChanged != null)
            {
                StateChanged(OldState, NewState);
            }
        }

        /// <summary>
        /// Handlers receive the old state first, then the new one.
        /// </summary>
        public event ChangingLightTowerState StateChanged;
    }
}
