/*
 * A scene controller whose three SceneBase hooks are all empty.
 */
using UnityEngine;

public class ForestController : SceneBase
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
