/*
 * A scene class that overrides the SceneBase awake, start and update hooks with empty bodies.
 */
using UnityEngine;

/// <summary>
/// 試練ノ祭場(ミニゲーム)Class
/// </summary>
public class RemainsController : SceneBase
{

		#region MonoBehaviour + virtual func

		protected override void DoAwake ()
		{
  
		}

		protected override void DoStart ()
		{

		}

		protected override void DoUpdate ()
		{
	
		}

		#endregion

}
