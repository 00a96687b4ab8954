/*
 * FluentValidation extension rules for string properties: one requires an existing directory, the
 * other an absolute http or https URL.
 */
using FluentValidation;
using System;
using System.IO;


namespace Hyperion.Owin.Web.Validators
{
    public static class PathValidators
    {
        public static IRuleBuilderOptions<T, string> PathMustBeValid<T>(this IRuleBuilder<T, string> ruleBuilder)
        {
            // Directory.Exists returns false for null or inaccessible paths, so those fail too.
            return ruleBuilder.Must(Directory.Exists).WithMessage("Directory does not exist.");
        }

        public static IRuleBuilderOptions<T, string> UrlMustBeValid<T>(this IRuleBuilder<T, string> ruleBuilder)
        {
            return ruleBuilder.Must(x => Uri.IsWellFormedUriString(x, UriKind.Absolute) && (x.StartsWith("http://", StringComparison.InvariantCultureIgnoreCase) || x.StartsWith("https://", StringComparison.InvariantCultureIgnoreCase))).WithMessage("Please enter a valid URL.");
        }
    }
}
