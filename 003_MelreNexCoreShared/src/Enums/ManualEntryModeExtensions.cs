/*
 * Splits manual entry modes into auto and manual groups.
 */
namespace MelreNex.Core.Shared.Enums
{
    public static class ManualEntryModeExtensions
    {
        public static bool IsAuto(this ManualEntryMode manualEntryMode)
        {
            // The auto group covers 4 to 7 (AutoNote, AutoAttributes, AutoRemove, AutoAdd) and
            // aliases of those values, such as Auto and LogbookViolationEdit.
            return manualEntryMode == ManualEntryMode.AutoAttributes ||
                manualEntryMode == ManualEntryMode.AutoAdd ||
                manualEntryMode == ManualEntryMode.AutoNote ||
                manualEntryMode == ManualEntryMode.AutoRemove;
        }

        public static bool IsManual(this ManualEntryMode manualEntryMode)
        {
            // The manual group covers 1, 2, 3 and 8. The two groups share no value and together
            // hold all eight members, so a cast 0 is in neither.
            return manualEntryMode == ManualEntryMode.Edit ||
                manualEntryMode == ManualEntryMode.Add ||
                manualEntryMode == ManualEntryMode.Notes ||
                manualEntryMode == ManualEntryMode.Remove;
        }
    }
}
