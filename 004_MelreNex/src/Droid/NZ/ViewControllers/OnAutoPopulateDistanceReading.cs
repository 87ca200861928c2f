/*
 * Callback that receives an odometer reading as a string.
 */
namespace MelreNex.Droid.NZ.ViewControllers
{
	public delegate void OnAutoPopulateDistanceReading(string odometerReading);
}
