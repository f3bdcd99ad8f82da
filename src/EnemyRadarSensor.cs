/*
 * Holds the settings of one EnemyRadarSensor (update ticks, a left and a right bound angle, and a
 * radius) and serializes them as one line through ToString. The angle setters wrap through
 * NormilizeBound and the radius setter clamps through NormilizeRadius. TicksBtwnNewVals is stored
 * unchecked.
 */
using System;

namespace NeroSensorConfig
{
    public class EnemyRadarSensor : NeroSensor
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
                radius = NormilizeRadius(value);
            }
        }

        /// <summary>
        /// Defaults go straight into the fields and bypass the setters, though all of them already
        /// sit within 0..360 and 0..500.
        /// </summary>
        public EnemyRadarSensor()
        {
            ticksBtwnNewVals = 1;
            leftbound = 180;
            rightbound = 102;
            radius = 300;
        }

        /// <summary>
        /// The 90 -90 pair is fixed text between the right bound and the radius. With the defaults
        /// the line reads "EnemyRadarSensor 1 180 102 90 -90 300".
        /// </summary>
        public override String ToString()
        {
            return "EnemyRadarSensor "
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
