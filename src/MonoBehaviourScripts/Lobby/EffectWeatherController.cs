/*
 * Enables the weather particles that fit the current weather once at Start. Rain and cloudy hide
 * the storm system, a lightning storm hides the normal particle system, and any other weather
 * leaves both as they are. Every frame it copies the main camera's orthographic size to its own
 * camera so the effect layer zooms with the scene.
 */
using UnityEngine;

public class EffectWeatherController : MonoBehaviour {

	[SerializeField] private Camera _camera;
	[SerializeField] private GameObject _rainLayer;
	[SerializeField] private ParticleSystem _particle;
	[SerializeField] private ParticleSystem _storm;

	Camera mainCamera;

	void Start () {
		GameObject camera = CommonFunc.GetMainCamera();
		if (camera != null)
		{
			mainCamera = camera.GetComponent<Camera >();
		}
		CommonConst.Weather weather = PlayerDataCenter.Weather;
		switch(weather){
		case CommonConst.Weather.RAINY:
		case CommonConst.Weather.CLOUDY:
			_storm.gameObject.SetActive(false);
			break;
		case CommonConst.Weather.LIGHTNING_STORM:
			_particle.gameObject.SetActive(false);
			break;
		}
	}

	void Update () {
		if(_camera != null && mainCamera != null){
		_camera.orthographicSize = mainCamera.orthographicSize;
		}
	}
}
