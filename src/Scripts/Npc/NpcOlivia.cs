/*
 * NpcBase variant whose Awake, Update and arrival overrides only call the base versions.
 */
using UnityEngine;

public class NpcOlivia : NpcBase
{
    protected override void Awake()
    {
        base.Awake();
    }
    protected override void Update()
    {
        base.Update();
    }

    protected override void ArrivedAtTargetPosition()
    {
        base.ArrivedAtTargetPosition();
    }
}
