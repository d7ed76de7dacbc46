// Stand-in for CUDAfy.NET. The host reports no CUDA device, so GetDeviceProperties is empty and GetDevice
// fails; kernels keep their device-side types (GThread, GMath); a module records the kernels of the
// translated types and is saved to and loaded from a plain text file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Cudafy
{
    public enum eGPUType { Emulator, Cuda, OpenCL }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Struct | AttributeTargets.Field)]
    public class CudafyAttribute : Attribute { }

    public struct dim3
    {
        public int x, y, z;
    }

    /// <summary>The position of the running kernel thread in its block and grid.</summary>
    public class GThread
    {
        public dim3 threadIdx, blockIdx, blockDim, gridDim;
    }

    public static class GMath
    {
        public static float Sqrt(float x) { return (float)Math.Sqrt(x); }
        public static float Exp(float x) { return (float)Math.Exp(x); }
        public static float Pow(float x, float y) { return (float)Math.Pow(x, y); }
    }

    /// <summary>The kernels translated from a set of types, kept in a file of one kernel name a line.</summary>
    public class CudafyModule
    {
        public string Name { get; set; }
        public List<string> Functions { get; } = new List<string>();
        string checksum;

        public static CudafyModule TryDeserialize(string filename)
        {
            if (!File.Exists(filename)) return null;
            var lines = File.ReadAllLines(filename);
            var m = new CudafyModule { Name = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename)) };
            m.checksum = lines.FirstOrDefault();
            m.Functions.AddRange(lines.Skip(1));
            return m;
        }

        /// <summary>True when the recorded checksum matches the recorded kernel list.</summary>
        public bool TryVerifyChecksums() { return checksum == Checksum(); }

        public void Serialize() { File.WriteAllLines(Name + ".cdfy", new[] { Checksum() }.Concat(Functions)); }

        string Checksum() { return string.Join(";", Functions).GetHashCode().ToString("X8"); }
    }
}

namespace Cudafy.Translator
{
    public static class CudafyTranslator
    {
        public static CudafyModule Cudafy(params Type[] types)
        {
            var m = new CudafyModule { Name = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, types[0].Name) };
            foreach (var t in types)
                m.Functions.AddRange(t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
                    .Where(x => x.GetCustomAttributes(typeof(CudafyAttribute), false).Length > 0).Select(x => t.FullName + "." + x.Name));
            return m;
        }
    }
}

namespace Cudafy.Host
{
    public class GPGPUProperties
    {
        public string Name { get; set; }
        public int DeviceId { get; set; }
        public int MultiProcessorCount { get; set; }
        public int MaxThreadsPerMultiProcessor { get; set; }
        public int MaxThreadsPerBlock { get; set; }
        public int ClockRate { get; set; }
        public ulong TotalMemory { get; set; }
        public Version Capability { get; set; }
    }

    /// <summary>A CUDA device. None exists on this machine, so no instance is ever handed out.</summary>
    public abstract class GPGPU : IDisposable
    {
        public abstract IEnumerable<CudafyModule> Modules { get; }
        public abstract T[] Allocate<T>(T[] hostArray);
        public abstract T[,] Allocate<T>(T[,] hostArray);
        public abstract void CopyToDevice<T>(T[] hostArray, T[] devArray);
        public abstract void CopyToDevice<T>(T[,] hostArray, T[,] devArray);
        public abstract void CopyFromDevice<T>(T[] devArray, T[] hostArray);
        public abstract void CopyFromDevice<T>(T[,] devArray, T[,] hostArray);
        public abstract dynamic Launch(int gridSize, int blockSize);
        public abstract void LoadModule(CudafyModule module, bool unload);
        public abstract void UnloadModules();
        public abstract void Synchronize();
        public abstract void FreeAll();
        public abstract void Dispose();
    }

    public static class CudafyHost
    {
        /// <summary>The CUDA devices present: none, as the machine has no GPU.</summary>
        public static IEnumerable<GPGPUProperties> GetDeviceProperties(eGPUType type, bool useAdvanced)
        {
            return new GPGPUProperties[0];
        }

        public static GPGPU GetDevice(eGPUType type, int deviceId)
        {
            throw new ArgumentOutOfRangeException("deviceId", "No " + type + " device " + deviceId + " is present.");
        }
    }
}
