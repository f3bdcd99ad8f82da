/*
 * Abstract base for the per-type sensor classes. Each subclass must supply its own ToString line
 * and shares two range helpers for angles and radii.
 */
using System;

namespace NeroSensorConfig
{
    public abstract class NeroSensor
    {
        public NeroSensor(String sensorLine)
        {
        }

        public NeroSensor()
        {

        }

        public abstract override String ToString();

        protected int NormilizeBound(int value)
        {
            // Adds or subtracts whole turns: -30 becomes 330, and 725 becomes 365 and then 5. The
            // result lies in 0..360 inclusive.
            while (value < 0)
                value += 360;
            while (value > 360)
                value -= 360;

            return value;
        }

        protected int NormilizeRadius(int value)
        {
            if (value > 500)
                return 500;
            if (value < 0)
                return 0;
            return value;
        }
    }
}
