using System.Globalization;

namespace DHI.ResultPresenter.ResultTocControl.Interface
{
    // One element of the network, by its id and, on a reach, its chainage.
    public class ElementId
    {
        public ElementId(string id, double chainage)
        {
            Id = id;
            Chainage = chainage;
        }

        public string Id { get; }

        public double Chainage { get; }
    }

    // One time series of a dataset: the dataset, the element and the quantity.
    public class TsDataId
    {
        public TsDataId(string dsId, TsItemType tsItemType, ElementId eId)
        {
            DsId = dsId;
            TsItemType = tsItemType;
            EId = eId;
        }

        public string DsId { get; }

        public TsItemType TsItemType { get; }

        public ElementId EId { get; }

        // The element in its layer: "GlobalNode:N1".
        public string ToFeatureId()
        {
            // Uses the enum name, not its number: "GlobalNode:N1". It must match the AddFeature
            // keys.
            return TsItemType.NetType.ToString() + ":" + EId.Id;
        }

        // The time series in its dataset: "GlobalReach:R1:12.5:Discharge".
        public string ToRepositoryId()
        {
            // The invariant culture keeps the key "12.5" under cultures that write "12,5", so keys
            // match across cultures.
            return ToFeatureId() + ":" + EId.Chainage.ToString(CultureInfo.InvariantCulture) + ":" + TsItemType.Q.Id;
        }
    }
}
