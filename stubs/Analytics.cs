// Stand-ins for Unity Analytics' standard events and the heatmap sender (no analytics service on these
// machines): each event is written to the log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Analytics
{
    public static class AnalyticsEvent
    {
        public static void LevelFail(string levelName, int levelIndex)
        {
            Debug.LogFormat("Analytics event LevelFail: levelName {0}, levelIndex {1}", levelName, levelIndex);
        }
    }
}

namespace UnityAnalyticsHeatmap
{
    public static class HeatmapEvent
    {
        public static void Send(string eventName, Vector3 v, Dictionary<string, object> options)
        {
            Debug.LogFormat("Heatmap event {0} at {1} {2}", eventName, v, string.Join(", ", options.Select(o => o.Key + " " + o.Value)));
        }
    }
}
