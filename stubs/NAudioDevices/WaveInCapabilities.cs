// Stand-in for NAudio's WaveInCapabilities and SupportedWaveFormat (NAudio.WinMM, the WAVEINCAPS of
// winmm.dll's waveInGetDevCaps): they describe the stand-in microphone of WaveIn.cs.
using System;

namespace NAudio.Wave
{
    public struct WaveInCapabilities
    {
        private readonly SupportedWaveFormat _supportedFormats;

        internal WaveInCapabilities(string productName, SupportedWaveFormat supportedFormats)
        {
            ProductName = productName;
            _supportedFormats = supportedFormats;
        }

        public string ProductName { get; }

        public bool SupportsWaveFormat(SupportedWaveFormat waveFormat)
        {
            return (_supportedFormats & waveFormat) == waveFormat;
        }
    }

    /// <summary>
    /// The WAVE_FORMAT_* flags of WAVEINCAPS.dwFormats.
    /// </summary>
    [Flags]
    public enum SupportedWaveFormat
    {
        WAVE_FORMAT_4M16 = 0x00000400,
    }
}
