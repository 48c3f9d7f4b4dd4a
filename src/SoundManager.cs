/*
 * Plays the game's background music and one-shot sound effects through a static instance that is
 * assigned in Start. Music uses this object's audio source and is switched by the _isound flag.
 * Effects use AudioSource.PlayClipAtPoint and play only when their clip is set and _isfx is 1. On
 * a first run (firstTime 0) both settings are saved as on. On later runs they are restored from
 * the saved "Sound_0/1" and "Sfx_0/1" strings.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{		 
	public AudioClip  addCoinSound ;
	public AudioClip  BallBounceSound ;
	public AudioClip  AIBallReturnSound ;
	public AudioClip  BallHitNetSound ;
	public AudioClip  BallHitEnvSound ;
	public AudioClip  BallGenerationsound ;		
	public AudioClip  faultSound ;
	public AudioClip  guiSound ;
	public AudioClip  gamePlaySound ;
	public AudioClip  SetWinSound ;
	public AudioClip  SetLostSound ;
	public AudioClip  GameWinSound ;
	public AudioClip  GameLostSound ;
	public AudioClip normalButtonSound;
	public AudioClip DeuceSound;
	public AudioClip serveSound;

	public AudioClip  setPointSound ;
	public AudioClip  serveChangeSound ;
	public AudioClip	matchPointSound ;
	public AudioClip purchaseSuccessfull;
	public AudioClip serveUnsucessSound;
	
	
	public  AudioClip[] ShotSound;
	
	public enum soundstateInGame
	{
		gameplay,		
		gui		
	}
	public soundstateInGame soundState;
	
	/// <summary>
	/// 1 means on and 0 means off; both start at 1, so effects play until Start restores a saved 0.
	/// </summary>
	int _isound = 1;
	int _isfx = 1;
	
	
	
	
	public static SoundManager instance;
	public DataSaveDevice _dataSavedevice;
	// Use this for initialization
	void Start () {
		instance = this;
		// A firstTime value other than 0 or 1 skips both branches, leaving both flags at 1 and the
		// music not started.
		if(_dataSavedevice.firstTime == 0)
		{
			_dataSavedevice.saveDataInDevice("SoundValue","Sound_1");
			_dataSavedevice.saveDataInDevice("SfxValue","Sfx_1");
			setSoundToggle(1);
			setSfxToggle(1);
			
		}
		else if(_dataSavedevice.firstTime == 1)
		{
			// A saved string that is neither expected value leaves the matching flag at its
			// default and makes no toggle call.
			if(_dataSavedevice.getStringDataFromDevice("SfxValue") == "Sfx_0")
			{
				setSfxToggle(0);
			}else if(_dataSavedevice.getStringDataFromDevice("SfxValue") == "Sfx_1")
			{
				setSfxToggle(1);
			}
			if(_dataSavedevice.getStringDataFromDevice("SoundValue") == "Sound_0")
			{
				setSoundToggle(0);
			}else if(_dataSavedevice.getStringDataFromDevice("SoundValue") == "Sound_1")
			{
				setSoundToggle(1);
			}
			
		}
		
		
		
		
	}
	
	/// <summary>
	/// The new value is not saved here, and values other than 0 or 1 are stored without touching
	/// playback. A stored value like that also makes SoundStatefunction do nothing, since it checks
	/// only for 1 and 0.
	/// </summary>
	public void setSoundToggle(int i)
	{
		_isound = i;
		switch(_isound)
		{
			case 0:
				
				audio.Stop();
			break;
			
			case 1:
				
				audio.Play();
			break;
		}
	}
	/// <summary>
	/// Only the flag changes; each effect method checks it when called, so effects already playing
	/// are not cut off.
	/// </summary>
	public void setSfxToggle(int i)
	{
		_isfx = i;
	}
	
	//call this to change background sound easily.
	//call this funcc with giving the soundstateInGame variable eg.  SoundManager.instance.SoundStatefunction(SoundManager.soundstateInGame.gameplay);
	public void SoundStatefunction(soundstateInGame soundStatevar)
	{
		// Setting the clip and calling Play restarts the music from the beginning, even when the
		// requested state is already playing.
		if(_isound == 1)
		{
			if(soundStatevar==soundstateInGame.gui)
			{
				audio.clip=guiSound;
				audio.Play();
			}
			else if(soundStatevar==soundstateInGame.gameplay)
			{
				audio.clip=gamePlaySound;
				audio.Play();
			}
		}
		else if(_isound == 0)
		{
			audio.Stop();
		}
	}
	
	/// <summary>
	/// This and the other no-argument effect methods play at the world origin with volume 1.
	/// </summary>
	public void SetWinEvent()
	{
		if(SetWinSound!=null)
		{
			
			if(_isfx == 1)
			{
				AudioSource.PlayClipAtPoint(SetWinSound,Vector3.zero,1);	
			}
			
		}
	}
	
	public void SetLostEvent()
	{
		if(SetLostSound!=null)
		{
			if(_isfx == 1)
			{
				AudioSource.PlayClipAtPoint(SetLostSound,Vector3.zero,1);	
			}
		}
	}
	
	public void GameWinEvent()
	{
		if(GameWinSound!=null)
		{
			if(_isfx == 1)
			{
				AudioSource.PlayClipAtPoint(GameWinSound,Vector3.zero,1);	
			}
		}
	}
	
	public void GameLostEvent()
	{
		if(GameLostSound!=null)
		{
			if(_isfx == 1)
			{
				AudioSource.PlayClipAtPoint(GameLostSound,Vector3.zero,1);	
			}
		}
	}
	
	public void BallGenerationEvent(Vector3 pos)
	{
		if(BallGenerationsound != null)
		{
			if(_isfx == 1)
			{
				AudioSource.PlayClipAtPoint(BallGenerationsound,pos,1);
			}
		}
	
	}
	
	/// <summary>
	/// pos and volume are passed through unchanged; PlayClipAtPoint creates a temporary source at
	/// pos that removes itself when the clip ends.
	/// </summary>
	public void BallBounceEvent(Vector3 pos,float volume)
	{
		if(BallBounceSound != null)
		{
			
			if(_isfx == 1)	
			{
				AudioSource.PlayClipAtPoint(BallBounceSound,pos,volume);
			}
		}
		
	}
	
	
	
	public void BallHitNetEvent(Vector3 pos,float volume)
	{
		if(BallHitNetSound != null)
		{
			if(_isfx == 1)
			{
				AudioSource.PlayClipAtPoint(BallHitNetSound,pos,volume);
			}
			
		}
		
	}
	
	public void BallHitEnvEvent(Vector3 pos,float volume)
	{
		if(BallHitEnvSound != null)
		{
			if(_isfx == 1)
			{
				AudioSource.PlayClipAtPoint(BallHitEnvSound,pos,volume);
			}
			
		}
		
	}
	
	public void AIBallReturnEvent(Vector3 pos,float volume)
	{
		if(AIBallReturnSound != null)
		{
			if(_isfx == 1)
			{
				AudioSource.PlayClipAtPoint(AIBallReturnSound,pos,volume);
			}
			
		}
		
	}
	
	
	
	/// <summary>
	/// i indexes ShotSound directly, so it must lie between 0 and ShotSound.Length-1; a null entry
	/// is skipped.
	/// </summary>
	public void ShotEvent(int i,Vector3 pos)
	{
		if(ShotSound[i] != null)
		{
			if(_isfx == 1)
			{
				AudioSource.PlayClipAtPoint(ShotSound[i],pos,1);	
			}

		}
	}
	public void serveUnsucessEvent()
	{
		if(serveUnsucessSound != null)
		{
			if(_isfx == 1)
			{
				AudioSource.PlayClipAtPoint(serveUnsucessSound,Vector3.zero,1);
			}
		}
	}
	public void faultEvent()
	{
		if(faultSound != null)
		{
			if(_isfx == 1)
			{
				AudioSource.PlayClipAtPoint(faultSound,Vector3.zero,1);
			}
		}
		
	}
	public void DeuceEvent()
	{
		if(DeuceSound != null)
		{
			if(_isfx == 1)
			{
				AudioSource.PlayClipAtPoint(DeuceSound,Vector3.zero,1);
			}
		}
	}
	
	private float normalButtonVolume = 1f;
	public void ButonClickEvent()
	{
		if(normalButtonSound != null)
		{
			if (_isfx == 1)
			{
				AudioSource.PlayClipAtPoint(normalButtonSound,Vector3.zero,1);
				
			}
		}
		
	}
	
}
