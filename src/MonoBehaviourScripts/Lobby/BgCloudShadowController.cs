/*
 * Tiles a horizontal band of cloud-shadow copies across the ground on sunny days and scrolls them
 * left every frame, recycling any copy that passes the left edge to the right end of the band.
 * Setup runs as a coroutine that waits for the main init flag, ground construction and the
 * environment effect manager before building tiles, and only then sets _active so LateUpdate
 * starts moving them. CloudReception destroys the tiles and reruns the same setup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BgCloudShadowController : MonoBehaviour
{
	[SerializeField]
	private GameObject cloudReferenceSet;

	/// <summary>
	/// Shift applied to each tile's local x in every LateUpdate; it is per frame, not scaled by
	/// delta time.
	/// </summary>
	private const float _speed = -0.6f;
	private const int CloudShadowWidth = 2940;
	/// <summary>
	/// Tile currently furthest right; a recycled tile is placed one width past it and then becomes
	/// the new last tile.
	/// </summary>
	private GameObject _lastObject = null;
	private bool _active = false;
	/// <summary>
	/// Tiles whose x falls below this value are recycled. It ends up one tile width left of the
	/// left ground limit minus half a tile.
	/// </summary>
	private float _returnPoint = 0f;
	private float _entryPoint = 0f;

	private GroundManager groundManager;
	private List<GameObject> _cloudShadows;
	
	private void Awake()
	{
		StartCoroutine(StartShadow());
	}

	private IEnumerator StartShadow()
	{
		_cloudShadows = new List<GameObject>();

		// メインの初期化が終わるまで待つ.
		while(!GameMain.InitLoadFlg)
			yield return null;

		groundManager = CommonFunc.GetSceneGroundManager();

		// 地面構築が完了するまで待つ.
		while( !groundManager.isCreated )
			yield return null;

		// EEM初期化が終わるまで待つ.
		while(!SingletonMonoBehaviour<EnvironmentEffectManager>.Instance.isInitialize)
			yield return null;
		
		// 晴れ以外はここまで.
		if(PlayerDataCenter.Weather != CommonConst.Weather.SUNNY)
			yield break;
		
		// 折り返し位置と入口位置を決める.

		// 折り返し位置は、画面端あたりで（入口側）
		_returnPoint = groundManager.GetFieldGroundLimitPositionX(-1);

		_entryPoint = groundManager.GetFieldGroundLimitPositionX(1);

		// 開始・終了位置を調整.
		_returnPoint -= CloudShadowWidth/2;
		// Example: with ground limits of -2000 and 2000, _returnPoint is -2000-1470 = -3470
		// (integer half width) and _entryPoint is 2000+1176 = 3176.
		_entryPoint += 1176f;


		// クラウド表示オフ.
		cloudReferenceSet.SetActive(false);
		
		// 雲を配置していく.
		int l = 0;
		// Covers the span plus one extra width. With the numbers above the span is 6646+2940 =
		// 9586, so four tiles are placed at x -3470, -530, 2410 and 5350.
		while( ((_entryPoint - _returnPoint) + CloudShadowWidth) > l)
		{
			// The template was deactivated just above, so each copy must be switched back on.
			var temp = UnityEngine.Object.Instantiate(cloudReferenceSet) as GameObject;
			temp.SetActive(true);
			temp.name = "CloudShadow" + (_returnPoint + l).ToString();
			temp.transform.parent = this.gameObject.transform;
			temp.transform.localScale = Vector3.one;
			temp.transform.localPosition = new Vector3(_returnPoint + l, 0f, cloudReferenceSet.transform.localPosition.z);
			
			l += CloudShadowWidth;
			
			_lastObject = temp;
			_cloudShadows.Add( temp );
		}

		// 折り返し位置を調整.
		_returnPoint = _returnPoint - CloudShadowWidth;
		
		// With the example numbers, tiles are recycled once they pass -6410.
		_active = true;
	}

	//
	// 雲のシャドウ再生性.
	//
	public void CloudReception()
	{
		// Destroys every current tile before setup rebuilds them. If the weather is no longer
		// sunny, setup stops early and the list stays empty, so LateUpdate has nothing to move.
		_cloudShadows.ForEach(UnityEngine.Object.DestroyImmediate);
		_cloudShadows.TrimExcess();
		_cloudShadows.Clear();

		StartCoroutine(StartShadow());
	}

	private void LateUpdate () 
	{
		// 動かしてないときは処理しない.
		if(!_active) return;
		
		_cloudShadows.ForEach( (GameObject go) =>
		{
			// The recycled tile jumps to exactly one width after _lastObject, so the tiles stay
			// contiguous with no gaps or overlap.
			if(go.transform.localPosition.x < _returnPoint)
			{
				// 戻し位置の作成.
				go.transform.localPosition = new Vector3(_lastObject.transform.localPosition.x + CloudShadowWidth, _lastObject.transform.localPosition.y, _lastObject.transform.localPosition.z);
				
				// チェックポインタをずらす.
				_lastObject = go;
			}
			else
			{
				go.transform.localPosition = new Vector3(go.transform.localPosition.x + _speed, go.transform.localPosition.y, go.transform.localPosition.z);
			}
		});

		return ;
	}
}
