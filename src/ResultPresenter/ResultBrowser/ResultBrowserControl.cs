/*
 * Shows the attributes and result statistics of a selected network element in a four-column grid,
 * and refreshes the value column as an animation steps through time. MapView_DisplayTsData
 * rebuilds the grid from a list of series identifiers. It uses the first identifier to fetch the
 * dataset through the service locator and to choose the element kind, then adds an ID row,
 * attribute rows, a Time row and one row per series with its minimum and maximum. The dataset and
 * identifier list are kept in fields so that UpdateAnimationResult can later turn the step number
 * into a date and write it into the Time row. It also writes each series' value at that step into
 * the row whose caption getRelatedItemName gives. Value rows are found by caption text, so the
 * captions written at build time must equal those from getRelatedItemName and must be present in
 * CaptionList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

using DHI.ResultPresenter.ResultTocControl.Interface;
using DHI.ResultPresenter.ResultDataService.Interface;

using DHI.Services;
using DHI.Services.TimeSeries;
using TimeSeries = DHI.Services.TimeSeries.TimeSeries<string, double>;

using DHI.Generic.MikeZero;
using DHI.Mike1D.Generic;

namespace DHI.ResultPresenter.ResultBrowser
{
    public partial class ResultBrowserControl : UserControl
    {
        /// <summary>
        /// Alias of the designer grid, set on each display call. It stays null until the first
        /// MapView_DisplayTsData call, so methods that use it before then either check for null or
        /// fail inside their catch blocks.
        /// </summary>
        private DataGridView _dg;

        /// <summary>
        /// Dataset and identifier list from the latest display call, kept so that updateStepInfo
        /// can read each series again at a new animation step. The dataset is stored even when the
        /// lookup returned null.
        /// </summary>
        private IResultDatasetVector _tsDataSet;
        private IList<TsDataId> _tsDataIdList;

        /// <summary>
        /// One-based animation step number, so the value read for step 1 is Values[0].
        /// </summary>
        private int _StepNo1 = 1;
        private DateTime _dt;
        /// <summary>
        /// Set once the first animation date has been taken in UpdateAnimationResult, and never
        /// reset afterwards.
        /// </summary>
        private bool _dateTimeUpdated = false;

        /// <summary>
        /// Latest animation info. A display call replays it so a rebuilt grid immediately shows
        /// values for the current step; ClearDataGrid resets it to null.
        /// </summary>
        private AnimateInfo _aInfo = null;

        /// <summary>
        /// Captions of rows whose value cell updateValue may overwrite. Rows with any other
        /// caption, such as attribute rows, are never touched during animation. The list only
        /// grows: Extended quantity captions are appended as they are first displayed.
        /// </summary>
        private List<string> CaptionList = new List<string>();

        public ResultBrowserControl()
        {
            this.InitializeComponent();
            CaptionList.Clear();
            // Preloaded captions match the literal row names used by MapView_DisplayTsData and
            // getRelatedItemName, for example "Node Water Level" for a node water level series.
            CaptionList.Add("Node Water Level");
            CaptionList.Add("Node Depth");
            CaptionList.Add("Node Flood");

            CaptionList.Add("Water Level");
            CaptionList.Add("Depth");
            CaptionList.Add("Flood");
            CaptionList.Add("Discharge");
            CaptionList.Add("Flow velocity");
            CaptionList.Add("PUMP ACCELERATION/DECELERATION (MIN)");
            CaptionList.Add("Pump Discharge (m3/s)");    

            CaptionList.Add("NetRainfall");
            CaptionList.Add("TotalRunOff");

        }

        /// <summary>
        /// Rebuilds the grid for the series in e.TsData. The first identifier decides the dataset
        /// and which element branch runs, and all identifiers in the list are then added as value
        /// rows. Any exception is caught and discarded, leaving the grid with whatever rows were
        /// added before the failure.
        /// </summary>
        public void MapView_DisplayTsData(Object sender, NewTsPlotArgs e)
        {
            try
            {
                _dg = dataGridView;
                if (_dg == null)
                    return;

                // Rows are cleared before the argument checks, so an empty or null selection
                // leaves an empty grid.
                _dg.Rows.Clear();

                IList<TsDataId> lstTsDataId = e.TsData;
                if ((lstTsDataId == null) || (lstTsDataId.Count == 0))
                    return;

                TsDataId tsDataId = lstTsDataId[0];
                if (tsDataId == null)
                    return;

                string dsId = tsDataId.DsId;

                // The `as` cast yields null when the service returns a dataset that is not a
                // vector dataset; in that case no rows are added beyond the cleared grid.
                IResultDatasetVector tsDataSet = DHI.Services.ServiceLocator
                    .Get<IDiscreteService<IResultDataset, String>>("ResultDataService.TsContainerService")
                    .Get(dsId) as IResultDatasetVector;

                _tsDataSet = tsDataSet; _tsDataIdList = lstTsDataId;

                if (tsDataSet != null)
                {
                    if (tsDataId.TsItemType.NetType == NetElementType.GlobalNode)
                    {
                        // Object ID
                        string itemName = tsDataId.TsItemType.NetType.ToString() + " ID";
                        // Node and sub-area IDs come straight from the "ID" attribute. ToString
                        // here throws if the attribute is null, which the outer catch absorbs.
                        string objid = tsDataSet.GetAttribute(tsDataId.ToFeatureId(), "ID").ToString();
                        _dg.Rows.Add(new object[] { itemName, objid });

                        // Object Attributes
                        addItem(tsDataSet, tsDataId, "Type");
                        addItem(tsDataSet, tsDataId, "Diameter");
                        addItem(tsDataSet, tsDataId, "GroundLevel");
                        addItem(tsDataSet, tsDataId, "BottomLevel");
                        addItem(tsDataSet, tsDataId, "CriticalLevel");

                        // Time Info.
                        addTimeItem(tsDataSet, tsDataId);

                        // Only Extended, water level and depth series get a row for nodes; series
                        // of any other quantity are skipped. Extended rows are captioned "Node "
                        // plus the quantity id, the same form getRelatedItemName builds.
                        for (int i = 0; i < lstTsDataId.Count; i++)
                        {
                            TsDataId dstmp = lstTsDataId[i];
                            if (dstmp.TsItemType.TypeGroup == TsItemSet.Group.Extended)
                            {
                                string titemName = "Node " + dstmp.TsItemType.Q.Id;
                                addLevelItem(tsDataSet, dstmp, titemName);
                                // Registering the caption lets updateValue find this row later;
                                // without it the row would keep a blank value during animation.
                                if (!CaptionList.Contains(titemName))
                                    CaptionList.Add(titemName);
                            }
                            else if (dstmp.TsItemType.Q.EumQuantity.Item == eumItem.eumIWaterLevel)
                            {
                                addLevelItem(tsDataSet, dstmp, "Node Water Level");
                            }
                            else if (dstmp.TsItemType.Q.EumQuantity.Item == eumItem.eumIWaterDepth)
                            {
                                addLevelItem(tsDataSet, dstmp, "Node Depth");
                            }          
                        }
                    }
                    else if ((tsDataId.TsItemType.NetType == NetElementType.GlobalReach) ||
                        (tsDataId.TsItemType.NetType == NetElementType.GlobalPump) ||
                        (tsDataId.TsItemType.NetType == NetElementType.GlobalWeir) ||
                        (tsDataId.TsItemType.NetType == NetElementType.GlobalValve) ||
                        (tsDataId.TsItemType.NetType == NetElementType.GlobalOrifice)
                        )
                    {
                        // Object ID
                        string itemName = tsDataId.TsItemType.NetType.ToString() + " ID";
                        // Reach-like elements are identified by name plus chainage rounded to
                        // three decimals, for example a chainage of 12.3456 gives "Pipe1, 12.346"
                        // for a name of "Pipe1".
                        string objid = getItem(tsDataSet, tsDataId, "Name") + ", " +
                                formatFloatValue(tsDataId.EId.Chainage.ToString()); 
                        _dg.Rows.Add(new object[] { itemName, objid });

                        // Object Attributes
                        addItem(tsDataSet, tsDataId, "Type");
                        addItem(tsDataSet, tsDataId, "UpLevel");
                        addItem(tsDataSet, tsDataId, "DownLevel");
                        addItem(tsDataSet, tsDataId, "Length");
                        addItem(tsDataSet, tsDataId, "Diameter");
                        addItem(tsDataSet, tsDataId, "GroundLevel");
                        addItem(tsDataSet, tsDataId, "CrsID");
                        addItem(tsDataSet, tsDataId, "TopoID");

                        // Time Info.
                        addTimeItem(tsDataSet, tsDataId);

                        // Quantities not matched by the named cases fall to the final else, which
                        // captions the row with the quantity id and registers it. Undefined
                        // quantities get a row only for pumps, and that caption is not added to
                        // CaptionList here.
                        for (int i = 0; i < lstTsDataId.Count; i++)
                        {
                            TsDataId dstmp = lstTsDataId[i];
                            if (dstmp.TsItemType.TypeGroup == TsItemSet.Group.Extended)
                            {
                                string titemName = dstmp.TsItemType.Q.Id;
                                addLevelItem(tsDataSet, dstmp, titemName);
                                if (!CaptionList.Contains(titemName))
                                    CaptionList.Add(titemName);
                            }
                            else if (dstmp.TsItemType.Q.EumQuantity.Item == eumItem.eumIWaterLevel) // Quantity = "Water Level"
                            {
                                addLevelItem(tsDataSet, dstmp, "Water Level");
                            }
                            else if (dstmp.TsItemType.Q.EumQuantity.Item == eumItem.eumIDischarge) // Quantity = "Discharge"
                            {
                                addLevelItem(tsDataSet, dstmp, "Discharge");
                            }
                            else if (dstmp.TsItemType.Q.EumQuantity.Item == eumItem.eumIFlowVelocity) // Quantity = "Flow velocity" -- "FlowVelocity"
                            {
                                addLevelItem(tsDataSet, dstmp, "Flow velocity");
                            }
                            else if (dstmp.TsItemType.Q.EumQuantity.Item == eumItem.eumIItemUndefined) // 999 == None
                            {
                                // should be "GlobalPump" type, and "Pump Discharge (m3/s)" attribute
                                if (dstmp.TsItemType.NetType == NetElementType.GlobalPump)
                                {
                                    string titemName = dstmp.TsItemType.Q.Id;
                                    addLevelItem(tsDataSet, dstmp, titemName);
                                }
                            }
                            else
                            {
                                string titemName = dstmp.TsItemType.Q.Id;
                                addLevelItem(tsDataSet, dstmp, titemName);
                                if (!CaptionList.Contains(titemName))
                                    CaptionList.Add(titemName);
                            }
                        }
                    }
                    else if (tsDataId.TsItemType.NetType == NetElementType.GlobalSubArea)
                    {
                        // Object ID
                        string itemName = tsDataId.TsItemType.NetType.ToString() + " ID";
                        // Sub-areas show only Area and Centroid as attributes, and every series
                        // row uses the quantity id as its caption.
                        string objid =  tsDataSet.GetAttribute(tsDataId.ToFeatureId(), "ID").ToString();
                        _dg.Rows.Add(new object[] { itemName, objid });

                        // Object Attributes
                        addItem(tsDataSet, tsDataId, "Area");
                        addItem(tsDataSet, tsDataId, "Centroid");
                        // Time Info.
                        addTimeItem(tsDataSet, tsDataId);

                        for (int i = 0; i < lstTsDataId.Count; i++)
                        {
                            TsDataId dstmp = lstTsDataId[i];
                            if (dstmp.TsItemType.TypeGroup == TsItemSet.Group.Extended)
                            {
                                string titemName = dstmp.TsItemType.Q.Id;
                                addLevelItem(tsDataSet, dstmp, titemName);
                                if (!CaptionList.Contains(titemName))
                                    CaptionList.Add(titemName);
                            }
                            else
                            {
                                string titemName = dstmp.TsItemType.NetType.ToString() + " " + dstmp.TsItemType.Q.Id.ToString();
                                titemName = dstmp.TsItemType.Q.Id.ToString();
                                addLevelItem(tsDataSet, dstmp, titemName);
                            }
                        }
                    }

                    // Update dynamic results
                    if (_aInfo != null)
                    {
                        // Replays the last known animation step so the newly built rows show
                        // values for that step instead of staying blank.
                        UpdateAnimationResult(_aInfo);
                    }
                }
            }
            catch (System.Exception ex)
            {
                string msg = ex.Message;
            }
        }

        // return a formatted float value string result
        private string formatFloatValue(string s)
        {
            if (string.IsNullOrEmpty(s))
                return s;

            try
            {
                double v = 0;
                bool isnumeric = double.TryParse(s, out v);
                if (isnumeric)
                {
                    double d = Convert.ToDouble(s);
                    // Formatting with "0.000" and parsing back both use the current culture, so
                    // the round trip stays consistent and yields a double rounded to three places.
                    d = double.Parse(d.ToString("0.000"));
                    s = d.ToString();
                }

                return s;
            }
            catch
            {
                return s;
            }
        }

        /// <summary>
        /// Returns an attribute as text, or an empty string when the attribute is null or its text
        /// contains "Infinity" or "NaN".
        /// </summary>
        private string getItem(IResultDatasetVector tsDataSet, TsDataId tsDataId, string attribute)
        {
            object name = tsDataSet.GetAttribute(tsDataId.ToFeatureId(), attribute);
            if (name != null)
            {
                string nn = name.ToString();
                if (nn != null)
                {
                    if (nn.Contains("Infinity") || nn.Contains("NaN"))
                        nn = string.Empty;
                    return nn;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Adds one attribute row named after the attribute, with Minimum and Maximum left empty. A
        /// null attribute adds no row, while infinite or NaN values add the row with an empty
        /// value.
        /// </summary>
        private void addItem(IResultDatasetVector tsDataSet, TsDataId tsDataId, string attribute)
        {
            string itemName = attribute;
            object obj = tsDataSet.GetAttribute(tsDataId.ToFeatureId(), attribute);
            if (obj != null)
            {
                string value = obj.ToString();
                if (value != null)
                {
                    // The upper-case "INF" check also blanks any value whose text contains those
                    // letters in any case.
                    if (value.Contains("Infinity") || value.Contains("NaN") || value.ToUpper().Contains("INF"))
                        value = string.Empty;

                    value = formatFloatValue(value);

                    _dg.Rows.Add(new object[] { itemName, value});
                }
            }
         }

        // Time Item: date & animation timesteps
        private void addTimeItem(IResultDatasetVector tsDataSet, TsDataId tsDataId)
        {
            // A null series from the service makes the Data access throw, which propagates to the
            // caller's catch.
            TimeSeries ts = tsDataSet.TsDataService.Get(tsDataId.ToRepositoryId());

            string dtime = string.Empty;
            if (ts.Data.DateTimes.Count > 0)
            {
                DateTime dt0 = ts.Data.DateTimes[0];
                dtime = dt0.ToString();
            }

            _dg.Rows.Add(new object[] { "Time", "" });
        }

        /// <summary>
        /// Adds a series row with the caption given, an empty value cell for updateValue to fill
        /// per step, and the series minimum and maximum. Null entries are skipped, so values {3,
        /// null, 1, 2} give a minimum of 1 and a maximum of 3.
        /// </summary>
        private void addLevelItem(IResultDatasetVector tsDataSet, TsDataId tsDataId, string property)
        {
            TimeSeries ts = tsDataSet.TsDataService.Get(tsDataId.ToRepositoryId());

            string value = "0";
            string minStr = string.Empty;
            string maxStr = string.Empty;

            // An empty series leaves Minimum and Maximum blank.
            if (ts.Data.Values.Count > 0)
            {
                double? vtmp = ts.Data.Values[0];
                value = vtmp.ToString();

                double? minimumValue = ts.Data.Minimum();
                // Minimum() and Maximum() only decide whether a bound exists; the bound shown is
                // taken from the sorted non-null values.
                if (minimumValue.HasValue)
                {
                    double? v = ts.Data.Values.Where(x => x.HasValue).OrderBy(x => x.Value).First();
                    double min = v.Value;
                    minStr = min.ToString();
                }
                double? maximumValue = ts.Data.Maximum();
                if (maximumValue.HasValue)
                {
                    double? v = ts.Data.Values.Where(x => x.HasValue).OrderBy(x => x.Value).Last();
                    double max = v.Value;
                    maxStr = max.ToString();
                }
            }

            value = formatFloatValue(value);
            minStr = formatFloatValue(minStr);
            maxStr = formatFloatValue(maxStr);

            _dg.Rows.Add(new object[] { property, "", minStr, maxStr });
        }

        /// <summary>
        /// Writes the time into the value cell of the first row captioned "Time" in any letter case
        /// and colours it blue to mark it as dynamic. Nothing changes if no such row exists, and a
        /// null caption cell throws inside the catch.
        /// </summary>
        private void updateTime(string time)
        {
            try
            {
                int r = -1;
                for (int v = 0; v < _dg.Rows.Count; v++)
                {
                    object obj = _dg.Rows[v].Cells[0].Value;
                    if (obj.ToString().ToUpper() == "TIME")
                    {
                        r = v;
                        break;
                    }
                }

                if (r != -1)
                {
                    _dg.Rows[r].Cells[1].Style.ForeColor = Color.Blue;
                    _dg.Rows[r].Cells[1].Value = time;
                }
            }
            catch (System.Exception e)
            {
                string str = e.Message;
            }
        }

        /// <summary>
        /// Blanks the value cell of every row after the "Time" row. When no Time row exists, r
        /// stays 0, so clearing starts at the second row. The argument is not read.
        /// </summary>
        private void updateMinMaxValue(string v)
        {
            try
            {
                int r = 0;
                for (int i = 0; i < _dg.Rows.Count; i++)
                {
                    string nn = _dg.Rows[i].Cells[0].Value.ToString();
                    if (nn == "Time")
                    {
                        r = i;
                        break;
                    }
                }

                for (int i = (r + 1); i < _dg.Rows.Count; i++)
                {
                     _dg.Rows[i].Cells[1].Value = "";
                }
                
            }
            catch (System.Exception e2)
            {
                string str = e2.Message;
            }
        }

        /// <summary>
        /// Writes a formatted value into the first row whose caption equals the name, but only when
        /// that caption is registered in CaptionList. An empty or unknown name matches no row, so
        /// the call then does nothing.
        /// </summary>
        private void updateValue(string name, string v)
        {
            try
            {
                int r = -1;
                for (int i = 0; i < _dg.Rows.Count; i++)
                {
                    string nn = _dg.Rows[i].Cells[0].Value.ToString();
                    if (CaptionList.Contains(nn) && (nn == name))
                    {
                        r = i;
                        break;
                    }
                }

                if (r != -1)
                {
                    _dg.Rows[r].Cells[1].Style.ForeColor = Color.Blue;
                    v = formatFloatValue(v); // get double formatted value
                    _dg.Rows[r].Cells[1].Value = v;
                }
            }
            catch (System.Exception e)
            {
                string str = e.Message;
            }
        }

        /// <summary>
        /// Forgets the animation info so later display calls do not replay a stale step, and
        /// empties the grid if it has been created.
        /// </summary>
        public void ClearDataGrid()
        {
            _aInfo = null;
            if (_dg != null) _dg.Rows.Clear();
        }

        public void UpdateAnimationState(AnimateState newState)
        {
            try
            {
                if (!_dateTimeUpdated)
                    return;
            }
            catch (System.Exception e)
            {
                string str = e.Message;
            }
        }

        /// <summary>
        /// Stores the animation info before the null checks, so passing null also stops later
        /// display calls from replaying a step. The one-based step number is converted to a date
        /// through the axes, and then the Time row and value rows are refreshed.
        /// </summary>
        public void UpdateAnimationResult(AnimateInfo aInfo)
        {
            try
            {
                _aInfo = aInfo;
                if (aInfo == null) return;
                if (aInfo.Axes == null) return;                  
                DateTime dt = aInfo.Axes.GetBaseStepDatetime(aInfo.StepNo1);
                _dt = dt;
                _dateTimeUpdated = true;
                
                _StepNo1 = aInfo.StepNo1;
               updateStepInfo();
            }
            catch (System.Exception e)
            {
                string str = e.Message;
            }
        }

        /// <summary>
        /// For each stored series, reads the value at the current one-based step. Series shorter
        /// than the step are skipped and keep their previous cell value, for example a 10-value
        /// series at step 11.
        /// </summary>
        private void updateStepInfo()
        {
            // Time Info.
            updateTime(_dt.ToString());

            if (_tsDataSet != null && _tsDataIdList != null && _tsDataIdList.Count > 0)
            {
                for (int idx = 0; idx < _tsDataIdList.Count; idx++)
                {
                    // Fetches each series from the service again on every step rather than using a
                    // cached copy.
                    TimeSeries ts = _tsDataSet.TsDataService.Get(_tsDataIdList[idx].ToRepositoryId());
                    string value = "0";
                    if ((ts.Data != null) && (ts.Data.Values.Count > (_StepNo1 - 1)))
                    {
                        value = ts.Data.Values[_StepNo1 - 1].ToString();

                        // Level Info.
                        string itemName = getRelatedItemName(_tsDataIdList[idx]);
                        updateValue(itemName, value);
                    }
                }
            }
        }
        
        /// <summary>
        /// Maps a series identifier to the caption its row was given in MapView_DisplayTsData,
        /// branch for branch. Any change to captions there must be mirrored here, or updateValue
        /// will no longer find the row. Identifiers matching no branch give an empty string.
        /// </summary>
        private string getRelatedItemName(TsDataId tsDataId)
        {
            string itemname = string.Empty;
            if (tsDataId.TsItemType.NetType == NetElementType.GlobalNode)
            {
                if (tsDataId.TsItemType.TypeGroup == TsItemSet.Group.Extended)
                {
                    itemname = "Node " + tsDataId.TsItemType.Q.Id;
                }
                else if (tsDataId.TsItemType.Q.EumQuantity.Item == eumItem.eumIWaterLevel)
                {
                    itemname = "Node Water Level";
                }
                else if (tsDataId.TsItemType.Q.EumQuantity.Item == eumItem.eumIWaterDepth)
                {
                    itemname = "Node Depth";
                }          
            }
            else if ((tsDataId.TsItemType.NetType == NetElementType.GlobalReach) ||
                (tsDataId.TsItemType.NetType == NetElementType.GlobalPump) ||
                (tsDataId.TsItemType.NetType == NetElementType.GlobalWeir) ||
                (tsDataId.TsItemType.NetType == NetElementType.GlobalValve) ||
                (tsDataId.TsItemType.NetType == NetElementType.GlobalOrifice)
                )
            {
                if (tsDataId.TsItemType.TypeGroup == TsItemSet.Group.Extended)
                {
                    itemname = tsDataId.TsItemType.Q.Id;
                }
                else if (tsDataId.TsItemType.Q.EumQuantity.Item == eumItem.eumIWaterLevel) // Quantity = "Water Level"
                {
                    itemname = "Water Level";
                }
                else if (tsDataId.TsItemType.Q.EumQuantity.Item == eumItem.eumIDischarge) // Quantity = "Discharge"
                {
                    itemname = "Discharge";
                }
                else if (tsDataId.TsItemType.Q.EumQuantity.Item == eumItem.eumIFlowVelocity) // Quantity = "Flow velocity" -- "FlowVelocity"
                {
                    itemname = "Flow velocity";
                }
                else if (tsDataId.TsItemType.Q.EumQuantity.Item == eumItem.eumIItemUndefined) // 999 == None
                {
                    // should be "GlobalPump" type, "Pump Discharge (m3/s)" attribute
                    if (tsDataId.TsItemType.NetType == NetElementType.GlobalPump)
                    {
                        itemname = tsDataId.TsItemType.Q.Id;
                    }
                }
                else
                {
                    itemname = tsDataId.TsItemType.Q.Id;
                }
            }
            else if (tsDataId.TsItemType.NetType == NetElementType.GlobalSubArea)
            {
                if (tsDataId.TsItemType.TypeGroup == TsItemSet.Group.Extended)
                {
                    itemname = tsDataId.TsItemType.Q.Id;
                }
                else
                {
                    // Sub-area rows use the quantity id in both branches, matching how their rows
                    // are captioned at build time.
                    itemname = tsDataId.TsItemType.Q.Id.ToString();
                }
            }

            return itemname;
        }
    }
}
