/*
 * Plays full-screen movies through Unity's Handheld API and keeps static flags that other code can
 * poll. Both play coroutines build a path under Movie/, raise _isPlaying, start playback, wait two
 * end-of-frame steps and lower it again. Only the enum version also raises _isMoviePlay.
 * MovieOnApplicationPause uses that flag to hold _isPlaying true while the app is paused and to
 * clear both flags on resume.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// ムービー再生処理スクリプト
/// </summary>
public class MovieController : MonoBehaviour
{
	#region MEMBER_PROP
	public static bool _isPlaying = false;
	private static bool _isMoviePlay = false;

	private static readonly string[] _moviePaths = {
		"opening_movie.mp4"
	};
	#endregion

	#region PUBLIC_FUNC
	/// <summary>
	/// ムービー再生関数
	/// </summary>
	/// <param name="name">再生するむービー名</param>
	/// <param name="color">背景色を指定できる。ムービー再生終了後の表示に使う</param>
	/// <param name="mode">ムービーの操作モード</param>
	/// <returns></returns>
	public static IEnumerator OnPlayMovie(MovieNames name,Color color,FullScreenMovieControlMode mode = FullScreenMovieControlMode.CancelOnInput){
		print (DateTime.Now);
		_isMoviePlay = true;
		_isPlaying = true;
		// Each MovieNames value indexes _moviePaths, so OPENING = 0 picks the first entry and a
		// new enum value needs an entry at the same position.
		var path = "Movie/" + _moviePaths[(int)name];
		var b = Handheld.PlayFullScreenMovie(path,color,mode,FullScreenMovieScalingMode.AspectFill);
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		_isPlaying = false;
		print (DateTime.Now + "\n" + b);
	}

	public static IEnumerator OnPlayMovie(string name,Color color,FullScreenMovieControlMode mode = FullScreenMovieControlMode.CancelOnInput){
		var path = "Movie/" + name;
		_isPlaying = true;
		Handheld.PlayFullScreenMovie(path,color,mode);
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		_isPlaying = false;
	}

	public static void MovieOnApplicationPause(bool pauseStatus){
		print ("movie");
		if(_isMoviePlay){
			if(pauseStatus){
				_isPlaying = true;
			}else{
				_isPlaying = false;
				_isMoviePlay = false;
			}
		}

		
	}
	#endregion

	#region PUBLIC_ENUM

	public enum MovieNames
	{
		OPENING = 0
	}
	#endregion
}
