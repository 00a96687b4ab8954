/*
 * Validation rules for one Essbase server configuration, with each of its Package entries checked
 * by the planning validator.
 */
using FluentValidation;
using Hyperion.Contracts;

namespace Hyperion.Owin.Web.Validators
{
    public class EssbaseServerConfigurationValidator : AbstractValidator<EssbaseServerConfiguration>
    {
        public EssbaseServerConfigurationValidator()
        {
            DefaultValidatorOptions.WithMessage(RuleFor(x => x.UserName).NotEmpty(), "Please enter your username.");
            DefaultValidatorOptions.WithMessage(RuleFor(x => x.InstanceName).NotEmpty(), "Please enter a instance name to connect too.");
            DefaultValidatorOptions.WithMessage(RuleFor(x => x.JApiUrl).NotEmpty(), "You must specify the URL of the instance you wish to connect too.");
            // No null guard here, so an empty JApiUrl fails both this rule and NotEmpty, giving
            // two messages.
            PathValidators.UrlMustBeValid(RuleFor(x => x.JApiUrl));
            RuleForEach(x => x.Package).SetValidator(new PlanningConfigurationValidator());
        }
    }
}
