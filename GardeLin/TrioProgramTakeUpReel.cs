using TrioControllerDriver;

namespace GardeLin
{
    /// <summary>
    /// The take-up reel runs on the controller while the controller's global variable
    /// TRIO_CONTROL_TAKEUP_REEL is 1: Run sets it, Stop clears it. Its completions are not
    /// routed, since IOContainer does not list it among its programs.
    /// </summary>
    public class TrioProgramTakeUpReel : TrioProgram, ITrioProgram
    {
        public TrioProgramTakeUpReel(TrioController trio, string Name)
            : base(trio, Name)
        {
        }

        #region ITrioProgram Members

        public override void Run()
        {
            _trio.SetGlobalVariable(IOContainer.TRIO_CONTROL_TAKEUP_REEL, 1);
        }

        public override void Stop()
        {
            _trio.SetGlobalVariable(IOContainer.TRIO_CONTROL_TAKEUP_REEL, 0);
        }
        #endregion

        /// <summary>
        /// Writes the label apply position into the controller's global variable that the apply
        /// program reads.
        /// </summary>
        public void SetLabelApplyPosition(double Position)
        {
            _trio.SetGlobalVariable(IOContainer.TRIO_AXIS_LABEL_APPLICATION_APPLY_POSITION_MM, Position);
        }
    }
}
