/*
 * Loads assets from Resources and tracks a small asset-bundle readiness state. Every Load overload
 * and LoadResourceAsync read from Resources synchronously. LoadAssetBundle only fetches the bundle
 * version list and marks loading done; AssetBundleLoadWait can hold that back and
 * ResetAssetBundleLoading clears it.
 */
using UnityEngine;
using System;
using Pathfinding.Serialization.JsonFx;

/// <summary>
/// リソース読み込み
/// アセットはすべてResourcesにあるので、アセットバンドルの読み込みは読むものがなく、すぐに終わる
/// </summary>
public class ResourceManager : SingletonMonoBehaviour<ResourceManager>
{
	// アセットバンドルの読み込みが終わったか
	bool _isLoadEnd;
	// キャッシュ削除中などで読み込みを待たせているか
	bool _isWait;

	public static UnityEngine.Object Load(string path)
	{
		return Resources.Load(path);
	}

	public static UnityEngine.Object Load(string path, Type type)
	{
		return Resources.Load(path, type);
	}

	/// <summary>
	/// アセットバンドルにあるアセットもResourcesから読む
	/// </summary>
	public static UnityEngine.Object Load(string path, Type type, bool fromAssetBundle)
	{
		// fromAssetBundle is ignored, so this behaves like the two-argument Load.
		return Resources.Load(path, type);
	}

	public static T Load<T>(string path) where T : UnityEngine.Object
	{
		return Resources.Load(path, typeof(T)) as T;
	}

	/// <summary>
	/// 読み込んだアセットをコールバックに渡す（Resourcesにあるので、その場で渡す）
	/// </summary>
	public static void LoadResourceAsync(string path, Action<UnityEngine.Object> callback)
	{
		// The callback runs before this method returns, not on a later frame.
		callback(Load(path));
	}

	/// <summary>
	/// アセットバンドルのバージョンを確認する（中身はResourcesにあるので、読み込むものはない）
	/// </summary>
	public void LoadAssetBundle()
	{
		NetworkManager.RequestAssetBundleVersion(bundles =>
		{
			// The version list is stored as JSON in PlayerPrefs before the done flag is set.
			PlayerPrefs.SetString(CommonConst.PREFS_KEY_ASSETBUNDLE_INDIVIDUAL_VERSION, JsonWriter.Serialize(bundles));
			_isLoadEnd = true;
		});
	}

	/// <summary>
	/// アセットバンドルの読み込みが終わったか（rate: 進み具合 0〜1）
	/// </summary>
	public bool IsLoadAssetBundleEnd(out float rate)
	{
		rate = _isLoadEnd ? 1.0f : 0.0f;
		// Rate jumps from 0 to 1; the result stays false while waiting, even if loading has
		// finished.
		return _isLoadEnd && !_isWait;
	}

	/// <summary>
	/// アセットバンドルの読み込みを待たせる／再開する
	/// </summary>
	public void AssetBundleLoadWait(bool isWait)
	{
		_isWait = isWait;
	}

	/// <summary>
	/// 読み込んだアセットバンドルを捨てる（次のLoadAssetBundleで読み直す）
	/// </summary>
	public void ResetAssetBundleLoading()
	{
		_isLoadEnd = false;
	}
}
