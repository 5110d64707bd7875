using System;
using System.ComponentModel;
using System.Linq;

namespace ChoreoMasterMobile.Core.Model
{
	/// <summary>
	/// Interface to get from a configurable music player
	/// </summary>
	public interface IMusicPlayback : INotifyPropertyChanged
	{
		/// <summary>
		/// Setters make this interface a control surface as well as a status view; changes are
		/// announced through PropertyChanged.
		/// </summary>
		bool IsPlaying { get; set; }
		decimal Volume { get; set; }
		decimal Tempo { get; set; }
		TimeSpan Position { get; set; }
		/// <summary>
		/// Length has no setter, so it follows from the loaded file rather than being set directly.
		/// </summary>
		TimeSpan Length { get; }
		string FileName { get; set; }
	}
}
