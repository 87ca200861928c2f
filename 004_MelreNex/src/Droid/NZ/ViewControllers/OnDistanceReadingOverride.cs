/*
 * Callback that receives the old and new distance readings as strings.
 */
namespace MelreNex.Droid.NZ.ViewControllers
{
    public delegate void OnDistanceReadingOverride(string oldValue, string newValue);
}
