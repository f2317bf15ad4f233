/*
 * Checks the audio and notation rules without opening any window: WavUtils trimming, normalizing
 * and gain; the gain and overdrive curves; Notation's regexes, symbol classes, reordering and
 * token replacement on the shipped BasicSymbols.ini; and DictionaryBindingList. Wav and Samples
 * convert between float samples and 44.1 kHz 16-bit mono WAV streams, and RecorderTests uses them
 * too. Notation keeps its state in statics, so LoadShippedSymbols resets the symbols, the syntax
 * and the regexes before each notation check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NAudio.Wave;
using NavCreator;
using Xunit;

namespace Tests
{
    public class RulesTests
    {
        /// <summary>
        /// A 44.1 kHz 16-bit mono WAV, the format the recorder and the export use.
        /// </summary>
        internal static MemoryStream Wav(IEnumerable<float> samples)
        {
            var stream = new MemoryStream();
            using (var writer = new WaveFileWriter(stream, new WaveFormat(44100, 16, 1)))
                foreach (var sample in samples)
                    writer.WriteSample(sample);
            // Returns a fresh stream over a copy of the bytes, because disposing the writer also
            // disposes the stream it wrote to; ToArray still works after that and includes the
            // completed header.
            return new MemoryStream(stream.ToArray());
        }

        internal static float[] Samples(MemoryStream wav)
        {
            var samples = new List<float>();
            // Reads from a copy, so the caller's stream position is left alone and the reader may
            // dispose its own stream.
            using (var reader = new WaveFileReader(new MemoryStream(wav.ToArray())))
            {
                float[] frame;
                // The files are mono, so each frame holds a single sample.
                while ((frame = reader.ReadNextSampleFrame()) != null)
                    samples.AddRange(frame);
            }
            return samples.ToArray();
        }

        static IEnumerable<float> Repeat(float value, int count) => Enumerable.Repeat(value, count);

        [Fact]
        public void TrimKeepsTheSoundFadedInOverFadeMs()
        {
            // -20 dB threshold; 10 ms at 44.1 kHz are 441 samples.
            var trimmed = Samples(WavUtils.TrimSilence(Wav(Repeat(0, 1000).Concat(Repeat(0.5f, 4410)).Concat(Repeat(0, 10000))), -20, 10));
            // The expected length counts 441 samples of fade before the sound and 4409 of the
            // sound; at index 220, halfway through the fade, 0.5·220/441 is about 0.25.
            Assert.Equal(4409 + 441, trimmed.Length);
            Assert.Equal(0, trimmed[0]);
            Assert.Equal(0.25, trimmed[220], 2);
            Assert.Equal(0.5, trimmed[4409], 2);
            // A sound that starts less than a fade before the end is kept too.
            Assert.NotEmpty(Samples(WavUtils.TrimSilence(Wav(Repeat(0, 1000).Concat(Repeat(0.5f, 100))), -20, 10)));
            // An empty clip gives an empty clip.
            Assert.Empty(Samples(WavUtils.TrimSilence(Wav(new float[0]), -20, 10)));
        }

        [Fact]
        public void NormalizeBringsThePeakToFullScale()
        {
            var normalized = Samples(WavUtils.Normalize(Wav(new[] { 0, 0.25f, -0.125f })));
            // The 0.25 peak is scaled by 4 to 1, so -0.125 becomes -0.5; rounding to three places
            // absorbs the 16-bit quantization.
            Assert.Equal(new[] { 0, 1, -0.5 }, normalized.Select(s => Math.Round(s, 3)));
        }

        [Fact]
        public void GainScalesTheSamplesAndMeasuresTheResult()
        {
            // 0.25 times 2 gives 0.5 in every sample, so the RMS is 0.5 and the peak is
            // 20·log10(0.5), about -6.02 dB.
            var louder = Samples(WavUtils.ApplyGain(Wav(Repeat(0.25f, 100)), 2, out var power));
            Assert.All(louder, s => Assert.Equal(0.5, s, 3));
            Assert.Equal(0.5, power.RMS, 3);
            Assert.Equal(-6.02, power.PeakAsdB, 2);
        }

        static void LoadShippedSymbols()
        {
            Ui.NewDocuments();
            var symbols = new DictionaryBindingList<string, string>();
            foreach (var symbol in new global::MIVENOR.IniFile(Ui.Documents + "/BasicSymbols.ini").ReadKeysInSection("Symbols"))
                symbols.Add(symbol.Key, symbol.Value);
            Notation.BasicNotation = symbols;
            // Difficulties precede, which matches the expectations of the first checks below.
            Notation.DifficultiesFollow = false;
            // Must run after any change to the symbols, as the test does again after editing one.
            Notation.PrepareRegexes();
        }

        [Fact]
        public void NotationRegexesFollowTheShippedSymbolsAndTheSyntax()
        {
            LoadShippedSymbols();
            Assert.True(Notation.IsCorner("3left"));
            Assert.False(Notation.IsCorner("left3"));
            Assert.False(Notation.IsCorner("3left3"));
            Assert.True(Notation.IsOpensOrTightens("tightens 2"));
            Assert.False(Notation.IsOpensOrTightens("opens"));
            Assert.False(Notation.IsOpensOrTightens("opens 2 long"));
            // Changes one symbol's text and rebuilds the regexes; LoadShippedSymbols then restores
            // the shipped set.
            Notation.BasicNotation.SetKeyValue(new EditableKeyValuePair<string, string>("Link2.Opens", "opens+"));
            Notation.PrepareRegexes();
            Assert.True(Notation.IsOpensOrTightens("opens+ 2"));
            LoadShippedSymbols();
            Assert.True(Notation.IsDifficulty("12"));
            Assert.False(Notation.IsDifficulty("1a"));
            // Flipping the flag without rebuilding changes which order counts as a corner; it is
            // set back at the end because the state is static.
            Notation.DifficultiesFollow = true;
            Assert.True(Notation.IsCorner("right4"));
            Assert.False(Notation.IsCorner("4right"));
            Notation.DifficultiesFollow = false;
        }

        [Fact]
        public void SymbolsAreClassifiedAndReordered()
        {
            LoadShippedSymbols();
            // The double space gives no empty symbol, and 3right is a single Turn.Curve symbol.
            Assert.Equal(new[] { "Direction.Left", "Difficulty.Number", "Link.Into", "Turn.Curve", "Attribute.Long", "Unknown.Unknown" },
                         Notation.GetSymbols("left 3 into  3right long xyz").Select(s => s.Class));
            // Each chunk between links is reordered on its own.
            Assert.Equal("left 3 into right 4", Notation.Adjust("3 left into 4 right", "Difficulty", "Direction", true));
            // Passing false puts Difficulty before Direction.
            Assert.Equal("3 left long", Notation.Adjust("left 3 long", "Difficulty", "Direction", false));
            Assert.Equal("left3 into right2", Notation.AdjustCorner(Notation.GetSymbols("3left into 2right"), true));
            // A leading link is a chunk boundary too.
            Assert.Equal("into 3 and left", Notation.Adjust("into 3 and left", "Difficulty", "Direction", true));
        }

        [Fact]
        public void ReplaceTokenReplacesWholeTokensOnly()
        {
            LoadShippedSymbols();
            // leftover is left as it is, because only whole tokens are replaced.
            Assert.Equal("L 3 into leftover L", Notation.ReplaceToken("left 3 into leftover left", "left", "L"));
            // With true, left is also replaced inside the joined corner 3left.
            Assert.Equal("3L into 4 right", Notation.ReplaceToken("3left into 4 right", "left", "L", true));
        }

        [Fact]
        public void DictionaryBindingListKeepsItsDictionaryInStep()
        {
            var list = new DictionaryBindingList<string, string>();
            list.Add("a", "1");
            list.Add("b", "2");
            list.Add("c", "3");
            // Adding an existing key replaces its value in place and keeps the order.
            list.Add("b", "20");
            Assert.Equal(new[] { "a=1", "b=20", "c=3" }, list.Select(p => p.Key + "=" + p.Value));
            list.Remove("a");
            list.SetKeyValue(new EditableKeyValuePair<string, string>("c", "30"));
            try
            {
                // An unknown key throws and changes nothing.
                list.SetKeyValue(new EditableKeyValuePair<string, string>("z", "9"));
            }
            catch (ArgumentOutOfRangeException)
            {
            }
            Assert.Equal(new[] { "b=20", "c=30" }, list.Select(p => p.Key + "=" + p.Value));
            // The dictionary is sorted before comparing, since its order need not follow the
            // list's.
            Assert.Equal(new[] { "b=20", "c=30" }, list.Dictionary.Select(p => p.Key + "=" + p.Value).OrderBy(p => p));
        }

        [Fact]
        public void OverdriveAndGainCurvesAreOddAndClipped()
        {
            var gain = new GainPlugin { Gain = 2 };
            // Gain doubles each sample and clips the result at plus or minus 1.
            Assert.Equal(new[] { 0.6f, 1, -0.6f, -1 }, new[] { 0.3f, 0.8f, -0.3f, -0.8f }.Select(gain.Transform));

            var overdrive = new OverdrivePlugin { Gain = 2 };
            // At 0.34, just past the knee at 1/3, the output is still about 0.68.
            Assert.Equal(0.68, overdrive.Transform(0.34f), 2);
            // The curve has no jump at either knee, 1/3 or 2/3.
            foreach (var knee in new[] { 1f / 3, 2f / 3 })
                Assert.Equal(overdrive.Transform(knee - 1e-4f), overdrive.Transform(knee + 1e-4f), 2);
            // The curve is odd: f(-x) equals -f(x).
            foreach (var x in new[] { 0.1f, 0.34f, 0.5f, 0.7f })
                Assert.Equal(-overdrive.Transform(x), overdrive.Transform(-x));
            // Inputs from 0.7 upward saturate at 1.
            Assert.Equal(1, overdrive.Transform(0.7f));
            Assert.Equal(1, overdrive.Transform(3f));
        }
    }
}
