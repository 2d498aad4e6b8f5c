/*
 * Names the kind of a time series: TsItemType bundles the element type, the standard or extended
 * group and the result quantity.
 */
using DHI.Mike1D.Generic;

namespace DHI.ResultPresenter.ResultTocControl.Interface
{
    /// <summary>
    /// A member's name is the prefix of every feature and repository id, as in "GlobalNode:N1", so
    /// renaming one changes those keys.
    /// </summary>
    public enum NetElementType
    {
        GlobalNode,
        GlobalReach,
        GlobalPump,
        GlobalWeir,
        GlobalValve,
        GlobalOrifice,
        GlobalSubArea
    }

    public class TsItemSet
    {
        public enum Group
        {
            Standard,
            Extended
        }
    }

    // The kind of a time series: the element type, its group and the result quantity.
    public class TsItemType
    {
        public TsItemType(NetElementType netType, TsItemSet.Group typeGroup, Quantity q)
        {
            NetType = netType;
            TypeGroup = typeGroup;
            Q = q;
        }

        public NetElementType NetType { get; }

        public TsItemSet.Group TypeGroup { get; }

        public Quantity Q { get; }
    }
}
