/// <summary>
/// Read-only holder of a quest prize's item ID, subject, message and count, all kept as strings;
/// Num parses the count and yields 0 when the text is not an integer.
/// </summary>
public class NetworkQuestPrize
{
	private string item_id;
	private string subject;
	private string message;
	private string num;

	public NetworkQuestPrize (string _i, string _s, string _m, string _a, string _n)
	{
		item_id 						= _i;
		subject							= _s;
		message							= _m;
		num								= _n;
	}
	
	#region Property
	public string ItemId {
		get {
			return item_id;
		}
	}

	public string Subject {
		get {
			return subject;
		}
	}

	public string Message {
		get {
			return message;
		}
	}

	public int Num {
		get {
			int num = 0;
			if (int.TryParse (this.num, out num)) {
				return num;
			}
			return num;
		}
	}
	#endregion
}
