/*
 * Fetches a randomly numbered TV picture and link page, choosing a Japanese or English set by
 * system language, and shows the picture on this renderer; TouchObj reads adNo and tv_url when the
 * screen is clicked.
 */
using UnityEngine;
using System.Collections;

public class WebImageTexture : MonoBehaviour {
	
	public string img;
	public string url;
	
	public WWW tv_img;
	public WWW tv_url;	

	//画像とURLの番号
	public int adNo;
	public int siteValue; //TVサイトの数
	
	private IEnumerator Start() {
		
		// The int overload leaves out the upper bound, so adNo runs from 1 to siteValue.
		adNo = Random.Range(1,siteValue+1); 
		
		if(Application.systemLanguage==SystemLanguage.Japanese){
			img = "http://www.game-ads.example/ojipockle/tv_screen_android/img"+ adNo +".jpg";
			url = "http://www.game-ads.example/ojipockle/tv_screen_android/url"+ adNo +".html";
		}
		else{
			img = "http://www.game-ads.example/ojipockle/tv_screen_android_english/img"+ adNo +".jpg";
			url = "http://www.game-ads.example/ojipockle/tv_screen_android_english/url"+ adNo +".html";
		}
			
		tv_img = new WWW(img);
		yield return tv_img;
	
		tv_url = new WWW(url);
		yield return tv_url;
		
		if (tv_img.texture.isBogus()) {
			Debug.Log("画像をダウンロードできませんでした");
		} else {
			renderer.material.mainTexture = tv_img.texture;
		}
		
		
	}
}
