/*
 * Holds the settings of one EnemyLineOfFireSensor and writes them out as a single space-separated
 * line through ToString. Every angle setter wraps its value through NormilizeBound, and each
 * radius setter clamps through NormilizeRadius, both inherited from NeroSensor. TicksBtwnNewVals
 * is stored as given. The constructor writes its defaults straight into the fields, so they skip
 * those helpers, but the defaults already lie inside the ranges.
 */
using System;

namespace NeroSensorConfig
{
    /// <summary>
    /// One sensor line with two bound angles, two ray angles, an enemy radius and a radius; angles
    /// are kept in 0..360 and both radii in 0..500 by the base helpers.
    /// </summary>
    public class EnemyLineOfFireSensor : NeroSensor
    {
        /// <summary>
        /// Stored without any check, so zero or negative tick counts pass straight into the output
        /// line.
        /// </summary>
        private int ticksBtwnNewVals;
        private int leftbound;
        private int rightbound;
        private int leftray;
        private int rightray;
        private int enemyradius;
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
                // Wraps by whole turns: 400 becomes 40 and -90 becomes 270. Exactly 360 is kept as
                // 360, because only values above it are reduced.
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
                // Clamped rather than wrapped: 600 is stored as 500 and -5 as 0.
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
    

        public EnemyLineOfFireSensor()
        {
            ticksBtwnNewVals = 1;
            leftbound = 180;
            rightbound = 0;
            // The right ray is assigned before the left ray here, but ToString prints the left ray
            // first, so this order has no effect on the output.
            rightray = 92;
            leftray = 45;
            enemyradius = 65;
            radius = 65;
        }



        /// <summary>
        /// Fields come out as ticks, left bound, right bound, left ray, right ray, enemy radius,
        /// the constant text 90 -90, then radius. With the defaults the line reads
        /// "EnemyLineOfFireSensor 1 180 0 45 92 65 90 -90 65".
        /// </summary>
        public override String ToString()
        {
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
        }
    }
}
