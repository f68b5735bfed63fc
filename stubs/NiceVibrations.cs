// Stand-in for Nice Vibrations, the phone's vibration: each haptic is printed.
using System;

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { Failure }

    public static class MMVibrationManager
    {
        public static void Haptic(HapticTypes type, bool fallback) => Console.WriteLine("haptic: " + type);
    }
}
