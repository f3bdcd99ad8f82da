/*
 * Holds the settings of one FriendRadarSensor (update ticks, a radius and a 0/1 return-angle flag)
 * and writes them as one line through ToString. The radius is clamped through NormilizeRadius, and
 * the flag setter collapses any input to 0 or 1.
 */
using System;

namespace NeroSensorConfig
{
    public class FriendRadarSensor : NeroSensor
    {
        private int ticksBtwnNewVals;
        private int radius;
        private int returnAngle;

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

        public int ReturnAngle
        {
            get
            {
                return returnAngle;
            }
            set
            {
                // Any nonzero input, negatives included, is stored as 1, so the field only ever
                // holds 0 or 1.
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

        public FriendRadarSensor()
        {
            ticksBtwnNewVals = 1;
            radius = 300;
            returnAngle = 0;
        }

        /// <summary>
        /// Unlike the radar sensors, the fixed 90 -90 pair comes right after the tick count and the
        /// flag comes last. With the defaults the line reads "FriendRadarSensor 1 90 -90 300 0".
        /// </summary>
        public override String ToString()
        {
            return "FriendRadarSensor "
                        + ticksBtwnNewVals
                        + " 90 -90 "
                        + radius
                        + " "
                        + returnAngle;
        }
    }
}
