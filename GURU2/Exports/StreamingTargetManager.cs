/*
 * Keeps a set of streaming hosts with per-host API keys, usernames, passwords, secrets and sensor
 * catalogs. It saves the hosts to a gzip-compressed binary file and fetches each host's sensor
 * list over HTTP. All of this sits in parallel static lists indexed by host position, so entry h
 * of every list belongs to Hosts[h]. Initialize builds the window, loads the saved hosts, fetches
 * sensors and fills the window's tree. AddHost starts a background refetch that ends by refilling
 * the tree through the window's dispatcher, and GetTargetCandidates matches an incoming sensor
 * name against the fetched catalogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Controls;
using System.IO;
using System.IO.Compression;
using System.Net;
using GURU;
using GURU.Core;
using GURU.Core.Threading;
using GURU2.Utilities;

namespace GURU2.Exports {
    /// <summary>
    /// All state is static, so the whole process shares one set of hosts.
    /// </summary>
    internal static class StreamingTargetManager {
        /// <summary>
        /// Created by Initialize; GetHostSensors ends by calling into it, so Initialize must run
        /// before any sensor fetch.
        /// </summary>
        public static StreamingTargetWindow winStreaming;
        
        /// <summary>
        /// Sensors are fetched on the calling thread, so this blocks until every host has answered
        /// or failed. The window must be assigned first because GetHostSensors finishes by invoking
        /// PopulateTreeview on it.
        /// </summary>
        public static void Initialize() {
            winStreaming=new StreamingTargetWindow();
            LoadHostsFile();
            GetHostSensors();
            winStreaming.Dispatcher.Invoke(new Action(winStreaming.PopulateTreeview));
        }

        /// <summary>
        /// Parallel lists: index h in each of these seven lists describes the same host, and
        /// AddHost, RemoveHost and LoadHostsFile change all of them together to keep the counts
        /// equal.
        /// </summary>
        public static List<string> Hosts=new List<string>();
        public static List<string> APIKeys = new List<string>();
        public static List<string> Usernames = new List<string>();
        public static List<string> Passwords = new List<string>();
        /// <summary>
        /// Only the host, key, username, password and secrets lists are written to disk; the two
        /// sensor maps are rebuilt from the network by GetHostSensors.
        /// </summary>
        public static List<Dictionary<int, string>> HostSecretsByID = new List<Dictionary<int, string>>();
        public static List<Dictionary<int, string>> HostSensorsByID = new List<Dictionary<int, string>>();
        public static List<Dictionary<string, int>> HostSensorIDsByName = new List<Dictionary<string, int>>();
        /// <summary>
        /// File layout after gzip decompression: an Int32 host count, then for each host four
        /// length-prefixed strings (host, API key, username, password), an Int32 secret count and
        /// that many Int32 ID plus string pairs.
        /// </summary>
        public static void LoadHostsFile() {
            string hostsfile = ApplicationData.Folders["Configuration"] + "StreamingTargets.cfg";
            if (File.Exists(hostsfile)) {
                try {
                    MemoryStream mstmp = new MemoryStream(File.ReadAllBytes(hostsfile));
                    // A zero-byte file returns before the lists are cleared, so any hosts already
                    // loaded remain.
                    if (mstmp.Length == 0) return;
                    GZipStream gs = new GZipStream(mstmp, CompressionMode.Decompress);
                    // The whole payload is decompressed into memory first, so BinaryReader works
                    // on a seekable stream that can be rewound to position 0.
                    MemoryStream ms=new MemoryStream();
                    gs.CopyTo(ms);
                    gs.Close();
                    
                    ms.Position = 0;
                    BinaryReader br = new BinaryReader(ms);
                    int nHosts = br.ReadInt32();
                    // The lists are cleared only after decompression succeeds; any exception from
                    // here on is swallowed by the empty catch.
                    Hosts.Clear();
                    APIKeys.Clear();
                    Usernames.Clear();
                    Passwords.Clear();
                    HostSecretsByID.Clear();
                    HostSensorsByID.Clear();
                    HostSensorIDsByName.Clear();
                    for (int i = 0; i < nHosts; i++) {
                        Hosts.Add(br.ReadString());
                        APIKeys.Add(br.ReadString());
                        Usernames.Add(br.ReadString());
                        Passwords.Add(br.ReadString());
                        // Each loaded host's sensor maps start empty and stay so until
                        // GetHostSensors runs.
                        HostSecretsByID.Add(new Dictionary<int, string>());
                        HostSensorsByID.Add(new Dictionary<int, string>());
                        HostSensorIDsByName.Add(new Dictionary<string, int>());
                        int nSecrets = br.ReadInt32();
                        for (int j = 0; j < nSecrets; j++) {
                            HostSecretsByID[i].Add(br.ReadInt32(), br.ReadString());
                        }
                    }
                    ms.Close();
                    mstmp.Close();
                }
                catch { }
            }
        }
        /// <summary>
        /// Writes the layout LoadHostsFile reads, and FileMode.Create replaces any existing file.
        /// Every list is indexed up to Hosts.Count, so all the parallel lists must be at least that
        /// long.
        /// </summary>
        public static void SaveHostsFile() {
            string hostsfile = ApplicationData.Folders["Configuration"] + "StreamingTargets.cfg";
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write(Hosts.Count);
            for (int i = 0; i < Hosts.Count; i++) {
                bw.Write(Hosts[i]);
                bw.Write(APIKeys[i]);
                bw.Write(Usernames[i]);
                bw.Write(Passwords[i]);
                bw.Write(HostSecretsByID[i].Count);
                foreach (KeyValuePair<int, string> kv in HostSecretsByID[i]) {
                    bw.Write(kv.Key);
                    bw.Write(kv.Value);
                }
            }
            // Rewind so that CopyTo sends the full serialized buffer into the gzip stream.
            ms.Position = 0;
            GZipStream gs = new GZipStream(new FileStream(hostsfile, FileMode.Create), CompressionLevel.Optimal);
            ms.CopyTo(gs);
            gs.Close();
            ms.Close();
        }
        /// <summary>
        /// The base address must end with a slash because GetHostSensors appends api/plot-api.php
        /// directly. Credentials start as empty strings, then a background refetch of every host
        /// begins.
        /// </summary>
        public static void AddHost(string Host) {
            string newhost = Host;
            if (!newhost.EndsWith("/")) newhost += "/";
            Hosts.Add(newhost);
            APIKeys.Add("");
            Usernames.Add("");
            Passwords.Add("");
            HostSensorsByID.Add(new Dictionary<int, string>());
            HostSensorIDsByName.Add(new Dictionary<string, int>());
            HostSecretsByID.Add(new Dictionary<int, string>());

            BeginGetSensors();
        }
        /// <summary>
        /// Host is a zero-based index; removing it shifts later hosts down by one in every list, so
        /// any stored index above it now names the next host.
        /// </summary>
        public static void RemoveHost(int Host) {
            Hosts.RemoveAt(Host);
            APIKeys.RemoveAt(Host);
            Usernames.RemoveAt(Host);
            Passwords.RemoveAt(Host);
            HostSensorsByID.RemoveAt(Host);
            HostSensorIDsByName.RemoveAt(Host);
            HostSecretsByID.RemoveAt(Host);
        }
        /// <summary>
        /// Runs GetHostSensors on a separate thread named Host Enumerator, so the caller returns at
        /// once.
        /// </summary>
        public static void BeginGetSensors() {
            Wrapper<bool> running=new Wrapper<bool>();
            ThreadManager.LaunchThread(new ThreadStart(GetHostSensors), ref running, "Host Enumerator", ThreadPriority.Normal);
        }
        /// <summary>
        /// For each host, posts fn=list and the host's API key as a form and blocks by polling the
        /// tasks every millisecond. A valid reply has res:list_sensors as its first non-empty line,
        /// followed by lines of ID, tab, name; e.g. 12\tNorth gives ID 12 named North. An exception
        /// for one host is swallowed and the loop moves on.
        /// </summary>
        public static void GetHostSensors() {
            for (int h = 0; h < Hosts.Count; h++) {
                try {

                    System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();
                    client.DefaultRequestHeaders.Add("User-Agent", "Mozilla/5.0 (compatible; GURU2/1.0)");
                    // This sets the protocol for the whole process, not just this client.
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                    Dictionary<string, string> list_sensors_get_parameters = new Dictionary<string, string>() {
                        { "fn", "list" }, { "key", APIKeys[h] }
                    };

                    System.Net.Http.FormUrlEncodedContent list_sensors_content = new System.Net.Http.FormUrlEncodedContent(list_sensors_get_parameters);
                    Task<System.Net.Http.HttpResponseMessage> list_sensors_msg = client.PostAsync(Hosts[h] + "api/plot-api.php", list_sensors_content);
                    while(!list_sensors_msg.IsCompleted) Thread.Sleep(1);
                    Task<string> content_string_task = list_sensors_msg.Result.Content.ReadAsStringAsync();
                    while(!content_string_task.IsCompleted) Thread.Sleep(1);
                    string data_string = content_string_task.Result;
                    string[] list_sensors_lines = data_string.Split("\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);  
                    // The header is split on colons; a first line with no colon throws on index 1
                    // and the host is skipped.
                    string[] list_sensors_header = list_sensors_lines[0].Split(":".ToCharArray());
                    string header_1 = list_sensors_header[0];
                    string header_2 = list_sensors_header[1];
                    // Any other header leaves this host's existing sensor maps untouched.
                    if (header_1.Equals("res") && header_2.Equals("list_sensors")) {
                        List<int> sensor_ids = new List<int>();
                        List<string> sensor_names = new List<string>();
                        for (int i = 1; i < list_sensors_lines.Length; i++) {
                            string[] elements = list_sensors_lines[i].Split("\t".ToCharArray());
                            sensor_ids.Add(Convert.ToInt32(elements[0]));
                            sensor_names.Add(elements[1]);
                        }
                        // The maps are cleared only after the whole reply is parsed, so a
                        // malformed line leaves the previous maps intact. A duplicate ID or name
                        // throws from Add after the clear, leaving only the entries added before
                        // it.
                        HostSensorsByID[h].Clear();
                        HostSensorIDsByName[h].Clear();
                        for (int i = 0; i < sensor_ids.Count; i++) {
                            HostSensorsByID[h].Add(sensor_ids[i], sensor_names[i]);
                            HostSensorIDsByName[h].Add(sensor_names[i],sensor_ids[i]);
                        }
                    }

                }
                catch {
                }
            }
            // The tree is refreshed once, after all hosts, and through the dispatcher because this
            // may run off the UI thread.
            winStreaming.Dispatcher.Invoke(new Action(winStreaming.PopulateTreeview));
        }
        /// <summary>
        /// Case-insensitive prefix match in reverse: the incoming name must start with the host's
        /// sensor name, so Temp_North_01 matches a host sensor named temp_north. Each result is
        /// {host index, sensor ID, sensor name}, and several hosts or sensors can match.
        /// </summary>
        public static List<object[]> GetTargetCandidates(string SensorName) {
            string sensorname = SensorName.ToLower();
            List<object[]> results = new List<object[]>();
            for (int h = 0; h < Hosts.Count; h++) {
                foreach (KeyValuePair<int, string> kv in HostSensorsByID[h]) {
                    if (sensorname.StartsWith(kv.Value.ToLower())) results.Add(new object[] {h, kv.Key, kv.Value});
                }
            }
            return results;
        }
    }
}
