/*
 * Declares a model class that has no members of its own.
 */
namespace MelreNex.Core.Shared.Models
{
    public class NextActionCounterWarningModel
    {
    }
}
