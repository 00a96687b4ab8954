/*
 * Validates a planning analytics connection, picking the rules to apply from its integer
 * ConnectionType. ConnectionValidator uses it as a child validator for TM1 connections. File
 * connections need an existing directory in ConnectionString and, when one is given, in
 * ConfigurationDirectory. PlanningAnalytics connections need an absolute URL, a username and a
 * defined authentication type.
 */
using FluentValidation;
using Hyperion.Contracts;
using System;
using System.IO;

namespace Hyperion.Owin.Web.Validators
{
    public class PlanningAnalyticsConnectionValidator : AbstractValidator<PlanningAnalyticsConnection>
    {
        public PlanningAnalyticsConnectionValidator()
        {
            // ConnectionType 0 needs an existing directory, and ConnectionType 3 needs an absolute
            // URL plus a username and a defined authentication type.
            DefaultValidatorOptions.When(DefaultValidatorOptions.WithMessage(DefaultValidatorOptions.WithMessage(RuleFor(x => x.ConnectionString).NotEmpty(), "Please enter a connection string.").Must(ValidFilePath), "Directory does not exist."), x => x.ConnectionType == (int)PlanningAnalyticsConnectionType.File);
            // With UriKind.Absolute, a relative value such as "api/v1" fails.
            DefaultValidatorOptions.When(DefaultValidatorOptions.WithMessage(DefaultValidatorOptions.WithMessage(RuleFor(x => x.ConnectionString).NotEmpty(), "Please enter a connection string.").Must(connectionString => Uri.IsWellFormedUriString(connectionString, UriKind.Absolute)), "URL is not valid."), x => x.ConnectionType == (int)PlanningAnalyticsConnectionType.PlanningAnalytics);
            DefaultValidatorOptions.When(DefaultValidatorOptions.WithMessage(RuleFor(x => x.UserName).NotEmpty(), "Please enter a username."), x => x.ConnectionType == (int)PlanningAnalyticsConnectionType.PlanningAnalytics);
            // This rule runs for every connection type. When the value matches no member, none of
            // the conditional rules apply, so this message is the only one reported.
            DefaultValidatorOptions.WithMessage(RuleFor(x => x.ConnectionType).Must(ValidConnectionType), "Please select a connection type.");
            DefaultValidatorOptions.When(DefaultValidatorOptions.WithMessage(RuleFor(x => x.AuthenticationType).Must(ValidAuthenticationType), "Please select an authentication type."), x => x.ConnectionType == (int)PlanningAnalyticsConnectionType.PlanningAnalytics);
            // The configuration directory is optional; an empty value passes, and only a supplied
            // path must exist.
            DefaultValidatorOptions.When(DefaultValidatorOptions.WithMessage(RuleFor(x => x.ConfigurationDirectory).Must(ValidConfigurationDirectory), "Directory does not exist."), x => x.ConnectionType == (int)PlanningAnalyticsConnectionType.File);
        }

        /// <summary>
        /// Enum.IsDefined with an int is true only when a member has exactly that value.
        /// </summary>
        private bool ValidConnectionType(int connectionType)
        {
            return Enum.IsDefined(typeof(PlanningAnalyticsConnectionType), connectionType);
        }

        private bool ValidAuthenticationType(int authenticationType)
        {
            return Enum.IsDefined(typeof(Integration.Services.Api.AuthenticationType), authenticationType);
        }

        /// <summary>
        /// Directory.Exists returns false for null, empty or unreachable paths, or a path that
        /// names a file. It checks the machine that runs the validator.
        /// </summary>
        private bool ValidFilePath(string filePath)
        {
            return Directory.Exists(filePath);
        }

        private bool ValidConfigurationDirectory(string filePath)
        {
            if (string.IsNullOrEmpty(filePath)) return true;

            return Directory.Exists(filePath);
        }
    }
}
