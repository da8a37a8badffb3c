/*
 * Declares the laser contract: LaserPower is read and set in the units LaserPowerUnits names, and
 * the software enable is write-only. GetStatus returns nothing, so on this interface status can
 * reach callers only through the events.
 */
namespace ZalraRex
{
    /// <summary>
    /// A laser as LaserManualControl drives it.
    /// </summary>
    public interface ILaser
    {
        string Name { get; }
        double LaserPower { get; set; }
        string LaserPowerUnits { get; }
        bool LaserSoftwareEnable { set; }
        void GetStatus();
        event UpdateLaserPowerEventHandlerDelegate UpdateLaserPowerEvent;
        event EnhancedEventHandler LaserStatusEvent;
        event EnhancedEventHandler LaserErrorEvent;
    }
}
