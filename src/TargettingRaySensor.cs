/*
 * Holds the settings of one TargettingRaySensor (update ticks, yaw, pitch and radius) and writes
 * them as one line through ToString. It carries no type masks, unlike RaySensor. Yaw and pitch
 * wrap through NormilizeBound, the radius clamps through NormilizeRadius, and the tick count is
 * stored as given.
 */
using System;

namespace NeroSensorConfig
{
    public class TargettingRaySensor : NeroSensor
    {
        private int ticksBtwnNewVals;
        private int radius;
        private int yaw;
        private int pitch;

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
                // Clamped to 0..500; the default of 30 is written straight to the field in the
                // constructor instead.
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
                // Wrapped into 0..360: 370 becomes 10 and -1 becomes 359.
                pitch = NormilizeBound(value);
            }
        }

        public TargettingRaySensor()
        {
            ticksBtwnNewVals = 1;
            yaw = 180;
            pitch = 0;
            radius = 30;
        }

        /// <summary>
        /// Fields come out as ticks, yaw, pitch, then radius. With the defaults the line reads
        /// "TargettingRaySensor 1 180 0 30".
        /// </summary>
        public override String ToString()
        {
            return "TargettingRaySensor "
                            + ticksBtwnNewVals
                            + " "
                            + yaw
                            + " "
                            + pitch
                            + " "
                            + radius;
        }
    }
}
