/*
 * LoginInDemoMode returns null for any name, so callers get no driver model.
 */
using MelreNex.Core.Shared.Models;

namespace MelreNex.Droid.NZ.Util
{
    public class DemoModeUtils
    {
        public static DriverModel LoginInDemoMode(string name)
        {
            return null;
        }
    }
}
