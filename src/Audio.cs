/*
 * Wraps XNA audio: fixed ten-slot arrays of loaded songs and sound effects, plus music and sound
 * volumes kept as integers from 0 to 10 and pushed to MediaPlayer.Volume or
 * SoundEffect.MasterVolume as tenths. load must run during content loading before playSound or any
 * music is picked. updateSlow is polled, and once the current song has stopped outside menu page
 * 0, chooseMusic picks a random track and playMusic starts it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace Diplomatie
{
    class Audio
    {
		protected Data _D;
		protected Game _G;
		Song[] _Music;
		SoundEffect[] _Sound;

		/// <summary>
		/// Counts of filled slots; each add writes at the count and then increments it, so each
		/// array holds at most ten entries.
		/// </summary>
		int _MusicNb, _SoundNb;
		/// <summary>
		/// _Song is the song index that playMusic really plays; its num argument is ignored.
		/// </summary>
		public int _Song = -1;
		int _MusicVolume = 6;
		int _SoundVolume = 6;


        
        public Audio(Game G, Data D)
        {
        	_G = G;
			_D = D;
			_Music = new Song[10];
			_Sound = new SoundEffect[10];
       	}

		virtual public void load(ContentManager content){addSound(content, "music/sound/click");}// On charge les sons et musiques (à appeler dans LoadContent())
		
		protected void addSound(ContentManager content, String s)
		{
			_Sound[_SoundNb] = content.Load<SoundEffect>(s);
			_SoundNb++;
		}
		
		protected void addMusic(ContentManager content, String s)
		{
			_Music[_MusicNb] = content.Load<Song>(s);
			_MusicNb++;
		}
		
		internal void updateSlow()
		{
			if (MediaPlayer.State == MediaState.Stopped && _G.getMenu().getPage() != 0)
				chooseMusic();
		}
        
        internal void playSound(int num)
        {
            _Sound[num].Play();
        }
        
        internal void playMusic(int num)
        {
        	try
        	{
			// Plays the track chosen by chooseMusic; an index of -1 or any MediaPlayer failure is
			// caught and only logged to the console.
			MediaPlayer.Play(_Music[_Song]);
			}
			catch 
			{
				Console.Write("MediaPlayer can't lauch a song\n");
			}
        }
        
        internal int getMusicVolume()
        {
        	return (_MusicVolume);
        }
        
        internal int getSoundVolume()
        {
        	return (_SoundVolume);
        }
        internal void setMusicVolume(int music)
        {
        	_MusicVolume = music;
			MediaPlayer.Volume =  music / 10f;
        }
        internal void setSoundVolume(int sound)
        {
        	_SoundVolume = sound;
			SoundEffect.MasterVolume = sound / 10f;
        }
        
        internal void changeMusicVolume()
        {
        	// Steps down by two and wraps below zero, giving 6, 4, 2, 0, then -2 + 10 = 8, and
        	// back to 6.
        	_MusicVolume -= 2;
        	if (_MusicVolume < 0)
        		_MusicVolume += 10;
			MediaPlayer.Volume =  _MusicVolume / 10f;
        }
        internal void changeSoundVolume()
        {
        	_SoundVolume -= 2;
        	if (_SoundVolume < 0)
        		_SoundVolume += 10;
			SoundEffect.MasterVolume =  _SoundVolume / 10f;
        }
        
        
        internal void chooseMusic()
        {
        	if (_MusicNb != 0)
        	{
        		Random	r;
        
        		r = _D.getRandom();
        		int nextSong = r.Next(_MusicNb);
        		// Redraws until the pick differs from the current song, so a track never repeats
        		// back to back unless only one is loaded.
        		while (_Song == nextSong && _MusicNb > 1)
        			nextSong = r.Next(_MusicNb);
				_Song = nextSong;
				this.playMusic(_Song);
        	}
        }

    }
}
