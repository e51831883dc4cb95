/*
 * Base component for talk-script commands. Init stores the TalkManager and the parameter strings,
 * each subclass acts in Exec, and Finish drops the command from talk.Commands and destroys the
 * component. Tag is the class name, which subclasses strip from their own names to form each Id.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Command : MonoBehaviour {

	/*=======================================================================*/
	public static readonly string Tag = typeof( Command ).Name;
	
	// 共通処理，子クラスでオーバーライドする場合には必ず親クラス処理呼出す事！
	public virtual void Init( TalkManager talk, string[] param ) {
	  this.talk = talk;
	  this.param = param;
	}

	// 共通処理，子クラスでオーバーライドする場合には必ず親クラス処理呼出す事！
	public virtual void Update() {
	}

	// 共通処理，子クラスでオーバーライドする場合には必ず親クラス処理呼出す事！
	public virtual void Finish() {
	  if( talk.Commands.Contains( this ) ) talk.Commands.Remove( this );
	  Destroy( this );
	}
	// 必ず子クラスで実装する事！
	public abstract void Exec();

	/*=======================================================================*/
	protected TalkManager talk;
	protected string[] param;
}
