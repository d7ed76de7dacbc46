using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GURU.Core.ALPACAS
{
    public enum ALPACASShapeType { Triacontagon, UpTriangle, RightDiamond, Diamond, Pentagon, Hexagon, Star, Square, Ellipse }

    /// <summary>
    /// One reported position of a tracked asset. Time is in Unix seconds.
    /// </summary>
    public class ALPACASPosition
    {
        public long SequenceNumber;
        public uint LabelIndex;
        public long GroupID;
        public double Latitude;
        public double Longitude;
        public float Altitude;
        public uint Time;
        public uint Duration;
        public string Label = "";
        public string ShortLabel = "";
        public double ThetaE;
        public double ThetaV;

        public ALPACASPosition(long SequenceNumber, uint LabelIndex, long GroupID, double Latitude, double Longitude, double Altitude, uint Time, uint Duration)
        {
            this.SequenceNumber = SequenceNumber; this.LabelIndex = LabelIndex; this.GroupID = GroupID;
            this.Latitude = Latitude; this.Longitude = Longitude; this.Altitude = (float)Altitude; this.Time = Time; this.Duration = Duration;
        }
    }

    /// <summary>
    /// The drawing style of a tracking group: fill (FG) and border (BG) colours, marker size and shape.
    /// </summary>
    public class ALPACASGroupStyle
    {
        public long GroupID;
        public byte FG_A = 255, FG_R, FG_G, FG_B, BG_A = 255, BG_R, BG_G, BG_B;
        public float MarkerSize = 10;
        public ALPACASShapeType Shape = ALPACASShapeType.Triacontagon;
    }

    /// <summary>
    /// The positions received in one update, with the styles of their groups.
    /// </summary>
    public class ALPACASPositionSet
    {
        public List<ALPACASPosition> Positions = new List<ALPACASPosition>();
        public List<ALPACASGroupStyle> Styles = new List<ALPACASGroupStyle>();
    }

    public class ChatMessage
    {
        public long SequenceNumber;
        public long GroupID;
        public string Username;
        public string Text;
        public uint Time;
    }

    /// <summary>A request that the receivers of a chat message acknowledge it.</summary>
    public class ACKRequest
    {
        public long SequenceNumber;
        public long MessageSequenceNumber;
    }

    /// <summary>A user's acknowledgement of a chat message.</summary>
    public class ACKResponse
    {
        public long SequenceNumber;
        public long MessageSequenceNumber;
        public string Username;
    }

    /// <summary>
    /// Follows one tracking group: the positions received so far, handed to its callback on each update.
    /// </summary>
    public class Tracker
    {
        public long GroupID { get; private set; }
        public long LastSequenceNumber;
        public List<ALPACASPosition> Positions = new List<ALPACASPosition>();
        public List<ALPACASGroupStyle> Styles = new List<ALPACASGroupStyle>();
        readonly Action<ALPACASPositionSet> Updated;

        Tracker(long GroupID, Action<ALPACASPositionSet> Updated)
        {
            this.GroupID = GroupID;
            this.Updated = Updated;
        }

        /// <summary>
        /// Creates the tracker of a group and registers it with the client.
        /// </summary>
        public static Tracker CreateTracker(long GroupID, Action<ALPACASPositionSet> Updated)
        {
            Tracker t = new Tracker(GroupID, Updated);
            lock (Client.ActiveTrackers) Client.ActiveTrackers[GroupID] = t;
            return t;
        }

        /// <summary>
        /// Hands the positions held to the callback.
        /// </summary>
        public void UpdateGeometry()
        {
            Updated(new ALPACASPositionSet { Positions = Positions.ToList(), Styles = Styles.ToList() });
        }
    }

    /// <summary>
    /// Client of the ALPACAS field-coordination service (chat, asset tracking, shared deployments).
    /// No ALPACAS server is known to this build, so the client stays signed out: it keeps its
    /// settings, groups, trackers and sequence counters, and sends nothing.
    /// </summary>
    public static class Client
    {
        public static bool EnableChat = true;
        public static bool Authenticated = false;
        public static string Username = "";
        public static bool CanChat = false;
        public static bool CanTrack = false;
        public static List<string> ChatGroupNames = new List<string>();
        public static List<long> ChatGroupIDs = new List<long>();
        public static List<string> TrackingGroupNames = new List<string>();
        public static List<long> TrackingGroupIDs = new List<long>();
        public static Dictionary<long, Tracker> ActiveTrackers = new Dictionary<long, Tracker>();
        public static long ChatMessageSeqn = 0;
        public static long ACKRequestSeqn = 0;
        public static long ACKResponseSeqn = 0;
        static string ConfigurationFile;
        static Action<List<ChatMessage>, List<ACKRequest>, List<ACKResponse>> ChatReceived;

        /// <summary>
        /// Reads the user name from the settings file (first line) and keeps the chat callback.
        /// </summary>
        public static void Initialize(string ConfigurationPath, Action<List<ChatMessage>, List<ACKRequest>, List<ACKResponse>> ChatDataReceived)
        {
            ConfigurationFile = ConfigurationPath;
            ChatReceived = ChatDataReceived;
            if (File.Exists(ConfigurationPath)) Username = File.ReadLines(ConfigurationPath).FirstOrDefault() ?? "";
            Authenticated = false;
            Interface.Print("alpacas", "no ALPACAS server is configured; signed out");
        }

        public static void GetChatArchive(uint start, uint end) { RequireSignIn(); }

        public static void GetTrackingArchive(uint start, uint end) { RequireSignIn(); }

        public static void ShareDeployment(long GroupID, string Name, byte[] Contents, string Hash) { RequireSignIn(); }

        public static void ShareDeploymentClear(long GroupID) { RequireSignIn(); }

        static void RequireSignIn()
        {
            if (!Authenticated) throw new InvalidOperationException("ALPACAS: not signed in");
        }
    }
}
