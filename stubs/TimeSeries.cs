// Stand-in for DHI.Services.TimeSeries (DHI's package): a time series with its data,
// and the minimum and maximum of double data, with only the members that are called.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DHI.Services.TimeSeries
{
    public class TimeSeriesData<TValue> where TValue : struct
    {
        public TimeSeriesData(IList<DateTime> dateTimes, IList<TValue?> values)
        {
            DateTimes = dateTimes;
            Values = values;
        }

        public IList<DateTime> DateTimes { get; }

        public IList<TValue?> Values { get; }
    }

    public static class TimeSeriesDataExtensions
    {
        // Over the values that are not null; null where there are none.
        public static double? Minimum(this TimeSeriesData<double> data)
        {
            return data.Values.Min();
        }

        public static double? Maximum(this TimeSeriesData<double> data)
        {
            return data.Values.Max();
        }
    }

    public class TimeSeries<TId, TValue> where TValue : struct
    {
        public TimeSeries(TimeSeriesData<TValue> data)
        {
            Data = data;
        }

        public TimeSeriesData<TValue> Data { get; }
    }
}
