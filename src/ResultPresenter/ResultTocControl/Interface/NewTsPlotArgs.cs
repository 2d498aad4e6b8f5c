using System;
using System.Collections.Generic;

namespace DHI.ResultPresenter.ResultTocControl.Interface
{
    // The time series of the element picked on the map, handed to a view that shows them.
    public class NewTsPlotArgs : EventArgs
    {
        public NewTsPlotArgs(IList<TsDataId> tsData)
        {
            TsData = tsData;
        }

        /// <summary>
        /// The first entry decides the element shown and the dataset read.
        /// </summary>
        public IList<TsDataId> TsData { get; }
    }
}
