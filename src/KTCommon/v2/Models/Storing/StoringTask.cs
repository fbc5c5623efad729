/*
 * One storing task: its number, account name, kind and progress status.
 */
namespace KTCommon.v2.Models.Storing
{
	public class StoringTask
	{
		public string ID { get; set; }
		public string Number { get; set; }
		public string AccountName { get; set; }
		public TaskType Type { get; set; }
		public TaskStatus Status { get; set; }
	}
}
