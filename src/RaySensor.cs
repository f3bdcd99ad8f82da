/*
 * Holds the settings of one RaySensor (update ticks, two integer type masks, yaw, pitch and
 * radius) and writes them as one line through ToString. Yaw and pitch are wrapped by
 * NormilizeBound and the radius is clamped by NormilizeRadius. Both masks and the tick count are
 * stored exactly as given.
 */
using System;

namespace NeroSensorConfig
{
    public class RaySensor : NeroSensor
    {
        private int ticksBtwnNewVals;
        private int radius;
        private int yaw;
        private int pitch;
        private int detectTypemask;
        private int occludeTypemask;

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
                // Pitch uses the same 0..360 wrap as yaw, so -10 is stored as 350 rather than as a
                // negative value.
                pitch = NormilizeBound(value);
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
                // No bit or range check is applied; any int, including a negative one, is kept and
                // printed as is.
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

        public RaySensor()
        {
            ticksBtwnNewVals = 1;
            detectTypemask = 16777216;
            occludeTypemask = 16777220;
            yaw = 180;
            pitch = 0;
            // All defaults are assigned directly, without passing through the normalizing setters.
            radius = 50;
        }

        /// <summary>
        /// Fields come out as ticks, detect mask, occlude mask, yaw, pitch, then radius. With the
        /// defaults the line reads "RaySensor 1 16777216 16777220 180 0 50".
        /// </summary>
        public override String ToString()
        {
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
        }
    }
}
