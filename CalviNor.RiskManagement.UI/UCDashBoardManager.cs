/*
 * Keeps an ordered list of dashboard panels, one per area at risk, refreshes their risk gauges on
 * a timer, and saves or restores the set as XML. Every add, remove or move changes the list and
 * then raises UCDashboardListChanged, so the host can lay the panels out again. A thread timer
 * fires one second after construction and then every five seconds. Each tick runs ForceRefresh,
 * which raises that event and then updates every gauge for the current time, from stored risk
 * status or from a fresh risk calculation depending on ShowHistoricalRiskResults. Persistence
 * writes only the flag and the area IDs, and loading rebuilds a panel for each ID through
 * DashBoardAreaAtRisk.
 */
using CalviNor.Generic.UI.Controls;
using CalviNor.RiskManagement.DAL;
using CalviNor.RiskManagement.Domain;
using CalviNor.Utils;
using PT.FrameworkIntegration.DAL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CalviNor.RiskManagement.Business;
using CalviNor.Utils.Presenter.UI;

namespace CalviNor.RiskManagement.UI
{
    /// <summary>
    /// XmlSerializer builds an instance through the parameterless constructor, so a loaded manager
    /// also captures the current context and starts its own timer.
    /// </summary>
    [Serializable]
    public class UCDashBoardManager
    {
        public UCDashBoardManager()
        {
            ucDashBoards = new List<UCDashBoard>();
            // Ticks are handed to the creating thread's context so panels are only touched there.
            uiContext = SynchronizationContext.Current;
            // The first tick comes after 1000 ms and then every 5000 ms, on a pool thread, which
            // is why each tick goes through RefreshTimerCallBack.
            refreshTimer = new System.Threading.Timer(RefreshTimerCallBack, null, 1000, 5000);
        }

        /// <summary>
        /// Post queues the refresh on the captured context and returns at once; with no context
        /// captured at construction, the refresh runs directly on the timer thread.
        /// </summary>
        void RefreshTimerCallBack(object state)
        {
            if (uiContext != null)
            {
                uiContext.Post(delegate { ForceRefresh(); }, null);
            }
            else
            {
                ForceRefresh();
            }
        }

        /// <summary>
        /// Runs the default constructor first, then sets which data source UpdateDashBoard reads.
        /// </summary>
        public UCDashBoardManager(bool showHistoricalRiskResults)
            : this()
        {
            this.ShowHistoricalRiskResults = showHistoricalRiskResults;
        }

        /// <summary>
        /// Matches the gauge control by reference and returns null when no panel owns it.
        /// </summary>
        public UCDashBoard GetDashboardControlByDashboard(DashBoard r)
        {
            return ucDashBoards.FirstOrDefault(u => u.DashBoard == r);
        }

        /// <summary>
        /// Swaps the panel with its next neighbour. An unknown gauge gives index -1 and the last
        /// panel has no neighbour, so both leave the list alone and raise no event; with three
        /// panels, only indexes 0 and 1 can move.
        /// </summary>
        public void MoveUCDashboardDown(DashBoard r)
        {
            UCDashBoard ucDashBoard = GetDashboardControlByDashboard(r);
            int index = ucDashBoards.IndexOf(ucDashBoard);
            if (index >= 0 && index < ucDashBoards.Count - 1)
            {
                ucDashBoards.RemoveAt(index);
                ucDashBoards.Insert(index + 1, ucDashBoard);
                OnUCDashboardListChanged();
            }
        }

        /// <summary>
        /// Index 0 and an unknown gauge (-1) both fail the check, so nothing moves and no event
        /// fires.
        /// </summary>
        public void MoveUCDashboardUp(DashBoard r)
        {
            UCDashBoard ucDashBoard = GetDashboardControlByDashboard(r);
            int index = ucDashBoards.IndexOf(ucDashBoard);
            if (index > 0)
            {
                ucDashBoards.RemoveAt(index);
                ucDashBoards.Insert(index - 1, ucDashBoard);
                OnUCDashboardListChanged();
            }
        }

        /// <summary>
        /// Raises the list event before updating levels, and uses DateTimeManager.Instance.Now as
        /// the time for every gauge.
        /// </summary>
        public void ForceRefresh()
        {
            OnUCDashboardListChanged();
            UpdateDashBoard(DateTimeManager.Instance.Now);
        }

        /// <summary>
        /// Handlers run synchronously on the calling thread, which for timer ticks is the captured
        /// context when there is one.
        /// </summary>
        private void OnUCDashboardListChanged()
        {
            if (UCDashboardListChanged != null)
            {
                UCDashboardListChanged.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Only detaches the panel and raises the event; unlike the two removals below, it does not
        /// dispose the panel. A panel that is not in the list still raises the event.
        /// </summary>
        public void RemoveDashboardControl(UCDashBoard UCDashboard)
        {
            ucDashBoards.Remove(UCDashboard);

            OnUCDashboardListChanged();
        }

        /// <summary>
        /// Removes and disposes the panel that owns the given gauge; an unknown gauge changes
        /// nothing and raises no event.
        /// </summary>
        public void RemoveDashboardControlByDashboard(DashBoard DashBoard)
        {
            UCDashBoard dash = GetDashboardControlByDashboard(DashBoard);

            if (dash != null)
            {
                ucDashBoards.Remove(dash);
                dash.Dispose();
                dash = null;

                OnUCDashboardListChanged();
            }
        }

        /// <summary>
        /// If no panel matches, nothing changes and no event is raised.
        /// </summary>
        public void RemoveDashboardControlByAreaAtRisk(AreaAtRisk aar)
        {
            UCDashBoard dash = null;

            // Only the first panel whose area matches is removed; areas match by ID, because
            // the panels hold copies loaded in other sessions.
            foreach (UCDashBoard ucd in ucDashBoards)
            {
                if (ucd.AreaAtRisk.Equals(aar))
                {
                    dash = ucd; break;
                }
            }

            if (dash != null)
            {
                ucDashBoards.Remove(dash);
                dash.Dispose();
                dash = null;

                OnUCDashboardListChanged();
            }
        }

        /// <summary>
        /// Builds a new list on each call, in panel order, so changing it does not change the
        /// manager.
        /// </summary>
        public IList<DashBoard> Dashboards
        {
            get
            {
                IList<DashBoard> dashboards = new List<DashBoard>();
                foreach (UCDashBoard u in ucDashBoards)
                {
                    dashboards.Add(u.DashBoard);
                }
                return dashboards;
            }
        }

        /// <summary>
        /// A snapshot of each panel's area in the same order as Dashboards; DashBoardAreaAtRisk
        /// relies on that order.
        /// </summary>
        public IList<AreaAtRisk> AreaAtRiskFromDashBoards
        {
            get
            {
                IList<AreaAtRisk> areasAtRisk = new List<AreaAtRisk>();
                foreach (UCDashBoard u in ucDashBoards)
                {
                    areasAtRisk.Add(u.AreaAtRisk);
                }
                return areasAtRisk;
            }
        }

        /// <summary>
        /// A panel without a gauge is refused with InvalidOperationException, because lookups and
        /// refreshes go through the gauge; duplicate panels are not checked.
        /// </summary>
        public void AddDashboardControl(UCDashBoard UCDashboard)
        {
            if (UCDashboard.DashBoard == null)
            {
                throw new InvalidOperationException();
            }

            ucDashBoards.Add(UCDashboard);

            OnUCDashboardListChanged();
        }

        /// <summary>
        ///Para mostrar uma DashBoard, o objecto AreaAtRisk tem que estar associado a um GeoObject(AreaAtRiskAreaAssociation).
        ///E o GeoObject tem que existir para ser mostrado no mapa.
        /// </summary>
        public void CheckIfAreaAtRiskExists()
        {
            // An empty list does nothing. Otherwise every panel is checked against the areas of
            // the first panel's risk type.
            if (ucDashBoards.Count > 0)
            {
                IList<AreaAtRisk> aarlist;
                using (ISessionScope ss = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope(false))
                {
                    IRiskManagementDAL rmdal = new RiskManagementDAL(ss);
                    aarlist = rmdal.AreaAtRisk.GetAllByRiskType(this.ucDashBoards[0].AreaAtRisk.RiskType);
                }

                // Iterates over a copy because RemoveDashboardControl changes ucDashBoards; each
                // panel removed raises its own list event.
                foreach (UCDashBoard u in new List<UCDashBoard>(ucDashBoards))
                {
                    if (!aarlist.Contains(u.AreaAtRisk))
                    {
                        RemoveDashboardControl(u);
                    }
                }
            }
        }

        /// <summary>
        /// True reads the stored risk status for the date; false recomputes the level through
        /// RiskManagementManager.
        /// </summary>
        public void UpdateDashBoard(DateTime date)
        {
            if (ShowHistoricalRiskResults)
                UpdateDashBoardRiskLevelByDataBase(date);
            else
                UpdateDashBoardRiskLevelByLogicalTest(date);
        }

        private void UpdateDashBoardRiskLevelByDataBase(DateTime date)
        {
            using (ISessionScope ss = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope(true))
            {
                IRiskManagementDAL rmdal = new RiskManagementDAL(ss);
                foreach (UCDashBoard u in ucDashBoards)
                {
                    // Each area is reloaded by ID in this session; its stored status for the date
                    // is then looked up by GeoReferenceBase, and the gauge gets that status's
                    // level.
                    u.AreaAtRisk = rmdal.AreaAtRisk.GetByID(u.AreaAtRisk.ID);
                    RiskStatus rs = rmdal.RiskStatus.GetRiskLevelByAreaAndDate(u.AreaAtRisk.GeoReferenceBase, date);
                    u.DashBoard.RefreshDashBoard(rs.RiskLevel.Level);
                }
            }
        }

        private void UpdateDashBoardRiskLevelByLogicalTest(DateTime date)
        {
            using (ISessionScope ss = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                // Auto-flush is off for the loop, and the session is cleared at the end, so the
                // reloaded areas are detached once the gauges are set.
                ss.DisableAutoFlush();

                IRiskManagementDAL rmdal = new RiskManagementDAL(ss);

                foreach (UCDashBoard u in ucDashBoards)
                {
                    u.AreaAtRisk = rmdal.AreaAtRisk.GetByID(u.AreaAtRisk.ID);
                    RiskLevel r = RiskManagementManager.Instance.DetermineRiskLevel(u.AreaAtRisk, date);
                    int level = 0;

                    // A missing level shows as 0 and disables the gauge; a later tick that finds a
                    // level enables it again.
                    if (r == null)
                    {
                        level = 0;
                        u.DashBoard.Enabled = false; //to disable click too
                    }
                    else
                    {
                        level = r.Level;
                        u.DashBoard.Enabled = true;
                    }

                    u.DashBoard.RefreshDashBoard(level);
                }
                ss.Clear();
            }
        }

        public event EventHandler<EventArgs> UCDashboardListChanged;

        System.Threading.Timer refreshTimer;

        private readonly SynchronizationContext uiContext;

        public bool ShowHistoricalRiskResults { get; set; }

        /// <summary>
        /// Left out of the XML; panels persist only as area IDs through DashBoardAreaAtRisk.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IList<UCDashBoard> ucDashBoards { get; set; }

        [System.Xml.Serialization.XmlElement("DashBoardAreaAtRiskIDs")]
        public long[] DashBoardAreaAtRisk
        {
            get
            {
                // The array length equals the panel count and the IDs follow panel order, so
                // panels for areas 7 then 3 save as [7, 3] and keep that order through a save and
                // load.
                long[] areaAtRiskIDs = new long[ucDashBoards.Count];
                int i = 0;

                foreach (AreaAtRisk aar in this.AreaAtRiskFromDashBoards)
                {
                    areaAtRiskIDs[i] = aar.ID;
                    i++;
                }

                return areaAtRiskIDs;
            }
            set
            {
                // A null array leaves the panels as they are.
                if (value == null)
                {
                    return;
                }

                using (ISessionScope ss = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope(false))
                {
                    IRiskManagementDAL rmdal = new RiskManagementDAL(ss);
                    // Panels are appended to any existing ones in array order; an ID whose area no
                    // longer loads is skipped, and each added panel raises the list event.
                    foreach (long id in value)
                    {
                        AreaAtRisk aar = rmdal.AreaAtRisk.GetByID(id);
                        if (aar != null)
                        {
                            UCDashBoard ucDashBoard = new UCDashBoard(aar, this);
                            ucDashBoard.Dock = DockStyle.Top;
                            this.AddDashboardControl(ucDashBoard);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// File.Create replaces any existing file, and the stream is closed in finally whether or
        /// not serialization succeeded.
        /// </summary>
        public void Save(string FileName)
        {
            System.IO.Stream s = null;

            try
            {
                s = System.IO.File.Create(FileName);
                System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(UCDashBoardManager));

                xs.Serialize(s, this);
            }
            catch (Exception)
            {
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }
        }
        /// <summary>
        /// Any failure, such as a missing or unreadable file, returns a new empty manager with
        /// ShowHistoricalRiskResults false. DTD processing is prohibited and no resolver is set, so
        /// the file cannot pull in external entities.
        /// </summary>
        public static UCDashBoardManager Load(string FileName)
        {
            System.IO.FileStream fstream = null;
            UCDashBoardManager udm;

            try
            {
                fstream = System.IO.File.OpenRead(FileName);
                System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(UCDashBoardManager));

                udm = (UCDashBoardManager)xs.Deserialize(System.Xml.XmlReader.Create(fstream, new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null }));
            }
            catch (Exception)
            {
                udm = new UCDashBoardManager(false);
            }
            finally
            {
                if (fstream != null)
                {
                    fstream.Close();
                }
            }

            return udm;
        }
    }
}
