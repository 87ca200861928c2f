/*
 * Declares a manager that turns a remaining-time value, or a rule, into counter-warning and
 * progress-wheel models, and holds the active overwork warning type as shared settable state.
 */
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using System.Collections.Generic;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    public interface ILogbookNextActionManager
    {
        NextActionCounterWarningModel CheckForWarning(double timeLeft);
        List<ProgressWheelAlertViolation> GetProgressWheelAlertViolations();

        OverworkWarningType ActiveOverworkWarningType
        {
            get;
            set;
        }
		ProgressWheelAlertModel GetNextAction(LogbookRuleModel rule);
    }
}
