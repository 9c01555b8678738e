using UnityEngine;
using System.Collections;

public class WebText : MonoBehaviour {

    // Textファイルを読み込むためのURL
    [Header("iOS")]
    public string url_ad;
    public string url_god;
    [Header("Android")]
    public string url_android_ad;
    public string url_android_god;
    [Space(10)]
    // 外部ファイルから読み込んだ広告名を格納する変数
    public string text_ad;
    public string text_god;

    /// <summary>
    /// Start runs as a coroutine. The second request begins only after the first finishes, and each
    /// text stays unchanged until its reply arrives.
    /// </summary>
    IEnumerator Start(){
#if UNITY_IPHONE
        WWW www_ad = new WWW(url_ad);
#else
        WWW www_ad = new WWW(url_android_ad);
#endif
        yield return www_ad;
        this.text_ad = www_ad.text;

#if UNITY_IPHONE
        WWW www_god = new WWW(url_god);
#else
        WWW www_god = new WWW(url_android_god);
#endif
        yield return www_god;
        this.text_god = www_god.text;
    }
}
