/*
 * One class that can stand in for any of the six sensor kinds. It carries the union of their
 * fields, and its SensorType decides which defaults Init writes and which fields ToString emits.
 * The type is fixed at construction, either by enum value or by case-insensitive name, and it has
 * no setter. The setters apply the same wrap-to-0..360 and clamp-to-0..500 rules as NeroSensor,
 * through private copies of those helpers. CompareTo orders instances by type, so sorting a
 * collection groups the sensors by kind.
 */
using System;

namespace NeroSensorConfig
{
    public class Sensor : IComparable
    {
        /// <summary>
        /// Set only by the constructors. Init, ToString and CompareTo all branch on it.
        /// </summary>
        private SensorType type;
        private int ticksBtwnNewVals;
        private int leftbound;
        private int rightbound;
        private int leftray;
        private int rightray;
        private int enemyradius;
        private int radius;
        private int yaw;
        private int pitch;
        private int returnAngle;
        private int detectTypemask;
        private int occludeTypemask;

        /// <summary>
        /// Read-only, so the defaults Init wrote and the line ToString builds always refer to the
        /// same kind.
        /// </summary>
        public SensorType Type
        {
            get
            {
                return type;
            }
        }
        public int TicksBtwnNewVals
        {
            get
            {
                return ticksBtwnNewVals;
            }
            set
            {
                ticksBtwnNewVals = value;
            }
        }
        /// <summary>
        /// Fields that belong to other kinds can still be set here. ToString for this instance's
        /// type ignores them, so such values never reach the output line.
        /// </summary>
        public int Leftbound
        {
            get
            {
                return leftbound;
            }
            set
            {
                leftbound = NormilizeBound(value);
            }
        }
        public int Rightbound
        {
            get
            {
                return rightbound;
            }
            set
            {
                rightbound = NormilizeBound(value);
            }
        }
        public int Leftray
        {
            get
            {
                return leftray;
            }
            set
            {
                leftray = NormilizeBound(value);
            }
        }
        public int Rightray
        {
            get
            {
                return rightray;
            }
            set
            {
                rightray = NormilizeBound(value);
            }
        }
        public int Enemyradius
        {
            get
            {
                return enemyradius;
            }
            set
            {
                enemyradius = NormilizeRadius(value);
            }
        }
        public int Radius
        {
            get
            {
                return radius;
            }
            set
            {
                radius = NormilizeRadius(value);
            }
        }
        public int Yaw
        {
            get
            {
                return yaw;
            }
            set
            {
                yaw = NormilizeBound(value);
            }
        }
        public int Pitch
        {
            get
            {
                return pitch;
            }
            set
            {
                pitch = NormilizeBound(value);
            }
        }
        public int ReturnAngle
        {
            get
            {
                return returnAngle;
            }
            // Any nonzero value becomes 1. Only the FriendRadarSensor branch of ToString prints
            // this field.
            set
            {
                if (value == 0)
                {
                    returnAngle = 0;
                }
                else
                {
                    returnAngle = 1;
                }
            }
        }
        public int DetectTypemask
        {
            get
            {
                return detectTypemask;
            }
            set
            {
                detectTypemask = value;
            }
        }
        public int OccludeTypemask
        {
            get
            {
                return occludeTypemask;
            }
            set
            {
                occludeTypemask = value;
            }
        }


        /// <summary>
        /// The type is stored before Init runs, because Init is called with the value read back
        /// through the Type property.
        /// </summary>
        public Sensor(SensorType type)
        {
            this.type = type;
            Init(Type);
        }

        public Sensor(String type)
        {
            // Enum.Parse is told to ignore case, so "raysensor" selects RaySensor. An unknown name
            // throws ArgumentException, and null throws ArgumentNullException, before Init is
            // reached. A numeric string parses to that number's enum value even when no member has
            // it.
            this.type = (SensorType)Enum.Parse(typeof(SensorType), type, true);
            Init(Type);
        }

        /// <summary>
        /// Each case writes the same defaults as the constructor of the per-type class with the
        /// same name. Fields a case does not list keep 0; for example, an EnemyRadarSensor built
        /// here has yaw, pitch and both masks at 0, and its line never shows them. A type value
        /// that matches no case leaves every field at 0.
        /// </summary>
        private void Init(SensorType type)
        {
            switch (type)
            {
                case SensorType.EnemyLineOfFireSensor:
                    ticksBtwnNewVals = 1;
                    leftbound = 180;
                    rightbound = 0;
                    rightray = 92;
                    leftray = 45;
                    enemyradius = 65;
                    radius = 65;
                    break;
                case SensorType.EnemyRadarSensor:
                    ticksBtwnNewVals = 1;
                    leftbound = 180;
                    rightbound = 102;
                    radius = 300;
                    break;
                // Same values as the EnemyRadarSensor case above; the two kinds differ only in the
                // name ToString prints.
                case SensorType.FlagRadarSensor:
                    ticksBtwnNewVals = 1;
                    leftbound = 180;
                    rightbound = 102;
                    radius = 300;
                    break;
                case SensorType.FriendRadarSensor:
                    ticksBtwnNewVals = 1;
                    radius = 300;
                    returnAngle = 0;
                    break;
                case SensorType.RaySensor:
                    ticksBtwnNewVals = 1;
                    detectTypemask = 16777216;
                    occludeTypemask = 16777220;
                    yaw = 180;
                    pitch = 0;
                    radius = 50;
                    break;
                case SensorType.TargettingRaySensor:
                    ticksBtwnNewVals = 1;
                    yaw = 180;
                    pitch = 0;
                    radius = 30;
                    break;
            }
        }

        /// <summary>
        /// Works the same way as NeroSensor.NormilizeBound: -450 becomes -90 and then 270, and
        /// every result falls in 0..360 inclusive.
        /// </summary>
        private int NormilizeBound(int value)
        {
            while (value < 0)
                value += 360;
            while (value > 360)
                value -= 360;

            return value;
        }

        private int NormilizeRadius(int value)
        {
            // Clamps to 0..500: 750 gives 500 and -1 gives 0.
            if (value > 500)
                return 500;
            if (value < 0)
                return 0;
            return value;
        }

        /// <summary>
        /// Each branch uses the same leading name, field order and fixed 90 -90 text as the
        /// ToString of the matching per-type class, so both forms print the same line for equal
        /// values.
        /// </summary>
        public override String ToString()
        {
            switch (type)
            {
                case SensorType.EnemyLineOfFireSensor:
                    return "EnemyLineOfFireSensor "
                        + ticksBtwnNewVals
                        + " "
                        + leftbound
                        + " "
                        + rightbound
                        + " "
                        + leftray
                        + " "
                        + rightray
                        + " "
                        + enemyradius
                        + " 90 -90 "
                        + radius;
                case SensorType.EnemyRadarSensor:
                    return "EnemyRadarSensor "
                        + ticksBtwnNewVals
                        + " "
                        + leftbound
                        + " "
                        + rightbound
                        + " 90 -90 "
                        + radius;
                case SensorType.FlagRadarSensor:
                    return "FlagRadarSensor "
                        + ticksBtwnNewVals
                        + " "
                        + leftbound
                        + " "
                        + rightbound
                        + " 90 -90 "
                        + radius;
                case SensorType.FriendRadarSensor:
                    return "FriendRadarSensor "
                        + ticksBtwnNewVals
                        + " 90 -90 "
                        + radius
                        + " "
                        + returnAngle;
                case SensorType.RaySensor:
                    return "RaySensor "
                        + ticksBtwnNewVals
                        + " "
                        + detectTypemask
                        + " "
                        + occludeTypemask
                        + " "
                        + yaw
                        + " "
                        + pitch
                        + " "
                        + radius;
                case SensorType.TargettingRaySensor:
                    return "TargettingRaySensor "
                        + ticksBtwnNewVals
                        + " "
                        + yaw
                        + " "
                        + pitch
                        + " "
                        + radius;
                default:
                    // Reached only when type holds a value that none of the cases name, such as an
                    // out-of-range number parsed by the string constructor.
                    throw new Exception("Sensor.ToString(), type not found.");
            }
        }

        public int CompareTo(Object obj)
        {
            // Compares the underlying enum values, so sensors of one kind sort together and two of
            // the same kind return 0. An argument that is not a Sensor fails the cast with
            // InvalidCastException, and null throws NullReferenceException when Type is read.
            return type.CompareTo(((Sensor)obj).Type);
        }
    }
}
