/*
 * Holds the settings of one FlagRadarSensor (update ticks, two bound angles and a radius) and
 * writes them as one line through ToString. The fields, defaults and normalizing setters are the
 * same as in EnemyRadarSensor; only the leading name in the output differs.
 */
using System;

namespace NeroSensorConfig
{
    public class FlagRadarSensor : NeroSensor
    {
        private int ticksBtwnNewVals;
        private int leftbound;
        private int rightbound;
        private int radius;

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

        public int Leftbound
        {
            get
            {
                return leftbound;
            }
            set
            {
                // A value of 720 loops twice, becoming 360 and then stopping, because 360 is not
                // above the limit.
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

        public int Radius
        {
            get
            {
                return radius;
            }
            set
            {
                // The radius is clamped to 0..500, so 1000 is stored as 500.
                radius = NormilizeRadius(value);
            }
        }

        public FlagRadarSensor()
        {
            ticksBtwnNewVals = 1;
            leftbound = 180;
            rightbound = 102;
            radius = 300;
        }

        /// <summary>
        /// With the defaults this yields "FlagRadarSensor 1 180 102 90 -90 300". The 90 -90 pair
        /// never changes.
        /// </summary>
        public override String ToString()
        {
            return "FlagRadarSensor "
                        + ticksBtwnNewVals
                        + " "
                        + leftbound
                        + " "
                        + rightbound
                        + " 90 -90 "
                        + radius;
        }
    }
}
