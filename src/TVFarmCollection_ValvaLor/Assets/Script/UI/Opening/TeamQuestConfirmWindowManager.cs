/// <summary>
/// Holds no state; Start and DoUpdate do nothing.
/// </summary>
public class TeamQuestConfirmWindowManager : WindowBase {


	// Use this for initialization
	public void Start () {
	
	}

	protected override void DoUpdate () {
	}
}
