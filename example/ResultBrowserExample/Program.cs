/*
 * Builds a small in-memory result dataset "ds1" with node N1, reach R1 and sub-area C1. Each
 * element gets an attribute record under its feature id and one or two series under their
 * repository ids. The dataset is registered through a TsContainerService in the service locator
 * before the control is fed, because the control is handed only TsDataId keys, which carry the
 * dataset id and not the values. A window then shows the chosen element, displayed first and then
 * moved to the chosen step, in the same order the tests use.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DHI.Generic.MikeZero;
using DHI.Mike1D.Generic;
using DHI.ResultPresenter.ResultBrowser;
using DHI.ResultPresenter.ResultDataService;
using DHI.ResultPresenter.ResultTocControl.Interface;
using DHI.Services;
using DHI.Services.TimeSeries;

namespace DHI.ResultPresenter.ResultBrowserExample
{
    // Does a host's part: fills dataset "ds1", registers it and shows one element at one step.
    // Usage: ResultBrowserExample.exe [N1|R1|C1] [step, from 1]
    public static class Program
    {
        /// <summary>
        /// Four steps, 15 minutes apart; every series below gives exactly four values, paired with
        /// these times by position.
        /// </summary>
        private static readonly DateTime[] _steps =
        {
            new DateTime(2026, 6, 1, 12, 0, 0), new DateTime(2026, 6, 1, 12, 15, 0),
            new DateTime(2026, 6, 1, 12, 30, 0), new DateTime(2026, 6, 1, 12, 45, 0)
        };

        /// <summary>
        /// Shared by AddSeries and Main, so every feature and series goes into this one dataset.
        /// </summary>
        private static readonly ResultDatasetVector _dataset = new ResultDatasetVector();

        /// <summary>
        /// Stores the series under its repository id and returns the id for the element's list; R1
        /// at chainage 12.5 with Discharge lands under "GlobalReach:R1:12.5:Discharge".
        /// </summary>
        private static TsDataId AddSeries(NetElementType netType, string id, double chainage,
            string quantity, eumItem item, params double?[] values)
        {
            Quantity q = new Quantity(quantity, new eumQuantity(item));
            TsDataId tsDataId = new TsDataId("ds1", new TsItemType(netType, TsItemSet.Group.Standard, q), new ElementId(id, chainage));
            _dataset.AddTimeSeries(tsDataId.ToRepositoryId(), new TimeSeries<string, double>(new TimeSeriesData<double>(_steps, values)));
            return tsDataId;
        }

        [STAThread]
        public static void Main(string[] args)
        {
            string element = args.Length > 0 ? args[0] : "N1";
            // int.Parse throws on a non-number; the step counts from 1, so 1 to 4 name the four
            // steps.
            int stepNo1 = args.Length > 1 ? int.Parse(args[1]) : 1;

            Dictionary<string, TsDataId[]> elements = new Dictionary<string, TsDataId[]>();
            // The key is the element type and id joined by a colon, the same string ToFeatureId
            // builds for N1's series, so its attributes and series line up.
            _dataset.AddFeature("GlobalNode:N1", new Dictionary<string, object>
            {
                { "ID", "N1" }, { "Type", "Manhole" }, { "Diameter", 1.2 }, { "GroundLevel", 12.5 }, { "BottomLevel", 8.75 }
            });
            elements["N1"] = new[]
            {
                AddSeries(NetElementType.GlobalNode, "N1", 0, "WaterLevel", eumItem.eumIWaterLevel, 9.1, 9.8, 10.4, 9.6),
                AddSeries(NetElementType.GlobalNode, "N1", 0, "WaterDepth", eumItem.eumIWaterDepth, 0.35, 1.05, 1.65, 0.85)
            };
            _dataset.AddFeature("GlobalReach:R1", new Dictionary<string, object>
            {
                { "Name", "R1" }, { "Type", "Circular pipe" }, { "Length", 48.3 }
            });
            elements["R1"] = new[]
            {
                AddSeries(NetElementType.GlobalReach, "R1", 12.5, "WaterLevel", eumItem.eumIWaterLevel, 9.0, 9.7, 10.3, 9.5),
                AddSeries(NetElementType.GlobalReach, "R1", 12.5, "Discharge", eumItem.eumIDischarge, 0.05, 0.42, 0.61, 0.3)
            };
            _dataset.AddFeature("GlobalSubArea:C1", new Dictionary<string, object>
            {
                { "ID", "C1" }, { "Area", 2500.0 }
            });
            elements["C1"] = new[]
            {
                AddSeries(NetElementType.GlobalSubArea, "C1", 0, "TotalRunOff", eumItem.eumIDischarge, 0.0, 0.08, 0.12, 0.04)
            };

            TsContainerService service = new TsContainerService();
            service.Add("ds1", _dataset);
            ServiceLocator.Register(service, "ResultDataService.TsContainerService");

            Application.EnableVisualStyles();
            ResultBrowserControl control = new ResultBrowserControl { Dock = DockStyle.Fill };
            Form form = new Form { Text = "ResultBrowser: " + element + ", step " + stepNo1, Width = 480, Height = 420 };
            form.Controls.Add(control);
            // An element argument other than N1, R1 or C1 is not a key of elements, so the lookup
            // throws KeyNotFoundException here.
            control.MapView_DisplayTsData(form, new NewTsPlotArgs(elements[element]));
            control.UpdateAnimationResult(new AnimateInfo(new AnimateAxes(_steps), stepNo1));
            // Blocks until the form is closed.
            Application.Run(form);
        }
    }
}
