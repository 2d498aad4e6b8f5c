// Stand-in for DHI.Mike1D.Generic (DHI's package): a result quantity with its id and
// EUM quantity, with only the members that are called.
using DHI.Generic.MikeZero;

namespace DHI.Mike1D.Generic
{
    public class Quantity
    {
        public Quantity(string id, eumQuantity eumQuantity)
        {
            Id = id;
            EumQuantity = eumQuantity;
        }

        public string Id { get; }

        public eumQuantity EumQuantity { get; }
    }
}
