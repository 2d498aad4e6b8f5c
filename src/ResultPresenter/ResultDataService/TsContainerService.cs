/*
 * Maps dataset ids to open datasets: Add replaces a dataset already held under the same id, and
 * Get throws KeyNotFoundException for an id never added.
 */
using System.Collections.Generic;

using DHI.ResultPresenter.ResultDataService.Interface;
using DHI.Services;

namespace DHI.ResultPresenter.ResultDataService
{
    // The open datasets by id; a host registers it as "ResultDataService.TsContainerService".
    public class TsContainerService : IDiscreteService<IResultDataset, string>
    {
        private readonly Dictionary<string, IResultDataset> _datasets = new Dictionary<string, IResultDataset>();

        public void Add(string id, IResultDataset dataset)
        {
            _datasets[id] = dataset;
        }

        public IResultDataset Get(string id)
        {
            return _datasets[id];
        }
    }
}
