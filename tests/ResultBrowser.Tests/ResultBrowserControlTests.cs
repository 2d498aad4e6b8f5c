/*
 * Drives a ResultBrowserControl directly and reads its grid back as text. Each test fills a fresh
 * in-memory dataset, hands the control one element's series ids and may set a step. The expected
 * rows show the layout: attribute rows headed by the element type and ID, then a Time row, then
 * one row per shown series. Each series row holds its label, the value at the current step, the
 * minimum and the maximum. xUnit builds a new instance per test, while the static service locator
 * registration is overwritten each time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using DHI.Generic.MikeZero;
using DHI.Mike1D.Generic;
using DHI.ResultPresenter.ResultBrowser;
using DHI.ResultPresenter.ResultDataService;
using DHI.ResultPresenter.ResultTocControl.Interface;
using DHI.Services;
using DHI.Services.TimeSeries;
using Xunit;

namespace DHI.ResultPresenter.ResultBrowser.Tests
{
    public class ResultBrowserControlTests
    {
        /// <summary>
        /// Three steps an hour apart; every series below gives three values, matched to these by
        /// position.
        /// </summary>
        private static readonly DateTime[] Steps =
        {
            new DateTime(2026, 1, 1, 0, 0, 0), new DateTime(2026, 1, 1, 1, 0, 0), new DateTime(2026, 1, 1, 2, 0, 0)
        };

        private readonly ResultDatasetVector _dataset = new ResultDatasetVector();
        private readonly ResultBrowserControl _control = new ResultBrowserControl();

        public ResultBrowserControlTests()
        {
            // Fixes number and date formatting so expected strings such as "7.25" and
            // Steps[1].ToString() are written in the same format as the grid under test.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            TsContainerService service = new TsContainerService();
            service.Add("ds1", _dataset);
            // Replaces whatever an earlier test registered under this name, pointing it at this
            // test's dataset.
            ServiceLocator.Register(service, "ResultDataService.TsContainerService");
        }

        /// <summary>
        /// nameValues alternates name and value; names must be strings, and an odd count throws at
        /// i + 1. The key joins type and id with a colon, as ToFeatureId does.
        /// </summary>
        private void AddFeature(NetElementType netType, string id, params object[] nameValues)
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>();
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                attributes[(string)nameValues[i]] = nameValues[i + 1];
            }
            _dataset.AddFeature(netType + ":" + id, attributes);
        }

        private TsDataId AddSeries(NetElementType netType, string id, double chainage, TsItemSet.Group group,
            string quantity, eumItem item, params double?[] values)
        {
            TsItemType itemType = new TsItemType(netType, group, new Quantity(quantity, new eumQuantity(item)));
            TsDataId tsDataId = new TsDataId("ds1", itemType, new ElementId(id, chainage));
            TimeSeriesData<double> data = new TimeSeriesData<double>(Steps, values);
            _dataset.AddTimeSeries(tsDataId.ToRepositoryId(), new TimeSeries<string, double>(data));
            return tsDataId;
        }

        /// <summary>
        /// Four series of R1 at chainage 12.5: the standard series with an undefined quantity is
        /// expected to be left out, while the extended Filling series, also undefined, is expected
        /// to show.
        /// </summary>
        private TsDataId[] AddReach()
        {
            AddFeature(NetElementType.GlobalReach, "R1", "Name", "R1", "Type", "Pipe", "Length", 25.0, "CrsID", "Circ1");
            return new[]
            {
                AddSeries(NetElementType.GlobalReach, "R1", 12.5, TsItemSet.Group.Standard, "WaterLevel", eumItem.eumIWaterLevel, 6.0, 7.25, 6.5),
                AddSeries(NetElementType.GlobalReach, "R1", 12.5, TsItemSet.Group.Standard, "Discharge", eumItem.eumIDischarge, 0.1, 0.4, 0.2),
                AddSeries(NetElementType.GlobalReach, "R1", 12.5, TsItemSet.Group.Extended, "Filling", eumItem.eumIItemUndefined, 0.5, 0.75, 0.6),
                AddSeries(NetElementType.GlobalReach, "R1", 12.5, TsItemSet.Group.Standard, "Undefined", eumItem.eumIItemUndefined, 1.0, 2.0, 3.0)
            };
        }

        /// <summary>
        /// The diameter is an object so a test can pass double.NaN; GroundLevel 10.12345 is
        /// expected to read "10.123".
        /// </summary>
        private TsDataId[] AddNode(object diameter)
        {
            AddFeature(NetElementType.GlobalNode, "N1", "ID", "N1", "Type", "Manhole", "Diameter", diameter,
                "GroundLevel", 10.12345, "BottomLevel", 5.0);
            return new[]
            {
                AddSeries(NetElementType.GlobalNode, "N1", 0, TsItemSet.Group.Standard, "WaterLevel", eumItem.eumIWaterLevel, 6.0, 7.5, 6.5),
                AddSeries(NetElementType.GlobalNode, "N1", 0, TsItemSet.Group.Standard, "WaterDepth", eumItem.eumIWaterDepth, 1.0, 2.5, 1.5)
            };
        }

        private void Display(params TsDataId[] tsData)
        {
            _control.MapView_DisplayTsData(this, new NewTsPlotArgs(tsData));
        }

        private void Animate(int stepNo1)
        {
            _control.UpdateAnimationResult(new AnimateInfo(new AnimateAxes(Steps), stepNo1));
        }

        /// <summary>
        /// Convert.ToString turns a null cell into "", so empty cells compare as empty strings.
        /// </summary>
        private string[][] Rows()
        {
            return _control.dataGridView.Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray())
                .ToArray();
        }

        [Fact]
        public void DisplayNodeShowsAttributesTimeAndLevels()
        {
            Display(AddNode(1.0));

            // Water level 6.0, 7.5, 6.5 gives minimum 6 and maximum 7.5; the current-value column
            // stays empty because no step is set.
            Assert.Equal(new[]
            {
                new[] { "GlobalNode ID", "N1", "", "" },
                new[] { "Type", "Manhole", "", "" },
                new[] { "Diameter", "1", "", "" },
                new[] { "GroundLevel", "10.123", "", "" },
                new[] { "BottomLevel", "5", "", "" },
                new[] { "Time", "", "", "" },
                new[] { "Node Water Level", "", "6", "7.5" },
                new[] { "Node Depth", "", "1", "2.5" }
            }, Rows());
        }

        [Fact]
        public void DisplayReachShowsNameWithChainageAndItsQuantities()
        {
            Display(AddReach());

            // The reach shows its name with the chainage, "R1, 12.5", and only three of its four
            // series.
            Assert.Equal(new[]
            {
                new[] { "GlobalReach ID", "R1, 12.5", "", "" },
                new[] { "Type", "Pipe", "", "" },
                new[] { "Length", "25", "", "" },
                new[] { "CrsID", "Circ1", "", "" },
                new[] { "Time", "", "", "" },
                new[] { "Water Level", "", "6", "7.25" },
                new[] { "Discharge", "", "0.1", "0.4" },
                new[] { "Filling", "", "0.5", "0.75" }
            }, Rows());
        }

        [Fact]
        public void MissingValueKeepsItsRowAndTheRowsAfterIt()
        {
            AddFeature(NetElementType.GlobalNode, "N1", "ID", "N1");
            Display(AddSeries(NetElementType.GlobalNode, "N1", 0, TsItemSet.Group.Standard, "WaterLevel", eumItem.eumIWaterLevel, 6.0, null, 6.5),
                AddSeries(NetElementType.GlobalNode, "N1", 0, TsItemSet.Group.Standard, "WaterDepth", eumItem.eumIWaterDepth, 1.0, 2.5, 1.5));

            // Skip(2) drops the ID and Time rows; the null value is passed over, giving a range of
            // 6 to 6.5, and the depth row still follows.
            Assert.Equal(new[]
            {
                new[] { "Node Water Level", "", "6", "6.5" },
                new[] { "Node Depth", "", "1", "2.5" }
            }, Rows().Skip(2));
        }

        [Fact]
        public void UndefinedQuantityShowsOnAPumpOnly()
        {
            AddFeature(NetElementType.GlobalPump, "P1", "Name", "P1");
            Display(AddSeries(NetElementType.GlobalPump, "P1", 0, TsItemSet.Group.Standard, "Pump Discharge (m3/s)", eumItem.eumIItemUndefined, 0.0, 0.3, 0.1));
            Animate(2);

            // Step 2 takes the second value, 0.3, as current; minimum 0 and maximum 0.3 come from
            // 0.0, 0.3, 0.1.
            Assert.Equal(new[] { "Pump Discharge (m3/s)", "0.3", "0", "0.3" }, Rows().Last());
        }

        [Fact]
        public void DisplaySubAreaShowsAreaAndRunOff()
        {
            AddFeature(NetElementType.GlobalSubArea, "C1", "ID", "C1", "Area", 1500.0, "Centroid", "(3, 4)");
            Display(AddSeries(NetElementType.GlobalSubArea, "C1", 0, TsItemSet.Group.Standard, "TotalRunOff", eumItem.eumIDischarge, 0.0, 0.02, 0.01));

            // A string attribute such as the centroid is shown as given, and 1500.0 reads "1500".
            Assert.Equal(new[]
            {
                new[] { "GlobalSubArea ID", "C1", "", "" },
                new[] { "Area", "1500", "", "" },
                new[] { "Centroid", "(3, 4)", "", "" },
                new[] { "Time", "", "", "" },
                new[] { "TotalRunOff", "", "0", "0.02" }
            }, Rows());
        }

        [Fact]
        public void AnimationWritesTimeAndValuesOfTheStep()
        {
            Display(AddReach());
            Animate(2);

            string[][] rows = Rows();
            // The reach has four attribute rows, so Time is row 4 and the series start at row 5.
            Assert.Equal(new[] { "Time", Steps[1].ToString() }, rows[4].Take(2));
            Assert.Equal(new[] { "7.25", "0.4", "0.75" }, rows.Skip(5).Select(r => r[1]));

            Display(AddNode(1.0));

            // The step survives the new selection: after the node's five attribute rows come Time
            // and its second values 7.5 and 2.5.
            Assert.Equal(new[] { Steps[1].ToString(), "7.5", "2.5" }, Rows().Skip(5).Select(r => r[1]));
        }

        [Fact]
        public void ClearEmptiesTheGridAndForgetsTheStep()
        {
            TsDataId[] node = AddNode(1.0);
            Display(node);
            Animate(3);
            _control.ClearDataGrid();

            Assert.Empty(Rows());

            Display(node);

            // The Time row and the node's series show an empty current column, so the clear also
            // dropped step 3.
            Assert.All(Rows().Skip(5), r => Assert.Equal("", r[1]));
        }

        [Fact]
        public void EmptySelectionLeavesTheGridEmpty()
        {
            Display(AddNode(1.0));
            // An empty id list replaces the node's rows with none.
            Display();

            Assert.Empty(Rows());
        }

        [Fact]
        public void NotANumberAttributeShowsEmpty()
        {
            Display(AddNode(double.NaN));

            // Row 2 is Diameter, and NaN is expected to show as an empty cell.
            Assert.Equal(new[] { "Diameter", "" }, Rows()[2].Take(2));
        }
    }
}
