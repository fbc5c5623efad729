// Stand-in for the warehouse's storing server (API v2), which is not here. Its label printer is a
// stand-in too: a printed label's text goes to this program's output and stays in Labels.
// POST {address}{Method} with a JSON object of arguments; the answer is {Success, Message, Data}.
// The warehouse is kept in memory, loaded at start from data.json.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StoringServer
{
	public class Server
	{
		private const int PageSize = 5;

		private class Warehouse
		{
			public List<TaskData> Tasks { get; set; }
			public List<OfferingData> Offerings { get; set; }
			public List<string> BucketSlots { get; set; }
			public List<SlotData> StorageSlots { get; set; }
		}

		private class TaskData
		{
			public string ID { get; set; }
			public string Number { get; set; }
			public string AccountName { get; set; }
			public string Type { get; set; }
			public string Status { get; set; }
			public string BucketSlot { get; set; }
			public List<LineData> Lines { get; set; }
		}

		private class LineData
		{
			public string OfferingID { get; set; }
			public double InTask { get; set; }
			public double OnBucketSlot { get; set; }
			public double OnRegularSlot { get; set; }
			public double OnPrimarySlot { get; set; }
			public double Need { get { return InTask - OnBucketSlot - OnRegularSlot; } }
		}

		private class OfferingData
		{
			public string ID { get; set; }
			public string Index { get; set; }
			public string Name { get; set; }
			public string Unit { get; set; }
			public List<JObject> Barcodes { get; set; }
		}

		private class SlotData
		{
			public string Code { get; set; }
			public List<GoodsData> Goods { get; set; }
		}

		private class GoodsData
		{
			public string OfferingID { get; set; }
			public string AccountName { get; set; }
			public double Quantity { get; set; }
		}

		private class Failure : Exception
		{
			public Failure(string format, params object[] args) : base(string.Format(format, args))
			{
			}
		}

		private readonly HttpListener listener = new HttpListener();
		private readonly Warehouse warehouse;
		private int barcodeCount;

		/// <summary>The printed labels.</summary>
		public List<string> Labels { get; private set; }

		public Server(string address, string dataFile)
		{
			listener.Prefixes.Add(address);
			warehouse = JsonConvert.DeserializeObject<Warehouse>(File.ReadAllText(dataFile));
			barcodeCount = warehouse.Offerings.Sum(offering => offering.Barcodes.Count);
			Labels = new List<string>();
		}

		public static void Main(string[] args)
		{
			string address = ConfigurationManager.AppSettings["ServerAddress"];

			if (args.Length > 0)
				address = new UriBuilder(address) { Port = int.Parse(args[0]) }.Uri.ToString();

			Server server = new Server(address, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json"));
			server.Start();
			Console.WriteLine("Storing server stand-in listens on {0}", address);
			Thread.Sleep(Timeout.Infinite);
		}

		public void Start()
		{
			listener.Start();
			Thread thread = new Thread(Listen);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop()
		{
			listener.Close();
		}

		private void Listen()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;

				try
				{
					context = listener.GetContext();
				}
				catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException || ex is InvalidOperationException)
				{
					return;
				}

				string method = context.Request.Url.Segments.Last();
				JObject answer;

				using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
				{
					JObject args = JObject.Parse(reader.ReadToEnd());

					lock (warehouse)
					{
						try
						{
							answer = Answer(true, "", Call(method, args));
						}
						catch (Failure failure)
						{
							answer = Answer(false, failure.Message, null);
						}
					}
				}

				byte[] body = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
				context.Response.ContentType = "application/json; charset=utf-8";
				context.Response.KeepAlive = false;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		private static JObject Answer(bool success, string message, object data)
		{
			JObject answer = new JObject();
			answer["Success"] = success;
			answer["Message"] = message;
			answer["Data"] = data == null ? JValue.CreateNull() : JToken.FromObject(data);
			return answer;
		}

		private object Call(string method, JObject args)
		{
			switch (method)
			{
				case "GetTask":
					TaskData open = warehouse.Tasks.FirstOrDefault(task => task.Type == (string)args["Type"]
						&& (task.Status == "Layouting" || task.Status == "Allocation"));

					if (open == null)
						throw new Failure("Нет открытых заданий типа {0}", args["Type"]);

					return View(open);
				case "GetTaskByID":
					return View(FindTask(args));
				case "GetTasksList":
					int page = (int)args["Page"];
					return new
					{
						Tasks = warehouse.Tasks.Skip((page - 1) * PageSize).Take(PageSize * (int)args["Pages"]).Select(View),
						PagesCount = (warehouse.Tasks.Count + PageSize - 1) / PageSize
					};
				case "GetBucketSlot":
					return GetBucketSlot(FindTask(args));
				case "GetOfferingsList":
					TaskData listed = FindTask(args);
					return listed.Lines.Skip(((int)args["Page"] - 1) * PageSize).Take(PageSize)
						.Select(line => View(line, null));
				case "GetOfferingByID":
					return View(FindLine(FindTask(args), (string)args["OfferingID"]), null);
				case "GetOfferingByCode":
					TaskData coded = FindTask(args);
					object found = FindByCode(coded, (string)args["Code"]);

					if (found == null)
						throw new Failure("Предложения с кодом {0} нет в задании {1}", args["Code"], coded.Number);

					return found;
				case "GetOfferingNext":
					return GetOfferingNext(FindTask(args), (string)args["OfferingID"], (bool)args["Next"]);
				case "AddOfferingToBucketSlot":
					return new { Task = View(AddToBucketSlot(FindTask(args), (string)args["OfferingID"], (double)args["Quantity"])) };
				case "GetOfferingWithAddToBucketSlot":
					TaskData added = AddToBucketSlot(FindTask(args), (string)args["OfferingID"], (double)args["Quantity"]);
					return new { Task = View(added), Offering = FindByCode(added, (string)args["Code"]) };
				case "MoveOfferingsToRegularSlot":
					return new { Task = View(MoveToRegularSlot(FindTask(args), (string)args["SlotCode"])) };
				case "GetCustomerSlotsByStoreTaskID":
					TaskData customer = FindTask(args);
					return string.Join(", ", warehouse.StorageSlots
						.Where(slot => slot.Goods.Any(goods => goods.AccountName == customer.AccountName))
						.Select(slot => slot.Code));
				case "SaveOfferingBarcodes":
					return SaveBarcodes((string)args["OfferingID"], args["Barcodes"].ToObject<List<JObject>>());
				case "PrintStoringLabel":
					return PrintLabel(FindTask(args));
				default:
					throw new Failure("Неизвестный метод {0}", method);
			}
		}

		private TaskData FindTask(JObject args)
		{
			TaskData task = warehouse.Tasks.FirstOrDefault(item => item.ID == (string)args["TaskID"]);

			if (task == null)
				throw new Failure("Задание {0} не найдено", args["TaskID"]);

			return task;
		}

		private static LineData FindLine(TaskData task, string offeringId)
		{
			LineData line = task.Lines.FirstOrDefault(item => item.OfferingID == offeringId);

			if (line == null)
				throw new Failure("Предложения {0} нет в задании {1}", offeringId, task.Number);

			return line;
		}

		private object FindByCode(TaskData task, string code)
		{
			foreach (LineData line in task.Lines)
			{
				JObject barcode = Offering(line.OfferingID).Barcodes.FirstOrDefault(item => (string)item["Code"] == code);

				if (barcode != null)
					return View(line, barcode);
			}

			return null;
		}

		private OfferingData Offering(string id)
		{
			return warehouse.Offerings.First(offering => offering.ID == id);
		}

		private static object View(TaskData task)
		{
			return new { task.ID, task.Number, task.AccountName, task.Type, task.Status };
		}

		private object View(LineData line, JObject barcode)
		{
			OfferingData offering = Offering(line.OfferingID);
			return new
			{
				offering.ID, offering.Index, offering.Name, offering.Unit,
				line.InTask, line.OnBucketSlot, line.OnRegularSlot, line.OnPrimarySlot,
				Barcode = barcode, offering.Barcodes,
				StoredSlots = warehouse.StorageSlots.Where(slot => slot.Goods.Any(goods => goods.OfferingID == offering.ID))
					.Select(slot => slot.Code)
			};
		}

		/// <summary>
		/// The task's bucket slot; a task without one gets the first free one and is being processed from then on.
		/// </summary>
		private object GetBucketSlot(TaskData task)
		{
			if (task.Status == "Closed")
				throw new Failure("Задание {0} закрыто", task.Number);

			if (task.BucketSlot == null)
			{
				task.BucketSlot = warehouse.BucketSlots.FirstOrDefault(code =>
					!warehouse.Tasks.Any(item => item.BucketSlot == code && item.Status != "Closed"));

				if (task.BucketSlot == null)
					throw new Failure("Нет свободных корзин");
			}

			if (task.Status == "Layouting" || task.Status == "Allocation")
				task.Status = "Processing";

			return new { Task = View(task), BucketSlot = new { Code = task.BucketSlot } };
		}

		private object GetOfferingNext(TaskData task, string offeringId, bool next)
		{
			int current = task.Lines.FindIndex(line => line.OfferingID == offeringId);
			IEnumerable<LineData> order = next && current >= 0
				? task.Lines.Skip(current + 1).Concat(task.Lines.Take(current + 1))
				: task.Lines;
			LineData needed = order.FirstOrDefault(line => line.Need > 0);

			if (needed == null)
				throw new Failure("Все предложения задания {0} уже в корзине или на хранении", task.Number);

			return View(needed, null);
		}

		/// <summary>
		/// Puts quantity of the offering into the task's bucket slot: only more than 0 and up to what is still needed.
		/// A bucket that holds everything left makes the task Storing.
		/// </summary>
		private TaskData AddToBucketSlot(TaskData task, string offeringId, double quantity)
		{
			if (task.BucketSlot == null || task.Status == "Closed")
				throw new Failure("У задания {0} нет корзины", task.Number);

			LineData line = FindLine(task, offeringId);

			if (quantity <= 0 || quantity > line.Need)
				throw new Failure("Недопустимое количество {0}: нужно больше 0 и не больше {1}", quantity, line.Need);

			line.OnBucketSlot += quantity;

			if (task.Lines.All(item => item.Need <= 0))
				task.Status = "Storing";

			return task;
		}

		/// <summary>
		/// Moves the whole bucket slot to a storage slot; once everything is stored the task is Closed.
		/// </summary>
		private TaskData MoveToRegularSlot(TaskData task, string slotCode)
		{
			SlotData slot = warehouse.StorageSlots.FirstOrDefault(item => item.Code == slotCode);

			if (slot == null)
				throw new Failure("Ячейка хранения {0} не найдена", slotCode);

			List<LineData> inBucket = task.Lines.Where(line => line.OnBucketSlot > 0).ToList();

			if (inBucket.Count == 0)
				throw new Failure("Корзина {0} пуста", task.BucketSlot);

			foreach (LineData line in inBucket)
			{
				slot.Goods.Add(new GoodsData { OfferingID = line.OfferingID, AccountName = task.AccountName, Quantity = line.OnBucketSlot });
				line.OnRegularSlot += line.OnBucketSlot;
				line.OnBucketSlot = 0;
			}

			task.Status = task.Lines.All(line => line.OnRegularSlot >= line.InTask) ? "Closed" : "Processing";
			return task;
		}

		private List<JObject> SaveBarcodes(string offeringId, List<JObject> barcodes)
		{
			foreach (JObject barcode in barcodes)
			{
				if (string.IsNullOrEmpty((string)barcode["ID"]))
					barcode["ID"] = "B" + (++barcodeCount);
			}

			Offering(offeringId).Barcodes = barcodes;
			return barcodes;
		}

		private object PrintLabel(TaskData task)
		{
			StringBuilder label = new StringBuilder();
			label.AppendLine("Сторинг: задание " + task.Number);
			label.AppendLine("Контрагент: " + task.AccountName);
			label.AppendLine("Корзина: " + task.BucketSlot);

			foreach (LineData line in task.Lines)
			{
				OfferingData offering = Offering(line.OfferingID);
				label.AppendLine(string.Format("{0} {1}: {2} из {3} {4}", offering.Index, offering.Name,
					line.OnBucketSlot + line.OnRegularSlot, line.InTask, offering.Unit));
			}

			Labels.Add(label.ToString());
			Console.WriteLine("--- label ---");
			Console.Write(label);
			return null;
		}
	}
}
