/*
 * Declares private nested members of the NavigatorBuilder form: a play-mode enumeration, three
 * voice section names held in a static array, and a structure laid out for marshalling to native
 * list view hit-test calls.
 */
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NAudio.Wave;
using MIVENOR;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NAudio.Wave.SampleProviders;
using System.Timers;

namespace NavCreator
{
    public partial class NavigatorBuilder : Form
    {
        private enum PlayMode { SINGLE, SEQUENCE, SELECTED, STOP }
        private static string[] _voicesSections = new string[] { "Voices", "VoicesFast", "VoicesFaster" };

        /// <summary>
        /// Sequential layout keeps the six int fields in declared order, so the struct lines up
        /// with the native LVHITTESTINFO structure when it is marshalled.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LVHITTESTINFO
        {
            public int pt_x;
            public int pt_y;
            public int flags;
            public int iItem;
            public int iSubItem;
            public int iGroup;
        };
    }
}
