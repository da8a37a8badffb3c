/*
 * Holds one named profile as read-write properties: an ID, an applicator apply position, a gate
 * position and a flag recording whether a test apply has finished.
 */
using System.Data.SqlServerCe;

namespace GardeLin
{
    public class Profile
    {
        private double _applyPosition;
        private string _name;
        private int _id;
        private double _gatePosition;
        private bool _testApplyComplete;

        /// <summary>
        /// Leaves ID at 0, both positions at 0.0 and TestApplyComplete false until they are set.
        /// </summary>
        public Profile(string Name)
        {
            _name = Name;
        }

        public Profile(string Name, double ApplyPosition, double GatePosition)
        {
            _applyPosition = ApplyPosition;
            _name = Name;
            _gatePosition = GatePosition;
        }

        public Profile(int ID, string Name, double ApplyPosition, double GatePosition)
        {
            _applyPosition = ApplyPosition;
            _id = ID;
            _name = Name;
            _gatePosition = GatePosition;
        }

        public double ApplicatorApplyPosition { get { return _applyPosition; } set { _applyPosition = value; } }
        public string Name { get { return _name; } set { _name = value; } }
        public int ID { get { return _id; } set { _id = value; } }
        public double GatePosition { get { return _gatePosition; } set { _gatePosition = value; } }
        /// <summary>
        /// No constructor sets this flag, so every new profile starts with it false.
        /// </summary>
        public bool TestApplyComplete { get { return _testApplyComplete; } set { _testApplyComplete = value; } }
    }
}
