/*
 * Runs audio samples through an ordered list of effect plugins. Transform passes one value through
 * each enabled plugin in list order, so each plugin's output is the next one's input. Both Process
 * overloads read a WAV source frame by frame, send every channel sample through Transform and
 * write the results to a writer over the output stream in the source's format, then return that
 * writer.
 */
using NAudio.Wave;
using System.Collections.Generic;
using System.IO;

namespace NavCreator
{
    class EffectsChain : List<EffectPlugin>
    {
        public float Transform(float sample)
        {
            // Disabled plugins pass the sample through unchanged; order matters, since a gain
            // stage before clipping gives a different result than after it.
            foreach (EffectPlugin e in this)
                sample = e.Enabled ? e.Transform(sample) : sample;
            return sample;
        }

        public WaveFileWriter Process(Stream inputStream, Stream outStream)
        {
            try
            {
                // Rewinds the input so the reader starts at the WAV header even if the stream was
                // just written.
                inputStream.Position = 0;
                using (WaveFileReader reader = new WaveFileReader(inputStream))
                {
                    WaveFileWriter writer = new WaveFileWriter(outStream, reader.WaveFormat);

                    float[] data;

                    // Each frame holds one float per channel, and null marks the end of the data.
                    while ((data = reader.ReadNextSampleFrame()) != null)
                        foreach (float sample in data)
                            writer.WriteSample(Transform(sample));

                    outStream.Position = 0;

                    writer.Flush();
                    // The writer is returned without being disposed, so closing it is left to the
                    // caller.
                    return writer;
                }
            }
            catch { return null; }
        }

        /// <summary>
        /// Takes an already open reader and leaves it open; unlike the stream overload, exceptions
        /// here reach the caller.
        /// </summary>
        public WaveFileWriter Process(WaveFileReader reader, Stream outStream)
        {
            WaveFileWriter writer = new WaveFileWriter(outStream, reader.WaveFormat);

            float[] data;

            while ((data = reader.ReadNextSampleFrame()) != null)
                foreach (float sample in data)
                    writer.WriteSample(Transform(sample));

            outStream.Position = 0;

            writer.Flush();
            return writer;
        }
    }
}
