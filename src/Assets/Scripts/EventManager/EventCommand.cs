/*
 * Base for event commands: Init stores the manager and parameters, Exec runs the command, and
 * Finish removes it from the manager's command list and destroys the component.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// コマンド用のクラス
/// パラメーターの格納やコマンドのインターフェースになる
/// 現在は必要最低限の実装にしている
/// 
/// ひながた的にお使いください
/// </summary>
public abstract class EventCommand : MonoBehaviour
{
	/// <summary>
	/// Tag is "Command", so each subclass Id is its class name with that text removed; CommandWait
	/// gives "Wait".
	/// </summary>
	public static readonly string Tag = typeof(Command).Name;
	protected EventManager eventManager;
	protected string [] param;

	//初期化
	public virtual void Init(EventManager eventManager, string [] param)
	{
		this.eventManager = eventManager;
		this.param = param;
	}

	//コマンド実行
    public abstract void Exec();

	//Update
	public virtual void Update()
	{
		
	}
	//コマンド終了
	public virtual void Finish()
	{
		if (eventManager.Commands.Contains(this))
		{
			eventManager.Commands.Remove(this);
		}

		Destroy(this);
	}
}
