// Stand-in for DHI.Generic.MikeZero (DHI.EUM, DHI's package): the EUM items and quantity
// that the ResultBrowser control compares, with only the members that are called.
namespace DHI.Generic.MikeZero
{
    public enum eumItem
    {
        eumIWaterLevel,
        eumIWaterDepth,
        eumIDischarge,
        eumIFlowVelocity,
        eumIItemUndefined = 999
    }

    public class eumQuantity
    {
        public eumQuantity(eumItem item)
        {
            Item = item;
        }

        public eumItem Item { get; }
    }
}
