/*
 * Validates a planning configuration. The export name and the export location must not be empty,
 * and the location must also pass the PathMustBeValid check.
 */
using FluentValidation;
using Hyperion.Contracts;

namespace Hyperion.Owin.Web.Validators
{
    public class PlanningConfigurationValidator : AbstractValidator<PlanningConfiguration>
    {
        public PlanningConfigurationValidator()
        {
            RuleFor(x => x.ExportName)
                .NotEmpty().WithMessage("Please specify the name of the export you've made.");

            RuleFor(x => x.ExportLocation)
                .NotEmpty().WithMessage("Please specify the export location.");

            // A separate rule chain for the same property, so its path check runs independently of
            // the empty check.
            RuleFor(x => x.ExportLocation)
                .PathMustBeValid();
        }
    }
}
