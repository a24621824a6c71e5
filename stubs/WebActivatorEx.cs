// Stand-in for the WebActivatorEx package, which the NuGet registry here does not serve.
// Only what SwaggerConfig uses: the PreApplicationStartMethod attribute, and the activation
// that calls each method it names before the application starts.
using System;
using System.Linq;
using System.Reflection;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class PreApplicationStartMethodAttribute : Attribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName)
        {
            Type = type;
            MethodName = methodName;
        }

        public Type Type { get; private set; }
        public string MethodName { get; private set; }
    }

    public static class ActivationManager
    {
        /// <summary>
        /// Invokes the static method named by every WebActivatorEx attribute in the loaded assemblies.
        /// </summary>
        public static void Run()
        {
            var attributes = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic)
                .SelectMany(a => a.GetCustomAttributes<PreApplicationStartMethodAttribute>());
            foreach (var attribute in attributes)
            {
                attribute.Type.GetMethod(attribute.MethodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            }
        }
    }
}
