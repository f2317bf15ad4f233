// Stand-in for the external audio editor (a host program) that NavCreator runs on a clip: it
// halves the level of the WAV file it is given and writes it back, so that the reload shows.
using System.IO;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length != 1 || !File.Exists(args[0]))
            return 1;
        byte[] edited;
        using (var reader = new WaveFileReader(args[0]))
        using (var output = new MemoryStream())
        {
            var halved = new VolumeSampleProvider(reader.ToSampleProvider()) { Volume = 0.5f };
            WaveFileWriter.WriteWavFileToStream(output, new SampleToWaveProvider16(halved));
            edited = output.ToArray();
        }
        File.WriteAllBytes(args[0], edited);
        return 0;
    }
}
