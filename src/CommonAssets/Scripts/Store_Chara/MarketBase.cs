/*
 * Declares a market building that adds no members to BuildingBase.
 */
using Master;
using UnityEngine;

public class MarketBase : BuildingBase
{
	public MarketBase()
	{
	}
}
