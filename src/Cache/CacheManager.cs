using Landanor.ClasesComunes.Cache;

namespace Landanor.ClasesComunes.Cache
{
    /// <summary>
    /// Holds one cache instance shared by the whole process.
    /// </summary>
    public class CacheManager
    {
        #region InstanciaSingleton
        private static InMemoryCache _memoryCache;
        private static readonly object _bloqueo = new object();
        public static InMemoryCache MemoryCache
        {
            get
            {
                // Created on first access, so the cache starts empty until something fills it.
                // The lock keeps two first readers from each creating an instance.
                lock (_bloqueo)
                {
                    if (_memoryCache == null)
                    {
                        _memoryCache = new InMemoryCache();
                    }
                }

                return _memoryCache;
            }
        }
        #endregion
    }
}
