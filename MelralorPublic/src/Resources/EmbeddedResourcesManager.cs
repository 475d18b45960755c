/*
 * Opens streams on resources embedded in an assembly that the caller supplies through a delegate,
 * so the lookup runs against whichever assembly the callback returns.
 */
using System.IO;
using System.Windows;
using System.Reflection;

namespace Melralor.Public.Resources
{
    public class EmbeddedResourcesManager
    {
        public delegate Assembly GetExecutingAssemblyDelegate();

        public Stream GetResourceStream(string path, GetExecutingAssemblyDelegate executingAssemblyDelegate)
        {
            return GetEmbeddedResourceStream(path, executingAssemblyDelegate);
        }

        public Stream GetEmbeddedResourceStream(string path, GetExecutingAssemblyDelegate executingAssemblyDelegate)
        {
            Assembly executingAssembly = executingAssemblyDelegate();

            Stream resourceStream = null;
            // A null assembly from the delegate yields a null stream rather than an exception.
            if (executingAssembly != null)
                resourceStream = executingAssembly.GetManifestResourceStream(path);

            return resourceStream;
        }
    }
}
