/*
 * Picks a display color for each logbook event type by calling ColorEnum.AsColor, so the hex
 * strings stay defined in one place.
 */
namespace MelreNex.Core.Shared.Enums
{
    public static class LogbookEventTypeColorExtensions
    {
        public static string Color(this LogbookEventType me)
        {
            switch (me)
            {
                // All three work-related event types share the Blue color through stacked case
                // labels.
                case LogbookEventType.StartWorkDay:
                case LogbookEventType.StartWork:
                case LogbookEventType.Work:
                    return ColorEnum.Blue.AsColor();

                case LogbookEventType.Drive:
                    return ColorEnum.Green.AsColor();

                case LogbookEventType.Rest:
                case LogbookEventType.StartRest:
                    return ColorEnum.Orange.AsColor();

                case LogbookEventType.FinishWork:
                    return ColorEnum.Orange.AsColor();

                // Any event type not listed above gets Gray.
                default:
                    return ColorEnum.Gray.AsColor();
            }
        }
    }
}
