/*
 * Scrolls the wave material's texture and tints the materials at night. Start picks the last
 * material whose name contains "wave" and lowers its render queue by one. At night it colors every
 * material from NightColor, indexed by the weather value, so that value must be 0–3.
 */
using UnityEngine;

public class Forestwave : MonoBehaviour {

	MeshRenderer mesh;
	float x;
	float y;
	private Color32[] NightColor ={	new Color32(177, 169, 218, 255),
									new Color32(188, 181, 226, 255),
									new Color32(164, 176, 219, 255),
									new Color32(188, 181, 226, 255)};

	int wavenum;
	private float counter = 0;

	void Start () {
		mesh = ( MeshRenderer )GetComponent("MeshRenderer");
		x = y = 0;

		CommonConst.DayTime day_time = PlayerDataCenter.DayTime;
		CommonConst.Weather now_weather = PlayerDataCenter.Weather;

		for (int i = 0; i < mesh.materials.Length; i++) {
			if ( mesh.materials [i].name.IndexOf ("wave") >= 0) {
				mesh.materials [i].renderQueue--;
				wavenum = i;
			}
			if( day_time == CommonConst.DayTime.NIGHT  ) mesh.materials[ i ].color = NightColor[ (int)now_weather ];
		}
	}

	void LateUpdate () {
		// The counter advances 0.005 per frame and wraps at 1, so the offset sweeps 0 to 0.5 about
		// every 200 frames.
		counter += 0.005f;
		if ( counter > 1 ) counter -= 1;
		x = Mathf.Lerp ( 0, 0.5f, counter );
		mesh.materials[wavenum].SetTextureOffset("_MainTex",new Vector2(x,y));
	}
}
