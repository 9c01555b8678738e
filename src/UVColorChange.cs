/*
 * Cycles a UITexture's color around the hue wheel between min and max: green rises, red falls,
 * blue rises, green falls, red rises, blue falls, each at time units per second.
 */
using UnityEngine;

public class UVColorChange : MonoBehaviour {

	//色の最大値（255のうち何％か）
	public float max = 0.2f;
	//色の最小値（255のうち何％か）
	public float min = 0;
	
	float r, g, b;
	
	//スピード
	public float time = 0.5f;
	
	// Use this for initialization
	void Start () {
		r = max;
		g = min;
		b = min;
	}
	
	// Update is called once per frame
	void Update () {
		// A channel may overshoot its bound by one frame's step, and that overshoot ends the
		// current phase.
		if(b <= min && g <= max)
		{
			g += time * Time.deltaTime;
		}else if(g >= max && r >= min)
		{
			r -= time * Time.deltaTime;
		}else if(r <= min && b <= max)
		{
			b += time * Time.deltaTime;
		}else if(b >= max && g >= min)
		{
			g -= time * Time.deltaTime;
		}else if(g <= min && r <= max)
		{
			r += time * Time.deltaTime;
		}else if(r >= max && b >= min)
		{
			b -= time * Time.deltaTime;
		}
		
		//色を代入
		gameObject.GetComponent<UITexture>().color = new Color(r,g,b);
	}
}
