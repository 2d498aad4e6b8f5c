// Stand-in for DHI.Services (DHI's package): the discrete service interface and the
// service locator, with only the members that the ResultBrowser control and its host call.
using System.Collections.Generic;

namespace DHI.Services
{
    public interface IDiscreteService<TEntity, TEntityId>
    {
        TEntity Get(TEntityId id);
    }

    public static class ServiceLocator
    {
        private static readonly Dictionary<string, object> _services = new Dictionary<string, object>();

        public static void Register(object service, string id)
        {
            _services[id] = service;
        }

        public static T Get<T>(string id)
        {
            return (T)_services[id];
        }
    }
}
