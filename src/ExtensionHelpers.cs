/*
 * Provides extension helpers. One joins FluentValidation failures into text, and two wrap Json.NET
 * so that stored JSON columns can be converted to and from model objects.
 */
namespace BrariLor.ConnectRepository
{
    using System.Text;

    using FluentValidation.Results;

    using Newtonsoft.Json;

    public static class ExtensionHelpers
    {
        public static string GetErrorMessages(this ValidationResult result)
        {
            var errorMessages = new StringBuilder();
            foreach (ValidationFailure error in result.Errors)
            {
                // Each failure becomes its own line. For example, a failure on Name with message
                // "is required" gives "Name : is required".
                errorMessages.AppendLine(string.Format("{0} : {1}", error.PropertyName, error.ErrorMessage));
            }
            return errorMessages.ToString();
        }

        // Serialization
        public static string ToJson(this object entity)
        {
            return JsonConvert.SerializeObject(entity);
        }

        public static T Deserialize<T>(this string jsonString)
        {
            // Returns default(T) when the JSON text is the literal null.
            return JsonConvert.DeserializeObject<T>(jsonString);
        }
    }
}
