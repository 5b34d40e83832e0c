// Stand-in for the Unity engine: AudioMixer and AudioMixerGroup. A mixer holds its groups by path ("Master/SE"); nothing is mixed.
using System;
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly List<AudioMixerGroup> m_Groups = new List<AudioMixerGroup>();

        // A mixer asset with the given group paths (e.g. the lines of a mixer file: "Master", "Master/SE", ...);
        // blank lines are skipped.
        internal AudioMixer(string name, IEnumerable<string> groupPaths)
        {
            this.name = name;
            foreach (string path in groupPaths)
                if (!string.IsNullOrWhiteSpace(path)) m_Groups.Add(new AudioMixerGroup(this, path.Trim()));
        }

        // The groups whose path contains subPath, case-insensitively, in the mixer's order.
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            return m_Groups.FindAll(g => g.m_Path.IndexOf(subPath ?? "", StringComparison.OrdinalIgnoreCase) >= 0).ToArray();
        }
    }

    public class AudioMixerGroup : Object
    {
        internal readonly string m_Path;
        readonly AudioMixer m_Mixer;

        internal AudioMixerGroup(AudioMixer mixer, string path)
        {
            m_Mixer = mixer;
            m_Path = path;
            int slash = path.LastIndexOf('/');
            name = slash < 0 ? path : path.Substring(slash + 1);
        }

        public AudioMixer audioMixer { get { return m_Mixer; } }
    }
}
