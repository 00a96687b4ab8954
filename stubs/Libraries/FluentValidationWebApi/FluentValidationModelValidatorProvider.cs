// Stand-in for FluentValidation.WebApi ([Validator] and FluentValidationModelValidatorProvider),
// which is not served here: a Web API model whose type carries [Validator(typeof(X))] is checked by
// X (FluentValidation 9), and each failure becomes a ModelState error under its property path.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Metadata;
using System.Web.Http.Validation;
using FluentValidation.Attributes;

namespace FluentValidation.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public class ValidatorAttribute : Attribute
    {
        public ValidatorAttribute(Type validatorType)
        {
            ValidatorType = validatorType;
        }

        public Type ValidatorType { get; }
    }
}

namespace FluentValidation.WebApi
{
    public class FluentValidationModelValidatorProvider : ModelValidatorProvider
    {
        /// <summary>
        /// Adds this provider to the configuration's model validator providers.
        /// </summary>
        public static void Configure(HttpConfiguration configuration)
        {
            configuration.Services.Add(typeof(ModelValidatorProvider), new FluentValidationModelValidatorProvider());
        }

        public override IEnumerable<ModelValidator> GetValidators(ModelMetadata metadata, IEnumerable<ModelValidatorProvider> validatorProviders)
        {
            var attribute = metadata.ModelType.GetCustomAttribute<ValidatorAttribute>(true);
            if (attribute == null) return Enumerable.Empty<ModelValidator>();
            return new[] { new FluentValidationModelValidator(validatorProviders, (IValidator)Activator.CreateInstance(attribute.ValidatorType)) };
        }
    }

    internal class FluentValidationModelValidator : ModelValidator
    {
        private readonly IValidator _validator;

        public FluentValidationModelValidator(IEnumerable<ModelValidatorProvider> validatorProviders, IValidator validator) : base(validatorProviders)
        {
            _validator = validator;
        }

        public override IEnumerable<ModelValidationResult> Validate(ModelMetadata metadata, object container)
        {
            if (metadata.Model == null) return Enumerable.Empty<ModelValidationResult>();
            var result = _validator.Validate(new ValidationContext<object>(metadata.Model));
            return result.Errors.Select(x => new ModelValidationResult { MemberName = x.PropertyName, Message = x.ErrorMessage }).ToList();
        }
    }
}
