using System;

namespace NeroSensorConfig
{
    /// <summary>
    /// The six sensor kinds, named as the genome file and comboBox1 name them. Sensor.CompareTo
    /// sorts by this order.
    /// </summary>
    public enum SensorType
    {
        EnemyLineOfFireSensor,
        EnemyRadarSensor,
        FlagRadarSensor,
        FriendRadarSensor,
        RaySensor,
        TargettingRaySensor
    }
}
