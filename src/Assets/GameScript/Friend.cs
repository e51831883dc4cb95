/*
 * Plain data holders: a friend's name and ID, and a list of friends.
 */
using System.Collections.Generic;

public class Friend{
	public string name;
	public string id;
	
}

public class FriendList{
	public List<Friend> data;
}
