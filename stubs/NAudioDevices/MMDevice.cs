// Stand-in for NAudio's Core Audio classes (NAudio.Wasapi: MMDeviceEnumerator, MMDevice and
// AudioMeterInformation over the COM IMMDeviceEnumerator and IAudioMeterInformation): there is no
// sound card here. The default endpoint's peak is that of what WaveOut plays (Render) or WaveIn
// records (Capture) right now.
namespace NAudio.CoreAudioApi
{
    public enum DataFlow
    {
        Render = 0,
        Capture = 1,
    }

    public enum Role
    {
        Multimedia = 1,
    }

    public class MMDeviceEnumerator
    {
        public MMDevice GetDefaultAudioEndpoint(DataFlow dataFlow, Role role)
        {
            return new MMDevice(dataFlow);
        }
    }

    public class MMDevice
    {
        internal MMDevice(DataFlow dataFlow)
        {
            AudioMeterInformation = new AudioMeterInformation(dataFlow);
        }

        public AudioMeterInformation AudioMeterInformation { get; }
    }

    public class AudioMeterInformation
    {
        // Set by the playing and recording threads of WaveOut and WaveIn, 0..1.
        internal static volatile float RenderPeak;
        internal static volatile float CapturePeak;

        private readonly DataFlow _dataFlow;

        internal AudioMeterInformation(DataFlow dataFlow)
        {
            _dataFlow = dataFlow;
        }

        public float MasterPeakValue => _dataFlow == DataFlow.Capture ? CapturePeak : RenderPeak;
    }
}
