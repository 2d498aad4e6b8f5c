using DHI.Services;
using DHI.Services.TimeSeries;

namespace DHI.ResultPresenter.ResultDataService.Interface
{
    // An open result dataset.
    public interface IResultDataset
    {
    }

    // A dataset of network elements: their attributes by feature id and their time series by repository id.
    public interface IResultDatasetVector : IResultDataset
    {
        // null where the feature lacks the attribute.
        object GetAttribute(string featureId, string attribute);

        /// <summary>
        /// Series keyed by TsDataId.ToRepositoryId, such as "GlobalReach:R1:12.5:Discharge".
        /// </summary>
        IDiscreteService<TimeSeries<string, double>, string> TsDataService { get; }
    }
}
