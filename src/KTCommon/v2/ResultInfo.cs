namespace KTCommon.v2
{
	public enum TaskType
	{
		Storing,
		Complectation
	}

	public enum TaskStatus
	{
		Processing,
		Layouting,
		Allocation,
		Storing,
		Closed
	}

	/// <summary>
	/// How a server call ended: Message gives the reason of a failure.
	/// </summary>
	public class ResultInfo
	{
		public bool Success { get; set; }
		public string Message { get; set; }

		public ResultInfo()
		{
		}

		public ResultInfo(bool success, string message)
		{
			Success = success;
			Message = message;
		}
	}
}
