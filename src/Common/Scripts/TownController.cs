/*
 * Scene controller whose SceneBase awake, start and update hooks are all empty.
 */
using UnityEngine;

public class TownController : SceneBase
{
  protected override void DoAwake()
  {
  }

  protected override void DoStart()
  {
  }

  protected override void DoUpdate()
  {
  }
}
