namespace Driver.Core.FSharp.RulesEngine
{
    /// <summary>
    /// Provides additional functions for Violation type.
    /// </summary>
    public static class ViolationModule
    {
        /// <summary>
        /// Gets the kind of the violation.
        /// </summary>
        /// <param name="violation">The violation.</param>
        /// <returns></returns>
        public static ViolationKind getKind(Violation violation)
        {
            // Any violation that is not InViolation is read as a PastViolation; a third case would
            // make the cast throw.
            if (violation is Violation.InViolation)
            {
                var inviolation = (Violation.InViolation)violation;
                return inviolation.item.kind;
            }
            else
            {
                var pastviolation = (Violation.PastViolation)violation;
                return pastviolation.item.kind;
            }
        }
    }
}
