/*
 * Builds one shared ResourceManager for the Labels resources embedded in this assembly and looks
 * label strings up through it. It is created on first use, and every later call reuses it.
 */
using System.Resources;
using System.Reflection;

namespace FileSystems.Resources
{
	internal class  ResourceFactory
	{
        static private ResourceManager _rm;

        private ResourceFactory()
		{
		}

        static public ResourceManager ResourceManager
        {
            get
            {
                if (_rm == null)
                {
                    // The null check is repeated inside the lock, so two threads that both saw
                    // null still create only one manager.
                    lock(typeof(ResourceFactory))
                    {
                        if (_rm == null)
                        {
                            string rootNamespace = typeof(ResourceFactory).Namespace;
                            // The base name comes from this class's namespace, giving
                            // "FileSystems.Resources.Labels", so the resource file must sit under
                            // that name.
                            _rm = new ResourceManager(rootNamespace + ".Labels",Assembly.GetExecutingAssembly());
                        }
                    }
                }
                return _rm;
            }
        }
        static public string GetLabel(string resourceID)
        {
            // ResourceManager.GetString returns null when no resource has this ID.
            return ResourceManager.GetString(resourceID);
        }
    }
}
