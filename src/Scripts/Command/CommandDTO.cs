/// <summary>
/// Holds a command id and its raw parameter string; setting ParamStr splits it on ':' into Param,
/// which stays null until then.
/// </summary>
public class CommandDTO
{
	private string[] param;
	private string commandId = string.Empty;
	private string paramStr = string.Empty;

	public string CommandId
	{
		get
		{
			return commandId;
		}

		set
		{
			commandId = value;
		}
	}

	public string ParamStr
	{
		get
		{
			return paramStr;
		}

		set
		{
			paramStr = value;
			param = value.Split(':');
		}
	}

	public string[] Param
	{
		get
		{ 
			return param;
		}
	}
}
