/*
 * FluentValidation rules for a Connection posted to the web API. The name must be present and,
 * when ConnectionId is 0, not already stored. Nested EssbaseServerConfigurations and
 * PlanningConfigurations are validated only for type HYP, and PlanningAnalyticsConnection only for
 * TM1. Type and integration type must match defined enum members.
 */
using FluentValidation;
using Hyperion.Contracts;
using Hyperion.Owin.Web.Models;
using Hyperion.Owin.Web.Repositories;
using System;
using RalroRex.Enums;

namespace Hyperion.Owin.Web.Validators
{
    public class ConnectionValidator : AbstractValidator<Connection>
    {
        public ConnectionValidator()
        {
            // Directory.Exists runs on the machine hosting the service, so the location must exist
            // there, not on the client.
            When(x => x.UtilityLocation != null, () =>
            {
                PathValidators.PathMustBeValid(RuleFor(x => x.UtilityLocation));
            });

            // The uniqueness lookup is a dependent rule, so it only queries the repository after
            // the name passes NotEmpty.
            DefaultValidatorOptions.DependentRules(DefaultValidatorOptions.WithMessage(RuleFor(x => x.Name).NotEmpty(), "Please enter a name for this connection."), () =>
            {
                // Only ConnectionId 0 is checked, so saving an existing connection under its own
                // name is not reported as a duplicate.
                When(x => x.ConnectionId == 0, () =>
                {
                    DefaultValidatorOptions.WithMessage(
                        RuleFor(x => x.Name).Must(CheckIfNameUnique),
                        CreateErrorForDuplicateConnectionName);
                });
            });

            DefaultValidatorOptions.WithMessage(RuleFor(x => x.FenletiaApiKey).NotEmpty(),
                    "Please enter your FenleTia API key.");

            DefaultValidatorOptions.WithMessage(RuleFor(x => x.FenletiaServerUrl).NotEmpty(),
                "Please enter the URL of the FenleTia Instance you wish to connect to.");

            When(x => x.FenletiaServerUrl != null, () =>
            {
                PathValidators.UrlMustBeValid(RuleFor(x => x.FenletiaServerUrl));
            });

            // For any other Type these collections are ignored; for example, a TM1 connection with
            // invalid EssbaseServerConfigurations still passes.
            DefaultValidatorOptions.When(RuleForEach(x => x.EssbaseServerConfigurations).SetValidator(new EssbaseServerConfigurationValidator()),
                x => x.Type == "HYP");

            DefaultValidatorOptions.When(RuleForEach(x => x.PlanningConfigurations).SetValidator(new PlanningConfigurationValidator()),
                x => x.Type == "HYP");

            DefaultValidatorOptions.When(RuleFor(x => x.PlanningAnalyticsConnection).SetValidator(new PlanningAnalyticsConnectionValidator()),
                x => x.Type == "TM1");

            DefaultValidatorOptions.WithMessage(RuleFor(x => x.Type).Must(ValidProductType),
                "Please select a product type.");
            DefaultValidatorOptions.WithMessage(RuleFor(x => (int)x.FenletiaIntegrationType).Must(ValidIntegrationType),
                "Please select an instance type.");
        }

        private bool CheckIfNameUnique(string connectionName)
        {
            var connRepo = new ConnectionRepository();
            // Valid when no stored connection has this name; each call builds a new repository.
            var result = connRepo.Find(connectionName);

            return result == null ? true : false;
        }

        private string CreateErrorForDuplicateConnectionName(Connection connection)
        {
            return "A connection with the name " + connection.Name + " already exists.";
        }

        private bool ValidProductType(string productType)
        {
            // Enum.IsDefined with a string compares against member names case-sensitively, so the
            // value must be the exact name of a ProductType member.
            return productType != null && Enum.IsDefined(typeof(ProductType), productType);
        }

        private bool ValidIntegrationType(int integrationType)
        {
            // Checks the numeric value, so an int that matches no IntegrationType member is
            // rejected.
            return Enum.IsDefined(typeof(IntegrationType), integrationType);
        }
    }
}
