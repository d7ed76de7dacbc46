/*
 * Polls a web page for satellite-messenger position reports, turns its table rows into
 * InReachPosition records and keeps the latest report per vehicle for drawing. Begin starts a
 * background thread that runs Poller; each cycle runs GetHTML, ParseHTML and UpdatePositions, then
 * asks the renderer to redraw. End stops the cycle through the shared KillPolling flag.
 * VehicleIMEI maps device identifiers to vehicle names, and VehiclePositions stores the newest
 * position under each name. FeatureComparer lets Feature sets and dictionaries treat two features
 * as equal when their record numbers match.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GURU.Core.Threading;
using System.Net.Http;
using System.Windows;
using GURU2.Data;
using GURU2.Rendering;

namespace GURU2.GIS{
    class FeatureComparer: IEqualityComparer<Feature> {
        /// <summary>
        /// Identical references, including two nulls, are equal; a single null never is; otherwise
        /// only the record numbers are compared.
        /// </summary>
        public bool Equals( Feature x, Feature y ) {

            if ( x == y )
                return true;

            if ( x == null || y == null )
                return false;

            return x.GetRecordNumber() == y.GetRecordNumber();

        }
        /// <summary>
        /// Consistent with Equals: the record number itself is the hash, and null hashes to 0.
        /// </summary>
        public int GetHashCode( Feature feature ) {

            if ( feature == null )
                return 0;

            return feature.GetRecordNumber();

        }
    }
    public class InReachPosition{
        public string IMEI;
        public int MessageCode;
        public string MessageCodeString;
        public DateTime Time;
        public double Latitude;
        public double Longitude;
        public double Altitude;
        public int GPSFix;
        public double Heading;
        /// <summary>
        /// Filled by ParseHTML as the feed value divided by 3.6, which turns km/h into m/s.
        /// </summary>
        public double Speed;
        public string Text;
        /// <summary>
        /// Set by UpdatePositions as seconds between the report time and the current UTC time, so
        /// the feed's time is treated as UTC.
        /// </summary>
        public double AgeSeconds;
        /// <summary>
        /// Not filled by the parser; UpdatePositions picks it from the vehicle's name.
        /// </summary>
        public VehicleType Type;
        }
    public class VehicleTracker{
        /// <summary>
        /// Fills the identifier-to-name table; Begin calls this only while the table is empty,
        /// because Dictionary.Add throws on a duplicate key.
        /// </summary>
        public static void Initialize(){

            VehicleIMEI.Add( "300434030632490", "C-DOW" );
            VehicleIMEI.Add( "300434062248670", "DAISY" );
            VehicleIMEI.Add( "300434060085080", "DOW6" );
            VehicleIMEI.Add( "300434060875300", "DOW7" );
            VehicleIMEI.Add( "300434060080720", "DOW8" );
            VehicleIMEI.Add( "300434060089800", "MM1" );
            VehicleIMEI.Add( "300434060088750", "MM2" );
            VehicleIMEI.Add( "300434060189190", "MM3" );
            VehicleIMEI.Add( "300434030147110", "UI2" );
            VehicleIMEI.Add( "300434060366740", "CSU" );
            VehicleIMEI.Add( "300434030143260", "UI1" );
            VehicleIMEI.Add( "300434062229270", "PSU" );
            }
        public static void Begin(){
            // Cleared before the thread starts, since a flag left true by End would make Poller
            // exit at once.
            KillPolling.Value = false;
            if ( VehicleIMEI.Count == 0 )
                Initialize();
            // KillPolling is passed by reference, so the thread and End share one flag.
            ThreadManager.LaunchThread( Poller, ref KillPolling, "InReach Polling", System.Threading.ThreadPriority.Normal );
            IsActive = true;
            }
        public static void End(){
            // Poller checks this only at the top of its loop, so it stops after the current fetch
            // and sleep end.
            KillPolling.Value = true;
            IsActive = false;
            Renderer.RerenderAll();
            }

        public static void Poller(){
            // Each pass fetches, parses and stores positions; any failure in these steps is
            // swallowed, so one bad cycle never ends polling.
            while ( !KillPolling.Value ){

                try{
                    string html = GetHTML();
                    List<InReachPosition> positions = ParseHTML( html );
                    UpdatePositions( positions );
                    }
                catch{}

                Renderer.RerenderAll();

                // PollInterval is in milliseconds: 10000 gives one fetch about every 10 seconds.
                System.Threading.Thread.Sleep( PollInterval );
                }
            }
        public static void UpdatePositions( List<InReachPosition> inPositions ){
            DateTime d = DateTime.UtcNow;
            foreach ( InReachPosition p in inPositions )
            {
                // Devices missing from the table are added with their identifier as their name, so
                // they still get tracked and drawn.
                if ( !VehicleIMEI.ContainsKey( p.IMEI ) )
                    VehicleIMEI.Add( p.IMEI, p.IMEI );

                if ( VehicleIMEI.ContainsKey( p.IMEI ) )
                {
                    string vname = VehicleIMEI[ p.IMEI ];
                    p.AgeSeconds = ( d - p.Time ).TotalSeconds;

                    // Chosen by substring in order: "C-DOW" holds "DOW" and becomes Radar, "MM2"
                    // becomes Mesonet, "DAISY" becomes Roamer, and "UI1" falls to Other.
                    if ( vname.Contains( "DOW" ) )
                        p.Type = VehicleType.Radar;
                    else if ( vname.Contains( "MM" ) || vname.Contains( "SCOUT" ) )
                        p.Type = VehicleType.Mesonet;
                    else if ( vname.Contains("DAISY") || vname.Contains( "ROAM" ) )
                        p.Type = VehicleType.Roamer;
                    else
                        p.Type = VehicleType.Other;


                    // Either way the stored entry becomes this report, so a later row for the same
                    // vehicle replaces an earlier one.
                    if ( !VehiclePositions.ContainsKey( vname ) )
                    {
                        VehiclePositions.Add( vname, p );
                        }
                    else
                    {
                        VehiclePositions[ vname ] = p;
                        }
                    }
                }
            }

        public static string GetHTML(){
            string url = "http://catalog.eol.evvenor.edu/inreach";
            try{
                var url1 = url;
                var webClient = new System.Net.WebClient();
                // Any download failure yields an empty string, which ParseHTML turns into an empty
                // list because no "<tr>" is found.
                return webClient.DownloadString( url1 );
                }
            catch{
                return "";
                }
            }
        public static List<InReachPosition> ParseHTML( string HTML ){
            List<InReachPosition> positions = new List<InReachPosition>();
            //find positions
            // InReach data is embedded in the body as a series of <tr> <td> and </td> tags followed by </tr>.  this parses those tags for position info in a crude way

            int i0 = HTML.IndexOf( "<tr>" );
            int i1 = HTML.IndexOf( "</tr>" );

            List<string> rows = new List<string>();
            // Each pass cuts out the text from the current "<tr>" up to, but not including, its
            // "</tr>", drops everything before that "</tr>", then moves to the next "<tr>" and
            // finds fresh indices.
            while ( HTML.IndexOf( "<tr>" ) >= 0 )
            {
                string tr = HTML.Substring( i0, i1 - i0 );
                HTML = HTML.Substring( i1 );

                if ( HTML.IndexOf( "<tr>" ) >= 0 )
                {
                    HTML = HTML.Substring( HTML.IndexOf( "<tr>" ) );
                    i0 = HTML.IndexOf( "<tr>" );
                    i1 = HTML.IndexOf( "</tr>" );
                    }

                // Keeps only rows with a "<td>" after the start, which skips header rows made of
                // other cells; non-breaking spaces are removed and line breaks become spaces.
                if ( tr.IndexOf( "<td>" ) > 0 )
                    rows.Add( tr.Replace( "<tr>", "" ).Replace( "&nbsp;", "" ).Replace("<br>"," ") );
                }

            foreach ( string row in rows )
            {
                // After "</td>" is removed, splitting on "<td>" gives fields in order: identifier,
                // code:description, time, latitude, longitude, altitude, fix, heading, speed and
                // optional text.
                string[] split = row.Replace( "</td>", "" ).Split( new string[] { "<td>" }, StringSplitOptions.RemoveEmptyEntries );
                try{

                    InReachPosition pos = new InReachPosition();
                    pos.IMEI = split[ 0 ];
                    // The part before the first ':' is the numeric code and the rest is its
                    // description.
                    pos.MessageCode = Convert.ToInt32( split[ 1 ].Substring( 0, split[ 1 ].IndexOf( ':' ) ) );
                    pos.MessageCodeString = split[ 1 ].Substring( split[ 1 ].IndexOf( ':' ) + 1 );
                    pos.Time = ParseTime( split[ 2 ] );
                    pos.Latitude = Convert.ToDouble( split[ 3 ], System.Globalization.CultureInfo.InvariantCulture );
                    pos.Longitude = Convert.ToDouble( split[ 4 ], System.Globalization.CultureInfo.InvariantCulture );
                    // Only the number before the first 'm' is parsed, so a value like "1234m"
                    // gives 1234.
                    pos.Altitude = Convert.ToDouble( split[ 5 ].Substring( 0, split[ 5 ].IndexOf( 'm' ) ), System.Globalization.CultureInfo.InvariantCulture );
                    pos.GPSFix = Convert.ToInt32( split[ 6 ] );
                    pos.Heading = Convert.ToDouble( split[ 7 ], System.Globalization.CultureInfo.InvariantCulture );
                    // Speed is read up to the first 'k', so "72km/h" gives 72, then 72 / 3.6 = 20.
                    pos.Speed = Convert.ToDouble( split[ 8 ].Substring( 0, split[ 8 ].IndexOf( 'k' ) ), System.Globalization.CultureInfo.InvariantCulture )/3.6;
                    // A tenth field exists only when the row carries a message text.
                    if(split.Length == 10 )
                        pos.Text = split[ 9 ];
                    else 
                        pos.Text = "";

                    positions.Add( pos );

                    }
                catch{}
                }

            return positions;
            }
        public static DateTime ParseTime( string Time  ){
            // Colons become spaces so one split yields weekday, month abbreviation, day, year,
            // hour, minute and second at indices 0 to 6.
            Time = Time.Replace( ':', ' ' );
            string[] parts = Time.Split( new char[] { ' ' } );
            // An unknown abbreviation leaves -1, which makes the DateTime constructor throw;
            // ParseHTML then drops that row.
            int month = -1;
            switch ( parts[ 1 ] )
            {
                case "Jan":
                    month = 1;
                    break;
                case "Feb":
                    month = 2;
                    break;
                case "Mar":
                    month = 3;
                    break;
                case "Apr":
                    month = 4;
                    break;
                case "May":
                    month = 5;
                    break;
                case "Jun":
                    month = 6;
                    break;
                case "Jul":
                    month = 7;
                    break;
                case "Aug":
                    month = 8;
                    break;
                case "Sep":
                    month = 9;
                    break;
                case "Oct":
                    month = 10;
                    break;
                case "Nov":
                    month = 11;
                    break;
                case "Dec":
                    month = 12;
                    break;
                }

            int day = Convert.ToInt32( parts[ 2 ] );
            int year = Convert.ToInt32( parts[ 3 ] );
            int hour = Convert.ToInt32( parts[ 4 ] );
            int minute = Convert.ToInt32( parts[ 5 ] );
            int second = Convert.ToInt32( parts[ 6 ] );

            return new DateTime( year, month, day, hour, minute, second );
            }
        /// <summary>
        /// Per-category switches matching the VehicleType values set in UpdatePositions.
        /// </summary>
        public static bool DrawRadars = true;
        public static bool DrawMesonets = true;
        public static bool DrawRoamers = true;
        public static bool DrawOther = true;
        public static SupplementalTrackingInformation SupplementalOverlay = SupplementalTrackingInformation.None;
        /// <summary>
        /// Device identifier to vehicle name; filled by Initialize and extended by UpdatePositions.
        /// </summary>
        static Dictionary<string, string> VehicleIMEI = new Dictionary<string, string>();
        /// <summary>
        /// Keyed by vehicle name, holding only the newest report for each vehicle.
        /// </summary>
        static Dictionary<string, InReachPosition> VehiclePositions = new Dictionary<string, InReachPosition>();
        static int PollInterval = 10000;
        /// <summary>
        /// Wrapper so the polling thread sees the value End sets.
        /// </summary>
        static Wrapper<bool> KillPolling = new Wrapper<bool>();
        public static bool IsActive = false;

        public static void Draw( RenderSurface RenderSurface, RenderCoordinates RenderParameters )
        {
            if ( RenderSurface == null ) return;
            if ( RenderSurface.viewport == null ) return;

            DataBinding bnd = RenderSurface.dataBinding;
            DatasetLayer dl = null;
            if ( bnd != null )
                dl = bnd.GetSelectedDatasetLayer( RenderSurface.Product );

            // Defaults to GeoPPI when there is no data binding or selected layer.
            DatasetLayerType dlt = DatasetLayerType.GeoPPI;

            if ( dl != null )
                dlt = dl.Type;

            if(dlt == DatasetLayerType.GeoPPI || dlt == DatasetLayerType.GeoGrid )
            {
                }
            }

        }
}
