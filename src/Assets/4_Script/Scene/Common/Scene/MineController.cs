/*
 * A scene controller that overrides the SceneBase hooks DoAwake, DoStart and DoUpdate with empty
 * bodies.
 */
using UnityEngine;

public class MineController :SceneBase {

	protected override void DoAwake ()
	{
		//基底クラスに追加したい処理があれば、override

		//このクラスで個別に処理したいのならここに追記していつでも参照できる

	}

	protected override void DoStart ()
	{
		//基底クラスに追加したい処理があれば、override
	}

	protected override void DoUpdate ()
	{
		//基底クラスに追加したい処理があれば、override
	}
}
