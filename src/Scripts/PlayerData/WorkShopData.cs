/*
 * Holds one workshop's state: its id, rack count, a production queue of item ids with the start
 * time of the front item, and a list of dropped items. CreateItem and CreateEndItem use
 * createItemList first-in first-out, and only the JsonMember fields are serialized.
 */
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

[JsonOptIn]
public class WorkShopData
{
    [JsonMember]
    private string workShopId;

    [JsonMember]
    private int rackCount;

    [JsonMember]
    private List<string> createItemList;

    [JsonMember]
    private int createTime;

    [JsonMember]
    private List<string> dropItemList;

    private Dictionary<string, int> shopBuyCountList;

    public WorkShopData()
    {
        rackCount = 2;
        createItemList = new List<string>();
        createTime = 0;
        dropItemList = new List<string>();
    }

    public string WorkShopId
    {
        get { return workShopId; }
        set { workShopId = value; }
    }

    public int RackCount
    {
        get { return rackCount; }
        set { rackCount = value; }
    }

    public List<string> CreateItemList
    {
        get { return createItemList; }
    }

    public int CreateTime
    {
        get { return createTime; }
        set { createTime = value; }
    }

    public List<string> DropItemList
    {
        get { return dropItemList; }
    }

    /// <summary>
    /// createTime is set only when the queue was empty, so it keeps timing the item at the front.
    /// </summary>
    public void CreateItem( string itemId )
    {
        if (createItemList.Count == 0)
        {
            createTime = CommonFunc.GetNowTime();
        }
        createItemList.Add( itemId );
    }

    /// <summary>
    /// Removes the front item and takes the caller's time as the new createTime; an empty queue
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public void CreateEndItem( int createTime )
    {
        createItemList.RemoveAt( 0 );
        this.createTime = createTime;
    }

    public void AddRack()
    {
        ++rackCount;
    }

    public void AddDropItem( string itemId )
    {
        dropItemList.Add( itemId );
    }

    /// <summary>
    /// Removes only the first matching entry; an id that is not present changes nothing.
    /// </summary>
    public void RemoveDropItem( string itemId )
    {
        for (int idx = 0; idx < dropItemList.Count; ++idx)
        {
            if (dropItemList[idx] == itemId)
            {
                dropItemList.RemoveAt( idx );
                break;
            }
        }
    }
}
