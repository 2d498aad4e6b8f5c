/*
 * Keeps two in-memory tables, attributes by feature id and time series by repository id, and
 * serves itself as its own time series service. Adding under a key that already exists replaces
 * the earlier entry.
 */
using System.Collections.Generic;

using DHI.ResultPresenter.ResultDataService.Interface;
using DHI.Services;
using TimeSeries = DHI.Services.TimeSeries.TimeSeries<string, double>;

namespace DHI.ResultPresenter.ResultDataService
{
    // A dataset of network elements held in memory, as the host has loaded it.
    public class ResultDatasetVector : IResultDatasetVector, IDiscreteService<TimeSeries, string>
    {
        private readonly Dictionary<string, IDictionary<string, object>> _attributes = new Dictionary<string, IDictionary<string, object>>();
        private readonly Dictionary<string, TimeSeries> _timeSeries = new Dictionary<string, TimeSeries>();

        public IDiscreteService<TimeSeries, string> TsDataService
        {
            // The same object, so series added later are visible through it.
            get { return this; }
        }

        public void AddFeature(string featureId, IDictionary<string, object> attributes)
        {
            _attributes[featureId] = attributes;
        }

        public void AddTimeSeries(string repositoryId, TimeSeries timeSeries)
        {
            _timeSeries[repositoryId] = timeSeries;
        }

        public object GetAttribute(string featureId, string attribute)
        {
            IDictionary<string, object> attributes;
            object value;
            // Returns null both when the feature is unknown and when it lacks the attribute.
            if (_attributes.TryGetValue(featureId, out attributes) && attributes.TryGetValue(attribute, out value))
            {
                return value;
            }
            return null;
        }

        public TimeSeries Get(string repositoryId)
        {
            // Unlike GetAttribute, an unknown id throws KeyNotFoundException instead of giving
            // null.
            return _timeSeries[repositoryId];
        }
    }
}
