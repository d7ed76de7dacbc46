/*
 * Groups several data series into a mosaic that is registered with DataManager. Create links each
 * member to a deployed radar whose name prefixes a sensor name, and returns null unless every
 * member has such a radar. For each member it adds a gate-restrictor map and a SweepLoaded
 * listener that runs a MosaicRayTask against the other deployed radars. The listeners are created
 * before any sweeps are replayed. Every sweep already loaded is then re-sent as a
 * SweepLoadedEvent, so existing data reaches the new tasks too.
 */
using GURU2.Events;
using GURU2.Events.Tasks;
using GURU2.Operations;
using GURU2.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GURU2.Data;

public class MosaicBinding
{
    public List<DataSeries> Members;

    private List<Listener> EventListeners = new List<Listener>();
    public Dictionary<string, Dictionary<DateTime, TextureObject1D>> GateRestrictors = new Dictionary<string, Dictionary<DateTime, TextureObject1D>>();
    public List<string> MemberNames = new List<string>();
    public Dictionary<string, string> SelectedProducts = new Dictionary<string, string>();

    /// <summary>
    /// The protected constructor means instances come from Create.
    /// </summary>
    protected MosaicBinding() { }

    public static MosaicBinding Create(List<DataSeries> Members)
    {
        // Create a new binding
        MosaicBinding nmb = new MosaicBinding();

        // It must have members
        nmb.Members = Members;

        // Determine which deployed radars correspond to the member ids
        List<DeployedRadar> DepMembers = Deployment.Radars.Where(x => Members.Select(y => y.SensorName).Where(z => z.StartsWith(x.Name)).Count() > 0).ToList();

        // Only continue if there are the same number of deployed members as actual members
        if (DepMembers.Count != Members.Count)
            return null;

        // Create the event tasks
        for (int i = 0; i < Members.Count; i++)
        {
            // Drops the last four characters of the sensor name, so sensor names need at least
            // four characters. A name that then starts with DOW or COW is cut to its first four
            // characters; for example, "DOW7abcd" becomes "DOW7" either way. Dictionary.Add throws
            // if two members reduce to the same name.
            string MemberName = Members[i].SensorName.Substring(0, Members[i].SensorName.Length - 4);
            if (MemberName.StartsWith("DOW") || MemberName.StartsWith("COW"))
                MemberName = MemberName.Substring(0, 4);
            nmb.MemberNames.Add(MemberName);

            nmb.GateRestrictors.Add(MemberName, new Dictionary<DateTime, TextureObject1D>());

            // All of the deployed members except for the current one
            List<DeployedRadar> MosaicMembers = DepMembers.Where(x => !MemberName.StartsWith(x.Name)).ToList();

            // Only generate for the specific radar of the binding
            nmb.EventListeners.Add(Dispatcher.CreateListener(EventType.SweepLoaded, new MosaicRayTask(Members[i], nmb, MosaicMembers)));
            nmb.SelectedProducts.Add(DepMembers[i].Name, "[none]"); // Arbitrary string as it's displayed on the right
        }

        // After the event tasks are created, we need to add all relevant sweeps in
        for (int i = 0; i < Members.Count; i++)
        {
            // ToList takes a snapshot, so events sent below cannot disturb this enumeration if
            // Datasets changes.
            List<Dataset> Datasets = Members[i].Datasets.ToList();
            foreach (var ds in Datasets)
            {
                List<DatasetLayerGroup> Groups = ds.GetAllLayerGroups();
                foreach (var gr in Groups)
                {
                    List<DatasetLayer> Sweeps = gr.GetAllLayers();
                    foreach (var sw in Sweeps)
                        if (sw is Sweep)
                            Dispatcher.SendEvent(new SweepLoadedEvent(Members[i], (Sweep)sw));
                }
            }
        }

        // The mosaic is registered only after every existing sweep has been replayed.
        DataManager.Mosaics.Add(nmb);

        // Then return it
        return nmb;
    }
}
