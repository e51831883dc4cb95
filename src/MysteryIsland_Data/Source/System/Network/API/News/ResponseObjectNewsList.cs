using UnityEngine;

//news/list：お知らせの一覧（NewsDataのフィールド名 title, url, deliveryDate, isImportant）
[System.Serializable]
public class ResponseObjectNewsList : ResponseObject
{
	public NewsData[] data;
}
