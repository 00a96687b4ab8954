namespace ralroRex.Helpers
{
    /// <summary>
    /// RalroRex.Extensions.ObjectExtensions.InvokeGenericMethodWithReflection as an extension
    /// method, the form JsonContextConverter calls it in (this.InvokeGenericMethodWithReflection...).
    /// </summary>
    public static class ReflectionExtensions
    {
        /// <summary>
        /// Calls objectContainingTargetMethod.genericMethodBeingInvoked&lt;typeUsedByGenericMethod&gt;
        /// on objectInvokedOn with parameters; the type names are resolved by TypesFactory.
        /// </summary>
        public static T InvokeGenericMethodWithReflection<T>(this object objectInvokedOn, string objectContainingTargetMethod, string genericMethodBeingInvoked, string typeUsedByGenericMethod, object[] parameters)
        {
            return RalroRex.Extensions.ObjectExtensions.InvokeGenericMethodWithReflection<T>(objectInvokedOn, objectContainingTargetMethod, genericMethodBeingInvoked, typeUsedByGenericMethod, parameters);
        }
    }
}
