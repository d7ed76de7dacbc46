/*
 * Identifies incoming data files by compression, format, data type and sensor name, and runs GPU
 * work tasks one at a time on a background thread. A DataFile is built either from a path or from
 * a stream that is already decompressed. From a path, the compression type decides what happens:
 * the file is inflated at once, left alone as a zip, or loaded into memory with a chunk
 * decompressor attached. Detection then tries a chain of format probes, and any failure marks the
 * file Unknown and not ingestible. On the GPU side, Initialize fills the shared static Devices
 * list, QueueTask feeds a concurrent queue drained by one processor thread, and RunTask launches a
 * Task's kernels on device threads and polls until those threads end.
 */
using GURU.Core;
using GURU.Core.IO;
using GURU.Core.IO.Compression;
using GURU.Core.Threading;
using GURU2.Data.Metadata;
using Microsoft.Research.Science.Data;
using Microsoft.Research.Science.Data.NetCDF4;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;

namespace GURU2
{
  namespace Data
  {
    namespace DataSources
    {
		/// <summary>
		/// Holds one input file with its detected format, compression state, in-memory streams and
		/// per-file platform overrides; the constructors run detection and Free releases the
		/// streams.
		/// </summary>
		public class DataFile
		{
			public FileInfo Info;
			public bool isIngestible = false;
			public string FilePath = "";
			public string FileName = "";

			public FileFormat Format = FileFormat.Unknown;
			public DataType Type = DataType.Unknown;
			public CompressionType CompressionType = CompressionType.None;

			public string DestinationDataSeries = "";

			/// <summary>
			/// -1 means not yet measured. The constructors call GetMetadata only when
			/// DecompressedSize is above zero, so a file not yet inflated (-1) or an empty one (0)
			/// goes through GetCompressedMetadata.
			/// </summary>
			public long CompressedSize = -1;
			public long DecompressedSize = -1;

			public bool isDecompressed = false;

			public string SensorName = "Unknown";

			public List<Dataset> PreexistingDatasets = null;

			/// <summary>
			/// Read positions saved when streams are advanced or released; -1 until recorded.
			/// </summary>
			public long LastCompressedPosition = -1;
			public MemoryStream CompressedStream = null;

			public long LastDecompressedPosition = -1;
			public MemoryStream DecompressedStream = null;
			/// <summary>
			/// Decompressor wrappers over CompressedStream, created by the path constructor for
			/// GZIP and Unix compression and advanced through DecompressChunk.
			/// </summary>
			GZipStream GZipStream = null;
			ICSharpCode.SharpZipLib.Lzw.LzwInputStream LZWStream = null;

			public bool CorrectLiveData = false;

			public bool OverridePosition = false;

			public double PlatformHeading = 0;
			/// <summary>
			/// -99999 is the unset value for the platform position fields.
			/// </summary>
			public double PlatformLatitude = -99999;
			public double PlatformLongitude = -99999;
			public double PlatformAltitude = -99999;
			public string OverrideRadarName = null;
			
			public bool UseNMEAData = false;

			//Takes a path to a file
			public DataFile(string Path)
			{
				// An empty path leaves every field at its default: Unknown format and type, not
				// ingestible, no streams.
				if (Path == "")
					return;

				// Doubled backslashes after any leading network-share pair are collapsed to one so
				// the filename split below finds the last separator.
				FilePath = Path.StartsWith("\\\\") ? "\\\\" + Path.Substring(2).Replace("\\\\", "\\") : Path.Replace("\\\\", "\\");
				// The name follows the last separator (\ or /); with none, LastIndexOfAny returns -1
				// and the whole path becomes FileName.
				FileName = FilePath.Substring(FilePath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);

				//Determine an estimate of the type of the file coming in
				CompressionType = Inflator.GetCompression(FilePath);
				// For a compressed file this on-disk length is the compressed size.
				Info = new FileInfo(FilePath);
				CompressedSize = Info.Length;

				if (CompressionType == CompressionType.None)
				{
					// Uncompressed files are read fully into DecompressedStream here, so
					// DecompressedSize is known before detection runs.
					Decompress();
				}
				else if (CompressionType == CompressionType.ZIP)
				{
					// Zip archives are not opened here; a GPK name only presets the format, and
					// GetCompressedMetadata inspects the archive.
					if (FileName.StartsWith("GPK"))
						Format = FileFormat.GURU_PK;
				}
				else
				{
					// Other compression types load the whole compressed file into memory next to
					// an empty output stream; nothing is inflated yet, so DecompressedSize stays
					// -1.
					CompressedStream = new MemoryStream(File.ReadAllBytes(FilePath));
					LastCompressedPosition = CompressedStream.Position;
					DecompressedStream = new MemoryStream();

					if (CompressionType == CompressionType.Unix)
						LZWStream = new ICSharpCode.SharpZipLib.Lzw.LzwInputStream(CompressedStream);
					else if (CompressionType == CompressionType.GZIP)
						GZipStream = new GZipStream(CompressedStream, CompressionMode.Decompress);
				}

				// Any exception from detection, including those thrown for malformed or
				// unrecognised content, downgrades the file to Unknown and not ingestible instead
				// of failing construction.
				try
				{
					if (DecompressedSize > 0)
						GetMetadata();
					else
						GetCompressedMetadata();
				}
				catch (Exception)
				{
					Format = FileFormat.Unknown;
					Type = DataType.Unknown;
					isIngestible = false;
				}
			}

			//Takes a name of a file with a raw file, a stream, and a flag for a file format
			//We'll treat it as already being decompressed for our purposes (since DOIT will send us decompressed files)
			public DataFile(string filename, MemoryStream m, FileFormat frmt)
			{
				// No file on disk backs this object: Info is null and the compressed size is just
				// the stream length.
				FilePath = "";
				FileName = filename;
				CompressionType = CompressionType.None;
				Info = null;
				CompressedSize = m.Length;

				Format = frmt;
				DecompressedStream = m;
				DecompressedSize = m.Length;
				// Rewound so detection reads from the first byte.
				DecompressedStream.Position = 0;
				
				try
				{
					// A zero-length stream goes to GetCompressedMetadata. If that fails the NEXRAD
					// and GPK checks, it runs a decompression that does nothing for None and then
					// calls GetMetadata anyway.
					if(DecompressedSize > 0)
						GetMetadata();
					else
						GetCompressedMetadata();
				}
				catch (Exception)
				{
					Format = FileFormat.Unknown;
					Type = DataType.Unknown;
					isIngestible = false;
				}
			}

			/// <summary>
			/// Probes the decompressed content against each format in a fixed order and takes the
			/// first match. Later branches test only file-name patterns, so content checks must
			/// stay ahead of them. Throws when a recognised format is malformed or nothing matches.
			/// </summary>
			public void GetMetadata()
			{
				// The reader is never disposed, because that would close DecompressedStream; its
				// buffering moves the stream, hence the rewind after the peek.
				StreamReader SR = new StreamReader(DecompressedStream);

				char[] First10Characters = new char[10];
				SR.Read(First10Characters, 0, 10);
				DecompressedStream.Position = 0;

				if (DORADESweep.isDORADE(First10Characters))
				{
					// -1 means no RADD block was found; a position past the end is treated as a
					// bad file too.
					long RadarDescriptionPosition = DORADESweep.SeekBlock("RADD",this);
					
					if (RadarDescriptionPosition != -1 && RadarDescriptionPosition < DecompressedStream.Length)
					{
						//DORADE Files are nominally big-endian, but little is used as well (and there is no full-proof way to determine whether a given product uses big/little)
						VariableBinaryReader R = new VariableBinaryReader(DecompressedStream);
						R.SetEndianness(DORADESweep.BigEndian(this));
						R.BaseStream.Position = RadarDescriptionPosition;

						RadarDescription rd = new RadarDescription(R);
						DecompressedStream.Position = 0;

						// The sensor name joins the radar name with, in parentheses, the band
						// Radar.GetBand returns for the first listed frequency.
						SensorName = rd.RadarName + " (" + Radar.GetBand(rd.Frequencies[0]) + ")";
						Format = FileFormat.DORADESweep;
						Type = DataType.Raw;
						isIngestible = true;
					}
					else
					{
						throw new Exception("Bad Sweepfile");
					}
				}
				else if (NEXRADVolume.isNEXRADVolume(First10Characters))
				{
					if (NEXRADVolume.isGoodFile(DecompressedStream))
					{
						SensorName = NEXRADVolume.GetSensorName(DecompressedStream);

						if (SensorName == null)
						{
							// Falls back to the first four characters of the file name, suffixed "
							// (S)" if RadarIndex knows it and " (U)" otherwise. A name shorter
							// than four characters throws, and the constructor catches it.
							SensorName = FileName.Substring(0, 4);
							
							if (RadarIndex.RadarEntries.ContainsKey(SensorName))
								SensorName += " (S)";
							else
								SensorName += " (U)";
						}

						Format = FileFormat.NEXRADMessage;
						Type = DataType.Raw;
						isIngestible = true;
					}
					else
					{
						throw new Exception("Bad Msg31 Volume");
					}
				}
				else if (HRDGrid.isHRDGrid(DecompressedStream))
				{
					SensorName = "NOAA P3 LF (C)";
					Format = FileFormat.HRDGrid;
					Type = DataType.Derivative;
					isIngestible = true;
				}
				else if (SigmetRAWFile.isSigmetRAWFile(this))
				{
					SensorName = SigmetRAWFile.GetSensorName(this);
					Format = FileFormat.SigmetRAW;
					Type = DataType.Raw;
					isIngestible = true;
				}
				else if (UFVolume.isUFVolume(this))
				{
					SensorName = UFVolume.GetSensorName(this);
					Format = FileFormat.UFVolume;
					Type = DataType.Raw;
					isIngestible = true;
				}
				else if (FileName.StartsWith("cfrad") || FileName.StartsWith("HWX"))
				{
					SensorName = CFRadialVolume.GetSensorName(this);

					Format = FileFormat.CFRadial;
					Type = DataType.Raw;

					try
					{
						// Marked ingestible only if the NetCDF library can open the file
						// read-only; the dataset is disposed right away.
						NetCDFDataSet cfr = new NetCDFDataSet(FilePath, ResourceOpenMode.ReadOnly);

						if (cfr != null)
							isIngestible = true;
						cfr.Dispose();
					}
					catch
					{
						isIngestible = false;
					}
				}
				else if (FileName.EndsWith(".tif") || FileName.EndsWith(".tiff"))
				{
					SensorName = "GeoTIFF";
					Format = FileFormat.GeoTIFF;
					Type = DataType.Raw;
					isIngestible = true;
				}
				else if (FileName.EndsWith(".mdv") || MDVFile.isMDVFile(this))
				{
					SensorName = "MDV";
					Format = FileFormat.MDVFile;
					Type = DataType.Raw;
					isIngestible = true;
				}
				else if (GURUGridFile.isGURUGridFile(this))
				{
					SensorName = GURUGridFile.GetSensorName(this);
					Format = FileFormat.GURUGridFile;
					Type = DataType.Derivative;
					isIngestible = true;
				}
				else if (FileName.EndsWith(".nc")) //NOAA GOES NetCDF file
				{
					// A .nc file is accepted only when its global metadata has project equal to
					// GOES; otherwise nothing is set and nothing is thrown, so Format, Type and
					// isIngestible keep their earlier values.
					using (NetCDFDataSet nc = new NetCDFDataSet(FilePath))
					{
						Dictionary<string, object> md = nc.Metadata.AsDictionary();
						if (md.ContainsKey("project"))
						{
							string proj = md["project"].ToString();
							if (proj == "GOES")
							{
								SensorName = "GOES East";
								Format = FileFormat.NetCDF_GOES;
								Type = DataType.Raw;
								isIngestible = true;
							}
						}
					}
				}
				else if (FileName.StartsWith("swath.") && FileName.EndsWith(".txt"))
				{
					String text = System.IO.File.ReadAllText(FilePath);
					// Only the header is parsed (no data), which is enough to read the sensor
					// name.
					GURU2.Data.Data_Sources.Grid.SwathASCII swath = GURU2.Data.Data_Sources.Grid.SwathASCII.fromText_nodata(text);

					SensorName = swath.Sensor;
					Format = FileFormat.SwathASCII;
					Type = DataType.Derivative;
					isIngestible = true;
				}
				else if (FileName.EndsWith(".pvol.h5"))
				{
					SensorName = GURU2.Data.ODIM.GetSensorName(DecompressedStream);
					Format = FileFormat.ODIM;
					Type = DataType.Raw;
					isIngestible = true;
				}
				else
				{
					// Caught by the constructors, which reset the file to Unknown.
					throw new Exception("Unknown File Type");
				}
			}

			//This function lets us scan the file to get its format 
			//(IE, its hidden format, which the user may not have explicitly told us)
			//without fully decompessing it
			public void GetCompressedMetadata()
			{
				// NEXRAD is probed directly on the compressed data, with the same four-character
				// fallback and (S)/(U) suffix as GetMetadata.
				if (NEXRADVolume.isNEXRADVolume(this, CompressionType))
				{
					SensorName = NEXRADVolume.GetSensorName(this, CompressionType);

					if (SensorName == null)
					{
						SensorName = FileName.Substring(0, 4);

						if (RadarIndex.RadarEntries.ContainsKey(SensorName))
							SensorName += " (S)";
						else
							SensorName += " (U)";
					}

					Format = FileFormat.NEXRADMessage;
					Type = DataType.Raw;
					isIngestible = true;
				}
				else if (FileName.ToUpper().StartsWith("GPK") && FileName.ToLower().EndsWith(".zip"))
				{
					// A GPK package must contain guru-pk.txt whose first line is [GURU-PK].
					// Otherwise nothing is set and the file keeps its preset format with
					// isIngestible false.
					ZipArchive archive = ZipFile.Open(FilePath, ZipArchiveMode.Read);

					if (archive.Entries.Select(x => x.FullName).Contains("guru-pk.txt"))
					{
						ZipArchiveEntry bt = archive.GetEntry("guru-pk.txt");

						StreamReader SR = new StreamReader(bt.Open());
						if (SR.ReadLine() == "[GURU-PK]")
						{
							string s = SR.ReadToEnd();
							s = s.Replace("\r", "");
							// Line endings are normalised to \n and blank lines dropped before the
							// tagged lines are searched.
							string[] data = s.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

							int GPKVersion = -1;
							var GPKFormatLines = data.Where(x => x.StartsWith("VRSN"));

							if (GPKFormatLines.Count() > 0)
							{
								// The version is the second space-separated token of the first
								// VRSN line, so "VRSN 2" gives 2. A missing token or a non-numeric
								// value throws, as does a missing VRSN line just below.
								GPKVersion = Convert.ToInt32(GPKFormatLines.ElementAt(0).Split(new char[] { ' ' })[1]);
							}

							if (GPKVersion == -1)
							{
								throw new Exception("Unsupported GURU PK version.");
							}

							var SensorSearch = data.Where(x => x.StartsWith("SNSR"));
							if (SensorSearch.Count() > 0)
							{
								// Substring(5) skips the four-letter tag and one separator, so
								// "SNSR ABCD" yields "ABCD".
								SensorName = SensorSearch.ElementAt(0).Substring(5);
							}

							Format = FileFormat.GURU_PK;
							Type = DataType.Raw;
							isIngestible = true;
						}
						SR.Close();
					}
					archive.Dispose();
				}
				else
				{
					// Any other compressed file is inflated completely into memory, then
					// identified from its content.
					CompleteDecompress();
					GetMetadata();
				}
			}

			public void Decompress()
			{
				//Decompresses a file at its fullest, used to get metadata about a file including its underlying potentially compressed makeup
				//and its type
				DecompressedStream = Inflator.Decompress(FilePath);
				DecompressedSize = DecompressedStream.Length;
				// isDecompressed is set only here, not by CompleteDecompress.
				isDecompressed = true;
			}

			/// <summary>
			/// Inflates one more chunk into DecompressedStream and returns the Inflator helper's
			/// result, which CompleteDecompress treats as a request to call again. None, ZIP and
			/// any other type return false at once.
			/// </summary>
			public bool DecompressChunk()
			{
				switch (CompressionType)
				{
					case CompressionType.BZIP:
						bool cb = Inflator.DecompressBZIPChunk(ref CompressedStream, ref DecompressedStream);
						// Only the BZIP path records the compressed read position, since it reads
						// CompressedStream directly rather than through a wrapper stream.
						LastCompressedPosition = CompressedStream.Position;
						return cb;
					case CompressionType.GZIP:
						return Inflator.DecompressGZipChunk(ref GZipStream, ref DecompressedStream);
					case CompressionType.Unix:
						return Inflator.DecompressLZWChunk(ref LZWStream, ref DecompressedStream);
					default:
						return false;
				}

			}

			/// <summary>
			/// Calls DecompressChunk until it returns false, then records the final decompressed
			/// length.
			/// </summary>
			public void CompleteDecompress()
			{
				bool s = DecompressChunk();

				while (s)
				{
					s = DecompressChunk();
				}

				DecompressedSize = DecompressedStream.Length;
			}

			/// <summary>
			/// Keeps the detected metadata but drops the file handle and both streams, saving their
			/// positions first.
			/// </summary>
			public void Free()
			{
				Info = null;

				if (CompressedStream != null)
				{
					LastCompressedPosition = CompressedStream.Position;
					CompressedStream.Close();
					CompressedStream = null;
				}

				if (DecompressedStream != null)
				{
					// Position is read only from a seekable stream; the reference is dropped
					// either way.
					if (DecompressedStream.CanSeek)
					{
						LastDecompressedPosition = DecompressedStream.Position;
						DecompressedStream.Close();
					}

					DecompressedStream = null;
				}

				// Forces a full collection so the released stream buffers are reclaimed at once.
				GC.Collect();
			}
		}
    }
  }

  namespace CUDA
  {
	/// <summary>
	/// One device's share of a task: a kernel range starting at StartIndex of length Count, passed
	/// as the object argument to Task.Launch.
	/// </summary>
	public class KernelParameters
	{
		public int StartIndex = -1;
		public int Count = -1;
		public Device GPU = null;
		
		public KernelParameters(int inStartIndex, int inCount, Device inGPU)
		{
			StartIndex = inStartIndex;
			Count = inCount;
			GPU = inGPU;
		}
	}

	/// <summary>
	/// All state is static and process-wide. Initialize must have added at least one device before
	/// a task runs, because RunTask takes the first entry of Devices.
	/// </summary>
	public class Controller
	{
		public static bool CUDAEnabled = false;
		public static List<Device> Devices = new List<Device>();

		static Task CurrentTask = null;
		static ConcurrentQueue<Task> TaskQueue = new ConcurrentQueue<Task>();
		static bool isProcessing = false;

		/// <summary>
		/// When set, the queue processor stops after its current task; ProcessQueue clears it on
		/// exit so a later QueueTask can start a fresh processor.
		/// </summary>
		static Wrapper<bool> QueueProcessorThreadKill = new Wrapper<bool>() { Value = false };

		public static Wrapper<bool> MonitorThreadKill = new Wrapper<bool>();
		
		//Queries driver information to determine ability to use CUDA
		public static void Initialize()
		{
			try
			{
				var gpus = Cudafy.Host.CudafyHost.GetDeviceProperties(Cudafy.eGPUType.Cuda, true);

				// Devices with compute capability major above 8 are skipped; every other device is
				// added.
				foreach (var gpu in gpus)
				{
					//Check that GPU architecture requirement is supported. If not, skip adding to Control.Devices
					if (gpu.Capability.Major > 8)
						continue;

					Device temp = Device.FromGPUProperties(gpu);
					Devices.Add(temp);
				}
			}
			catch
			{
				//no cuda-supported device present
			}

			// CUDAEnabled is true only when at least one device was added; a driver error leaves
			// it false.
			if (Devices.Count > 0)
				CUDAEnabled = true;
		}

		public static List<Device> GetDevices()
		{
			return Devices;
		}

		//Adds a task to the control queue
		public static void QueueTask(Task ParallelTask)
		{
			// Enqueued before the flag check so a processor that is already running picks the task
			// up.
			TaskQueue.Enqueue(ParallelTask);

			//If the queue is not currently being processed, start processing it
			if (!isProcessing)
			{
				// The flag is set before launch so later calls don't start a second processor.
				isProcessing = true;
				ThreadManager.LaunchThread(new ThreadStart(ProcessQueue), ref QueueProcessorThreadKill, "CUDA Queue Processor", ThreadPriority.Normal);
			}
		}

		//Fires off tasks in the order they were queued
		public static void ProcessQueue()
		{
			// Drains the queue in FIFO order. Each RunTask blocks until its kernels finish, and
			// the kill flag is checked between tasks.
			while (TaskQueue.Count > 0)
			{
				Task Work = null;
				bool result = TaskQueue.TryDequeue(out Work);

				if (result)
				{
					RunTask(Work);
				}

				if (QueueProcessorThreadKill.Value == true)
					break;
			}

			isProcessing = false;
			QueueProcessorThreadKill.Value = false;
		}
	
		//Runs a task on the first available GPU
		//And then waits until all of the kernels are finished before
		//returning
		private static void RunTask(Task ParallelTask)
		{
			// Prelaunch runs on the queue thread before any device thread starts.
			ParallelTask.ExecutePrelaunch();

			// One kill flag slot is made per known device, but only devices in DevicestoUse get a
			// thread and a flag.
			ParallelTask.ThreadKillers = new Wrapper<bool>[Devices.Count];
			List<Thread> ControlThreads = new List<Thread>();

			//For each GPU, launch a thread to handle monitoring
			List<Device> DevicestoUse = new List<Device>();
			// Only the first device is used, so the loop below runs once.
			DevicestoUse.Add(Devices.First());

			int TotalCUDAKernels = ParallelTask.GetTotalKernels();

			int TotalCUDAKernelsUsed = 0;
			for (int i = 0; i < DevicestoUse.Count; i++)
			{
				Device corer = DevicestoUse[i];
				int count = (int)(TotalCUDAKernels * corer.ComputeScore / TotalCUDAKernels);
				// With one device this branch sets the count, e.g. 1000 total kernels gives count
				// 1000 - 0 - 1 = 999 and KernelParameters(0, 999, device).
				if (i == DevicestoUse.Count - 1)
					count = TotalCUDAKernels - TotalCUDAKernelsUsed - 1;

				// The kernel total and task name are stored on the Device so other code can read
				// them while the thread runs.
				corer.TaskKernelsTotal = count;
				corer.CurrentTask = ParallelTask.GetName();

				KernelParameters KP = new KernelParameters(TotalCUDAKernelsUsed, count, corer);

				ParallelTask.ThreadKillers[i] = new Wrapper<bool>();
				// Each device thread runs ParallelTask.Launch with its KernelParameters, under a
				// thread name built from the task and device names.
				ControlThreads.Add(ThreadManager.LaunchThread(new ParameterizedThreadStart(ParallelTask.Launch), KP, ref ParallelTask.ThreadKillers[i], ParallelTask.GetName()+" ("+corer.Name+")", ThreadPriority.Normal));
			}

			//Wait until all kernels have been completed
			//Utilize polling VS refactoring event catching. In the case of
			//self-canceling workloads, Event-driven code becomes unmanageable and unreliable
			bool allFinished = false;
			// Polls every 30 ms and resets any device whose thread has ended to idle values (Idle,
			// 0 of 1 kernels). Devices[i] lines up with ControlThreads[i] because only the first
			// device is launched.
			while (!allFinished)
			{
				for(int i=0; i<ControlThreads.Count; i++)
				{
					if(!ControlThreads[i].IsAlive)
					{
						Devices[i].CurrentTask = "Idle";
						Devices[i].TaskKernelsCompleted = 0;
						Devices[i].TaskKernelsTotal = 1;
					}
				}

				allFinished = AllThreadsTerminated(ControlThreads);
				Thread.Sleep(30);
			}
		}

		/// <summary>
		/// An empty list counts as all terminated.
		/// </summary>
		private static bool AllThreadsTerminated(List<Thread> Threads)
		{
			foreach (Thread t in Threads)
			{
				if (t.IsAlive)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Blocks the calling thread, refreshing the coprocessor window every 30 ms until
		/// MonitorThreadKill is set.
		/// </summary>
		public static void MonitorTasks()
		{
			while (!MonitorThreadKill.Value)
			{
				Program.winMain.winCoprocessor.Update();
				Thread.Sleep(30);
			}
		}
	}

	/// <summary>
	/// One GPU as described by driver properties, plus live progress fields for the task it is
	/// running.
	/// </summary>
	public class Device
	{
		public string Name = "Unknown";
		public int ID = -1;
		public int Multiprocessors = -1;
		public int ThreadsPerMultiprocessor = -1;
		public int ThreadsPerBlock = -1;
		public double ClockSpeed = double.NegativeInfinity;
		public double Memory = double.NegativeInfinity;
		public int ComputeMajor = -1;
		public int ComputeMinor = -1;
		public int CoresPerMultiprocessor = -1;
		public double ComputeScore = double.NegativeInfinity;
		public int CUDACores = -1;

		public string CurrentTask = "Idle";

		public int TaskKernelsCompleted = 0; //Default to 0 since it acts as a divisor
		public int TaskKernelsTotal = 1; //Default to 1 to prevent div0 for idle kernels

		public Device(string CName, int CID, int CMultiprocessors, int CThreadsPerMultiprocessor, int CThreadsPerBlock, double CClockSpeed, double CMemory, int CComputeMajor, int CComputeMinor)
		{
			Name = CName;
			ID = CID;
			Multiprocessors = CMultiprocessors;
			ThreadsPerMultiprocessor = CThreadsPerMultiprocessor;
			ThreadsPerBlock = CThreadsPerBlock;
			// The raw clock rate is divided by 1000, and memory is converted to MiB, e.g.
			// 4294967296 gives 4096.
			ClockSpeed = CClockSpeed / 1000.0;
			Memory = CMemory / 1024.0 / 1024.0;
			ComputeMajor = CComputeMajor;
			ComputeMinor = CComputeMinor;
			CoresPerMultiprocessor = GetCoresPerMultiprocessor(ComputeMajor, ComputeMinor);
			// E.g. 20 multiprocessors with 128 cores each at ClockSpeed 1500 gives 20 × 128 × 1500
			// / 1000000 = 3.84.
			ComputeScore = Multiprocessors * CoresPerMultiprocessor * ClockSpeed / 1000000.0;
			CUDACores = (Multiprocessors * CoresPerMultiprocessor);
		}

		public override string ToString()
		{
			String ret = "";

			// Produces "name (score) / cores SP @ clock MHz / memory MiB", with the score to two
			// decimals.
			ret += (Name + " (" + ComputeScore.ToString("0.00") + ") / ");
			ret += ((Multiprocessors * CoresPerMultiprocessor) + " SP @ " + ClockSpeed.ToString("0") + " MHz" + " / ");
			ret += (Memory.ToString("0") + " MiB");

			return ret;
		}

		public static Device FromGPUProperties(Cudafy.Host.GPGPUProperties gpu)
		{
			return new Device(gpu.Name, gpu.DeviceId, gpu.MultiProcessorCount, gpu.MaxThreadsPerMultiProcessor, gpu.MaxThreadsPerBlock, gpu.ClockRate, gpu.TotalMemory, gpu.Capability.Major, gpu.Capability.Minor);
		}

		//From NVIDIA CUDA Compiler Driver NVCC, the number of cores per symmetric multiprocessor
		//is given by the below rules. See:
		//https://docs.nvidia.com/cuda/cuda-compiler-driver-nvcc/index.html#virtual-architecture-feature-list
		private static int GetCoresPerMultiprocessor(int ComputeMajor, int ComputeMinor)
		{
			// Major 1 gives 8; 2.1 gives 48 and other 2.x 32; 3 gives 192; 5 gives 128; 6.1 and
			// 6.2 give 128 and other 6.x 64; 7 gives 64. Any other major, e.g. 4 or 8, gives -1,
			// which makes ComputeScore and CUDACores negative.
			if (ComputeMajor == 1)
				return 8;
			else if (ComputeMajor == 2)
			{
				if (ComputeMinor == 1)
					return 48;
				else
					return 32;
			}
			else if (ComputeMajor == 3)
				return 192;
			else if (ComputeMajor == 5)
				return 128;
			else if (ComputeMajor == 6)
			{
				if (ComputeMinor == 1 || ComputeMinor == 2)
					return 128;
				else
					return 64;
			}
			else if (ComputeMajor == 7)
			{
				return 64;
			}
			return -1;
		}
	}

	/// <summary>
	/// Controller runs a task by calling ExecutePrelaunch once and using GetTotalKernels to size
	/// the kernel split. It then calls Launch on each device thread with a KernelParameters object.
	/// RunTask fills ThreadKillers with one slot per known device before launching.
	/// </summary>
	public abstract class Task
	{
		public delegate void LaunchDelegate(object KernelParameters);

		public Wrapper<bool>[] ThreadKillers;

		public abstract void Compile();

		public abstract void ExecutePrelaunch();
		public abstract void Launch(object KernelParameters);
		public abstract string GetName();

		public abstract double GetProgress();
		public abstract int GetCompletedKernels();
		public abstract int GetTotalKernels();
	}
  }
}
