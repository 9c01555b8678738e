/*
 * Plays background music and one-off sounds through one AudioSource, so each call replaces the
 * clip that is playing. ChangeSound runs at Start and stays silent when KEY_SETTING_BGM is 1;
 * otherwise it loops bgm at volume 0.2.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioClip bgm;
	public AudioClip orgel;
	public AudioClip ending;
	public AudioClip original;
	public AudioClip god;
	public AudioClip cameraSE;
	public GameObject COMMON;


	void Start()
	{
		ChangeSound();
	}
	
	
	public void ChangeSound()
	{
		if(PlayerPrefs.GetInt("KEY_SETTING_BGM") == 1){
			audio.Stop();
		} else {
			audio.loop = true;
			audio.clip = bgm;
			audio.volume = 0.2f;
			audio.Play();
		}
	}
	
	
	//カメラを撮影したときのSE
	public void CameraSound()
	{
		audio.clip = cameraSE;
		// Looping is turned off because the source is shared; the music does not resume by itself
		// afterwards.
		audio.loop = false;
		audio.volume = 1.0f;
		audio.Play();
	}
	
	
	//オルゴールの再生
	public void OrgelSound()
	{
		audio.loop = true;
		audio.clip = orgel;
		audio.volume = 0.5f;
		audio.Play();
	}
	
	
	//「おっさんくんのテーマ」の再生
	public void OriginalSound()
	{
		audio.loop = true;
		audio.clip = original;
		audio.volume = 0.5f;
		audio.Play();
	}
	
	
	public void GodSound()
	{
		audio.loop = true;
		audio.clip = god;
		audio.volume = 0.5f;
		audio.Play();
	}
}
