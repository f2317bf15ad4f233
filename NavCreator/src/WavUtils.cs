/*
 * Processes WAV audio held in streams: peak normalisation, gain with RMS and peak measurement,
 * silence trimming with fades, joining files, and a speed suffix for names. Most operations have
 * three layers. A core overload works on a WaveFileReader. A Stream overload rewinds the input to
 * position 0 and wraps it in a reader, so the input must be seekable. A MemoryStream overload
 * creates the output and can close the input afterwards. Each writer is flushed but not disposed,
 * and output streams are left where writing ended.
 */
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace NavCreator
{
    public static class WavUtils
    {
        /// <summary>
        /// Peak-normalises so the loudest sample reaches full scale (1.0). For example, a peak of
        /// 0.5 doubles every sample. Silence is written unchanged.
        /// </summary>
        public static void Normalize(WaveFileReader reader, Stream outStream)
        {
            // Get the standard output format from the original audio
            WaveFileWriter writer = new WaveFileWriter(outStream, reader.WaveFormat);

            // First pass to get the maximum amplitude of the audio
            float maxAmplitude = 0;
            float[] frame;
            while ((frame = reader.ReadNextSampleFrame()) != null)
            {
                foreach (float s in frame)
                {
                    float amplitude = Math.Abs(s);
                    if (amplitude > maxAmplitude)
                        maxAmplitude = amplitude;
                }
            }

            // Reset the stream position to the beginning of the audio
            reader.Position = 0;

            // Second pass to write the normalized audio data
            float[] normalizedFrame;
            // This second read starts over because of the position reset above; without that
            // reset, ReadNextSampleFrame would return null at once and nothing would be written.
            while ((normalizedFrame = reader.ReadNextSampleFrame()) != null)
            {
                foreach (float s in normalizedFrame)
                {
                    // Normalize the sample and write it to the file
                    float normalizedSample = maxAmplitude > 0 ? s / maxAmplitude : s;
                    writer.WriteSample(normalizedSample);
                }
            }

            // Finalize the writing process
            writer.Flush();
        }

        /// <summary>
        /// The returned stream is not rewound, so callers must seek to 0 before reading it.
        /// </summary>
        public static MemoryStream Normalize(Stream inputStream, bool disposeInputStream = false)
        {
            MemoryStream outStream = new MemoryStream();
            Normalize(inputStream, outStream);

            if (disposeInputStream)
            {
                inputStream.Close();
                inputStream.Dispose();
            }

            return outStream;
        }
        public static void Normalize(Stream inputStream, Stream outStream)
        {
            // point at the beginning of the stream
            inputStream.Position = 0;
            using WaveFileReader reader = new WaveFileReader(inputStream);
            // The reader is disposed when this method returns, after the core overload has
            // finished writing.
            Normalize(reader, outStream);
        }

        public static MemoryStream ApplyGain(Stream inputStream, float Gain, out AudioPowerData powerData, bool disposeInputStream = false)
        {
            MemoryStream outStream = new MemoryStream();
            ApplyGain(inputStream, outStream, Gain, out powerData);

            if (disposeInputStream)
            {
                inputStream.Close();
                inputStream.Dispose();
            }

            return outStream;
        }

        /// <summary>
        /// Every sample is multiplied by Gain and written out. powerData describes this scaled
        /// output, not the input.
        /// </summary>
        public static void ApplyGain(Stream inputStream, Stream outStream, float Gain, out AudioPowerData powerData)
        {

            powerData = new AudioPowerData();
            try
            {
                // Both streams are rewound, so the output is overwritten from its start.
                inputStream.Position = 0;
                outStream.Position = 0;

                using WaveFileReader reader = new WaveFileReader(inputStream);
                // Get the standard output format from the original audio
                WaveFileWriter writer = new WaveFileWriter(outStream, reader.WaveFormat);

                // point at the beginning of the stream
                reader.Position = 0;

                // calculate power data and apply gain 
                float sum = 0;
                float peakLevel = 0;
                float[] frame;

                while ((frame = reader.ReadNextSampleFrame()) != null)
                {
                    foreach (float s in frame)
                    {
                        // With Gain 2, for example, a sample of 0.3 becomes 0.6.
                        float AudioSample = s * Gain;

                        writer.WriteSample(AudioSample);

                        // The sum is kept in float and uses all channels' interleaved samples
                        // together.
                        sum += AudioSample * AudioSample;
                        if (Math.Abs(AudioSample) > peakLevel)
                            peakLevel = Math.Abs(AudioSample);
                    }
                }
                writer.Flush();


                // ----------- POWER CALCULATION (on the processed audio) -----------
                powerData.RMS = Math.Sqrt((double)sum / (reader.SampleCount * reader.WaveFormat.Channels));
                // A peak of 0.5 gives about -6.02 dB. Silent audio gives log10(0), which is
                // negative infinity.
                powerData.PeakAsdB = 20 * Math.Log10(peakLevel);
            }
            catch (Exception Error)
            {
                // A failure is shown in a message box rather than thrown; powerData keeps any
                // fields already set, which are zero if the failure came before the power
                // calculation.
                MessageBox.Show(Error.Message);
            }
        }

        /// <summary>
        /// A null input returns immediately, and any exception is swallowed, so outStream may be
        /// left empty or only partly written.
        /// </summary>
        public static void TrimSilence(Stream inputStream, Stream outStream, float threshold, int fadeMs)
        {
            if (inputStream == null)
                return;

            try
            {
                inputStream.Position = 0;
                using WaveFileReader reader = new WaveFileReader(inputStream);
                TrimSilence(reader, outStream, threshold, fadeMs);
            }
            catch { }
        }

        
        public static MemoryStream TrimSilence(Stream inputStream, float threshold, int fadeMs, bool disposeInputStream = false)
        {
            MemoryStream outStream = new MemoryStream();
            TrimSilence(inputStream, outStream, threshold, fadeMs);

            if (disposeInputStream)
            {
                inputStream.Close();
                inputStream.Dispose();
            }

            return outStream;
        }


        public static void TrimSilence(WaveFileReader reader, Stream outStream, float threshold, int fadeMs = 20)
        {
            // Converts the fade length from milliseconds to interleaved samples; for 44.1 kHz
            // 16-bit mono, 20 ms is 1764 bytes divided by 2 bytes per sample, giving 882 samples.
            int fadeSampleCount = reader.WaveFormat.ConvertLatencyToByteSize(fadeMs) / (reader.WaveFormat.BitsPerSample / 8);

            // The whole file is buffered as interleaved samples, so every index below counts
            // samples rather than frames.
            List<float> sample = new List<float>();
            float[] frame;
            while ((frame = reader.ReadNextSampleFrame()) != null)
                foreach (float s in frame)
                    sample.Add(s);

            int sampleFrom = 0;
            // If no sample reaches the threshold, these defaults keep the whole clip; for empty
            // audio sampleTo is -1 and the output is an empty WAV.
            int sampleTo = sample.Count - 1; 

            // find first sample
            for (int i = 0; i < sample.Count; i++)
            {
                // The threshold is in dB relative to full scale, so -40 keeps samples with
                // magnitude of at least 0.01; a zero sample gives negative infinity and never
                // passes.
                if (20 * Math.Log10(Math.Abs(sample[i])) >= threshold)
                {
                    sampleFrom = i;
                    break;
                }
            }

            // find last sample
             for (int i = sample.Count - 1; i >= 0; i--)
            {
                if (20 * Math.Log10(Math.Abs(sample[i])) >= threshold)
                {
                    sampleTo = i;
                    break;
                }
            }

            // Both fade regions start at a detected boundary and run forward by fadeSampleCount,
            // clamped to the last index. The fade-in therefore ramps the audio just after the
            // first loud sample, and the fade-out covers the tail after the last one.
            int fadeOutFrom = Math.Min(sampleTo + fadeSampleCount, sample.Count - 1);
            int fadeInTo = Math.Min(sampleFrom + fadeSampleCount, sample.Count - 1);

            FadeIn(sample, sampleFrom, fadeInTo);
            FadeOut(sample, sampleTo, fadeOutFrom);

            // Keeps samples from sampleFrom up to but not including fadeOutFrom, the index FadeOut
            // scaled to zero.
            sample = sample.GetRange(sampleFrom, Math.Max(0, fadeOutFrom - sampleFrom));

            WaveFileWriter outFile = new WaveFileWriter(outStream, reader.WaveFormat);
            foreach (float s in sample)
                outFile.WriteSample(s);

            outFile.Flush();
        }

        static void FadeIn(List<float> sample, int sampleFrom, int sampleTo)
        {
            // Ramps the gain linearly from 0 to 1; for indices 100 to 110, sample 100 is
            // multiplied by 0, sample 105 by 0.5 and sample 110 by 1.
            int sampleCount = sampleTo - sampleFrom;

            if (sampleCount <= 0)
                return;

            for (int i = sampleFrom; i <= sampleTo; i++)
                sample[i] = sample[i] * (float)(i - sampleFrom) / sampleCount;
        }

        static void FadeOut(List<float> sample, int sampleFrom, int sampleTo)
        {
            int sampleCount = sampleTo - sampleFrom;

            if (sampleCount <= 0)
                return;

            // This mirrors FadeIn: the gain falls from 1 at sampleFrom to 0 at sampleTo.
            for (int i = sampleFrom; i <= sampleTo; i++)
                sample[i] = sample[i] * (float)(sampleTo - i) / sampleCount;
        }


        public static void Concatenate(string[] wavFiles, string outWavFile)
        {
            using Stream outStream = File.Open(outWavFile, FileMode.Create);
            Concatenate(wavFiles, outStream);
        }

        public static WaveFileWriter Concatenate(string[] wavFiles, Stream outStream)
        {
            // The output is always 44.1 kHz, 16-bit mono, and samples from each input are copied
            // as read with no format conversion.
            WaveFileWriter writer = new WaveFileWriter(outStream, new WaveFormat(44100, 16, 1));

            foreach(var file in wavFiles)
            {
                using WaveFileReader reader = new WaveFileReader(file);
                float[] frame;
                while ((frame = reader.ReadNextSampleFrame()) != null)
                    writer.WriteSamples(frame, 0, frame.Length);

                // Flushing after each input keeps the output header's lengths up to date as files
                // are appended.
                writer.Flush();
            }

            // The writer is returned undisposed, so the caller decides when it is closed.
            return writer;
        }
       
        public static string GetSuffix(int speed)
        {
            string suffix = string.Empty;
            // Speed 1 maps to "_hs", speed 2 to "_vhs", and any other value gives an empty suffix.
            switch (speed)
            {
                case 1:
                    suffix = "_hs";
                    break;
                case 2:
                    suffix = "_vhs";
                    break;

            }
            return suffix;
        }
    }
}
