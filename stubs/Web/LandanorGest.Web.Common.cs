// Stand-in for the LandanorGest web-common library: the base of the web application's cache and the
// types of the filtered cache entries.
using System;
using System.Web;

namespace LandanorGest.Web.Common.Cache
{
    /// <summary>
    /// Keeps objects in the ASP.NET cache (HttpRuntime.Cache, which HttpContext.Current.Cache
    /// returns) under their key.
    /// </summary>
    public class CacheBase
    {
        /// <summary>
        /// The object cached under key; else the loader's result, cached under key when not null.
        /// </summary>
        public T Get<T>(string key, Func<T> loader) where T : class
        {
            var cached = HttpRuntime.Cache[key] as T;
            if (cached != null)
                return cached;
            var loaded = loader();
            if (loaded != null)
                HttpRuntime.Cache.Insert(key, loaded);
            return loaded;
        }

        public void Remove(string key)
        {
            HttpRuntime.Cache.Remove(key);
        }
    }
}

namespace LandanorGest.Web.Common.Enums
{
    public enum TipoObjetoCacheShared
    {
        OficinasPorProcedencia
    }
}
