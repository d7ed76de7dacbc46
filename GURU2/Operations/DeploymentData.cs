/*
 * Parses a deployment description, one comma-separated record per line, into lists of radars,
 * mesonets, pods, nonmesonets and dual-Doppler placeholders, then merges them into the shared
 * Deployment collections. The constructor only parses. UpdateDeployment does the merge: it adds
 * each item whose name is not yet known, and it builds real dual-Doppler regions from placeholders
 * whose two radars exist.
 */
using GURU2.Data;

using System;
using System.Collections.Generic;
using System.Linq;

namespace GURU2.Operations
{
    /// <summary>
    /// Contains sensors and description of any additional dynamic features such as new dual-doppler regions.
    /// </summary>
    public class DeploymentData
    {
        /// <summary>
        /// Items parsed from the text, kept in line order; nothing reaches Deployment until
        /// UpdateDeployment runs.
        /// </summary>
        public List<DeployedRadar> Radars = new List<DeployedRadar>();
        public List<DeployedMesonet> Mesonets = new List<DeployedMesonet>();
        public List<DeployedPod> Pods = new List<DeployedPod>();
        public List<DeployedNonmesonet> Nonmesonets = new List<DeployedNonmesonet>();

        /// <summary>
        /// Placeholders that name two radars; UpdateDeployment turns them into DualDopplerRegion
        /// objects.
        /// </summary>
        public List<DummyDualDopplerRegion> Duals = new List<DummyDualDopplerRegion>();

        /// <summary>
        /// The first field of each line picks the parser, and the whole split line is passed to it.
        /// Lines with an unknown first field are skipped, as are lines whose parser returns null.
        /// Record names ending in 2 use each type's FromString2 parser.
        /// </summary>
        public DeploymentData(string DeploymentText)
        {

            // Turns the literal escape text backslash-r backslash-n into a real line break, so
            // text that arrives escaped still splits into separate records.
            string HACK = DeploymentText.Replace("\\r\\n", "\r");

            // RemoveEmptyEntries drops blank lines and the empty piece between CR and LF.
            string[] Lines = HACK.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < Lines.Length; i++)
            {
                string[] Parts = Lines[i].Split(new char[] { ',' });
                switch (Parts[0])
                {
                    case "RADAR":
                        DeployedRadar dr = DeployedRadar.FromString(Parts);
                        if (dr != null) Radars.Add(dr);
                        break;
                    case "MESONET":
                        DeployedMesonet dm = DeployedMesonet.FromString(Parts);
                        if (dm != null) Mesonets.Add(dm);
                        break;
                    case "NONMESONET":
                        DeployedNonmesonet dn = DeployedNonmesonet.FromString(Parts);
                        if (dn != null) Nonmesonets.Add(dn);
                        break;
                    case "POD":
                        DeployedPod dp = DeployedPod.FromString(Parts);
                        if (dp != null) Pods.Add(dp);
                        break;
                    case "RADAR2":
                        DeployedRadar dr2 = DeployedRadar.FromString2(Parts);
                        if (dr2 != null) Radars.Add(dr2);
                        break;
                    case "MESONET2":
                        DeployedMesonet dm2 = DeployedMesonet.FromString2(Parts);
                        if (dm2 != null) Mesonets.Add(dm2);
                        break;
                    case "NONMESONET2":
                        DeployedNonmesonet dn2 = DeployedNonmesonet.FromString2(Parts);
                        if (dn2 != null) Nonmesonets.Add(dn2);
                        break;
                    case "POD2":
                        DeployedPod dp2 = DeployedPod.FromString2(Parts);
                        if (dp2 != null) Pods.Add(dp2);
                        break;
                    case "DUAL2":
                        DummyDualDopplerRegion ddd = DummyDualDopplerRegion.FromString2(Parts);
                        if (ddd != null) Duals.Add(ddd);
                        break;
                }
            }
        }

        /// <summary>
        /// Merges this batch into Deployment by name. Each name array is a snapshot taken before
        /// its loop, so a name already in Deployment is skipped, but two items in this batch with
        /// the same new name are both added.
        /// </summary>
        public void UpdateDeployment()
        {
            {
                string[] KnownRadars = default; KnownRadars = (from x in Deployment.Radars select x.Name).ToArray();
                for (int i = 0; i < Radars.Count; i++)
                {
                    int Index = Array.IndexOf(KnownRadars, Radars[i].Name);
                    if (Index == -1)
                        Deployment.Radars.Add(Radars[i]);
                }

                // Taken after the radar merge, so a dual region may refer to radars added from
                // this same batch. The array order matches Deployment.Radars, which lets IndexA
                // and IndexB index it directly.
                string[] KnownDeployedRadars = default; KnownDeployedRadars = (from x in Deployment.Radars select x.Name).ToArray();

                // The variable is reused here for the names of existing dual regions.
                KnownRadars = (from x in Deployment.Duals select x.Name).ToArray();
                for (int i = 0; i < Duals.Count; i++)
                {
                    int Index = Array.IndexOf(KnownRadars, Duals[i].Name);
                    if (Index == -1)
                    {
                        int IndexA = Array.IndexOf(KnownDeployedRadars, Duals[i].RadarA);
                        int IndexB = Array.IndexOf(KnownDeployedRadars, Duals[i].RadarB);

                        // A placeholder adds nothing unless both of its radar names are found.
                        if (IndexA > -1 && IndexB > -1)
                            Deployment.Duals.Add(new DualDopplerRegion(Deployment.Radars[IndexA], Deployment.Radars[IndexB]));
                    }
                }

                string[] KnownMesonets = default; KnownMesonets = (from x in Deployment.Mesonets select x.Name).ToArray();
                for (int i = 0; i < Mesonets.Count; i++)
                {
                    int Index = Array.IndexOf(KnownMesonets, Mesonets[i].Name);
                    if (Index == -1)
                        Deployment.Mesonets.Add(Mesonets[i]);
                }

                string[] KnownNonmesonets = default; KnownNonmesonets = (from x in Deployment.Nonmesonets select x.Name).ToArray();
                for (int i = 0; i < Nonmesonets.Count; i++)
                {
                    int Index = Array.IndexOf(KnownNonmesonets, Nonmesonets[i].Name);
                    if (Index == -1)
                        Deployment.Nonmesonets.Add(Nonmesonets[i]);
                }

                string[] KnownPods = default; KnownPods = (from x in Deployment.Pods select x.Name).ToArray();
                for (int i = 0; i < Pods.Count; i++)
                {
                    int Index = Array.IndexOf(KnownPods, Pods[i].Name);
                    if (Index == -1)
                        Deployment.Pods.Add(Pods[i]);
                }
            }
        }
    }
}
