/*
 * On Start, sends a Google Analytics session start, then an app view named after the loaded scene,
 * then a session end; SendEvent forwards game events.
 */
using UnityEngine;

public class AnalyticsManager : MonoBehaviour {

	public CGoogleAnalytics GA;

	// Use this for initialization
	void Start () {
		//ユーザーが起動したことをGAに送信しセッションを開始
		GA.analytics.TrackSession(true); 
		//GAに起動したシーン（アクティビティ）を送信
		GA.analytics.TrackAppview(Application.loadedLevelName);
		//セッション開始を終了
		GA.analytics.TrackSession(false); 
	}
	
	//遷移するたびに使う
	public void SendEvent (string eventCategory, string eventLabel, string eventAction, int value) {
		GA.analytics.TrackEvent(eventCategory, eventLabel, eventAction, value);
	}
}
