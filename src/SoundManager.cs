/*
 * Plays background music through MediaPlayer and sound effects through SoundEffect, keeping both
 * volumes on a 0 to 10 scale. load must fill the three songs before update or chooseMusic runs.
 * update compares the seconds since musicStart with the current song's duration and picks a
 * different random song once it has run out. Volumes are divided by 10 to fit the platform's 0 to
 * 1 range.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Diplomatie{
	internal class SoundManager{
		public int songNum = 0;
		
		private Data 			D;
		private Game1			G;
		private Song[]			song;
		private MediaLibrary	sampleMediaLibrary;
		private SoundEffect[]	Fx;
		private int musicStart 	= 0;
		private int musicNb		= 3;
		private int musicVolume = 6;
		private int soundVolume = 6;
    
		public SoundManager(Game1 G, Data D){
			this.G = G;
			this.D = D;
			song = new Song[musicNb];
			sampleMediaLibrary = new MediaLibrary();
			// Repeat is on, but update still switches to another song once the current one's
			// duration has passed.
			MediaPlayer.IsRepeating = true;
			Fx = new SoundEffect[0];
		}
		
		internal void update(){
			int time = (int)(G.secondes - musicStart);
			if(time > song[songNum].Duration.TotalSeconds)
				chooseMusic();
		}
		
		internal void chooseMusic(){
			int random = D.getRandom().Next(musicNb);
			// It redraws until the index differs from the current one, so the same song is not
			// chosen twice in a row.
			while(songNum == random)
				random = D.getRandom().Next(musicNb);
			songNum = random;
			playMusic(songNum);
		}
		
		internal void load(ContentManager content){
			song[0] = content.Load<Song>("music/Folk Round");
			song[1] = content.Load<Song>("music/Finding the Balance");
			song[2] = content.Load<Song>("music/Chee Zee Cave");
		}
		
		public void playMusic(){
			stopMusic();
			playMusic(songNum);
		}
		public void stopMusic(){
			MediaPlayer.Stop();
		}
		internal void playMusic(int num){
			// This records the start time that update measures against.
			musicStart = (int) G.secondes;
			MediaPlayer.Play(song[songNum]);
		}
		internal void playSound(int num){
			Fx[num].Play();
		}
		internal void pauseMusic(){
			MediaPlayer.Pause();
		}
		internal void resumeMusic(){
			MediaPlayer.Resume();
		}
		
		internal void setMusic(int num){
			if(num != songNum){
				songNum = num;
				playMusic();
			}
		}
		
		internal void setMusicVolume(int music){
			musicVolume = music;
			MediaPlayer.Volume = music/10f;
		}
		internal void setSoundVolume(int sound){
			soundVolume = sound;
			SoundEffect.MasterVolume = sound/10f;
		}
		internal int getMusicVolume(){
			return musicVolume;
		}
		internal int getSoundVolume(){
			return soundVolume;
		}
		internal void changeMusicVolume(){
			// The volume steps down by 2 and wraps: from 6 it goes 4, 2, 0, 8, 6, and an odd value
			// such as 5 gives 3, 1, 9, 7, 5.
			musicVolume -= 2;
			if(musicVolume < 0) musicVolume +=10;
			MediaPlayer.Volume = musicVolume/10f;
		}
		internal void changeSoundVolume(){
			soundVolume -= 2;
			if(soundVolume < 0) soundVolume +=10;
			SoundEffect.MasterVolume = soundVolume/10f;
		}
	}
}
