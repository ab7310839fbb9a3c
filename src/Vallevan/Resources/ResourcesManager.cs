using System.Resources;

namespace Vallevan.Resources
{
    /// <summary>
    /// Holds the one ResourceManager over the library's captions.
    /// </summary>
    public static class ResourcesManager
    {
        private static ResourceManager m_Instance = new ResourceManager("Vallevan.Resources.Resources", typeof(ResourcesManager).Assembly);

        public static ResourceManager Instance
        {
            get { return m_Instance; }
        }
    }
}
