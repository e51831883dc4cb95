/*
 * Plays an airship arrival or take-off effect, holds the event manager in Wait for a fixed time,
 * and then ends through the waitAirShip coroutine.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 演出再生
/// </summary>
public class CommandProductionPlay : EventCommand
{
    public enum ProductionKind : int
    {
        AIRSHIP_ARRIVE = 1,
        AIRSHIP_TAKEOFF = 2,
    };

    public static readonly string Id = typeof(CommandProductionPlay).Name.Replace(Tag, string.Empty);

    /// <summary>
    /// 実行
    /// </summary>
    public override void Exec()
    {
        // 1 means arrive, 2 means take off; any other value finishes at once without changing the
        // status.
        int kind = int.Parse(param[0]); //演出の種類

        switch (kind)
        {
            case (int)ProductionKind.AIRSHIP_ARRIVE: // 飛空艇到着演出

                // 飛空艇発見関連処理
                CommonFunc.SetAirShip();

                // The airship is looked up under the scene root's Building/Airship path after
                // SetAirShip has run.
                GameObject airship = CommonFunc.GetSceneRootTran().FindChild("Building/Airship").gameObject; //飛空艇を獲得

                airship.GetComponent<AirshipController>().Arrive();
                eventManager.Status = EventManager.StatusType.Wait;
                // The coroutine is started by name, so renaming waitAirShip breaks this call. 12.5
                // seconds is the arrival hold; take-off uses 8.5.
                StartCoroutine("waitAirShip", 12.5f);

                break;

            case (int)ProductionKind.AIRSHIP_TAKEOFF: // 飛空

                // 飛空艇発見関連処理
                CommonFunc.SetAirShip();

                airship = CommonFunc.GetSceneRootTran().FindChild("Building/Airship").gameObject; //飛空艇を獲得

                airship.GetComponent<AirshipController>().TakeOff();
                eventManager.Status = EventManager.StatusType.Wait;
                StartCoroutine("waitAirShip", 8.5f);
                break;

            default:
                Finish();
                break;
        }
    }

    /// <summary>
    /// After the delay, control goes back to the event manager and the command finishes.
    /// </summary>
    public IEnumerator waitAirShip(float time = 0f)
    {
        yield return new WaitForSeconds(time);
        eventManager.Status = EventManager.StatusType.Command;
        Finish();
    }
}
