using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media;
using System.Windows.Threading;
using ChoreoMasterMobile.Data;

namespace ChoreoMasterMobile.Helper
{
	public static class TimeStampHelper
	{
		/// <summary>
		/// Gives the listed scenes that have no time one, interpolated linearly between the nearest
		/// scenes with a time; before the first of those the music starts at 0, and after the last
		/// one it ends at the music length (when known; otherwise such scenes stay without a time).
		/// Other scenes are not changed. With suggestOnly nothing is written. Returns the time for
		/// the last listed scene that got one.
		/// </summary>
		public static TimeSpan? CalculateSceneTimestamps(IList<Scene> scenes, List<int> sceneIndices, TimeSpan? musicLength, bool suggestOnly)
		{
			var times = new Dictionary<int, TimeSpan>();
			foreach (var index in sceneIndices.Where(i => scenes[i].Timestamp == null))
			{
				var before = Enumerable.Range(0, index).Reverse().Where(i => scenes[i].Timestamp != null).Select(i => (int?)i).FirstOrDefault();
				var after = Enumerable.Range(index + 1, scenes.Count - index - 1).Where(i => scenes[i].Timestamp != null).Select(i => (int?)i).FirstOrDefault();
				if (after == null && musicLength == null)
				{
					continue;
				}
				var startIndex = before ?? 0;
				var startTime = before == null ? TimeSpan.Zero : scenes[before.Value].Timestamp.Value;
				var endIndex = after ?? scenes.Count - 1;
				var endTime = after == null ? musicLength.Value : scenes[after.Value].Timestamp.Value;
				var part = endIndex == startIndex ? 0 : (double)(index - startIndex) / (endIndex - startIndex);
				times[index] = startTime + TimeSpan.FromTicks((long)((endTime - startTime).Ticks * part));
			}
			if (!suggestOnly)
			{
				foreach (var time in times)
				{
					scenes[time.Key].Timestamp = time.Value;
				}
			}
			return times.Any() ? times.Last().Value : (TimeSpan?)null;
		}

		/// <summary>
		/// The length of the choreography's music file, or null when there is none or it can't be
		/// read. The file is opened in a player and the dispatcher runs until it is analysed.
		/// </summary>
		public static TimeSpan? GetMusicLength(Settings settings)
		{
			if (string.IsNullOrWhiteSpace(settings.MusicPathAbsolute) || !File.Exists(settings.MusicPathAbsolute))
			{
				return null;
			}
			var player = new MediaPlayer();
			var frame = new DispatcherFrame();
			var timeout = new DispatcherTimer { Interval = TimeSpan.FromSeconds(5) };
			player.MediaOpened += (sender, args) => frame.Continue = false;
			player.MediaFailed += (sender, args) => frame.Continue = false;
			timeout.Tick += (sender, args) => frame.Continue = false;
			player.Open(new Uri(settings.MusicPathAbsolute));
			timeout.Start();
			Dispatcher.PushFrame(frame);
			timeout.Stop();
			var length = player.NaturalDuration.HasTimeSpan ? player.NaturalDuration.TimeSpan : (TimeSpan?)null;
			player.Close();
			return length;
		}
	}
}
