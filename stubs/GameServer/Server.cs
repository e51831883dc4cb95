// Stand-in for the game's server: a plain HTTP server on 127.0.0.1 that keeps its state in memory (users, sessions,
// takeover codes, follows and likes, presents, cut-down requests, shrine draws, events and their clears, news, purchase receipts)
// and answers the client's own NetworkManager.
//
// Wire (the same in src/MysteryIsland_Data/Source/System/Network/Core/NetworkManager.cs): every call is
//   POST <Root><path>, body = the client's Request* object as JsonFx writes it (UTF-8 JSON, the field names of its class),
//   header PROJ_MI_APP_VERSION (NetworkCommon.CreateHeaderKey("app_version")) = the client's Version.internalversion.
// The answer is the ResponseObject envelope as JSON: code "1" on success or a negative code, message, app_version (the
// header echoed), server_version (the lowest version the server accepts), maintenance ("false"), api_url,
// reset_treasure_time, session_id, asset_bundle_version, force_reload, and the call's payload in "data"
// (friend/add, friend/search and cutdown/request|execute put theirs beside it, as their Response* classes have them).
// Dates are "yyyy/MM/dd-HH:mm:ss" (NetworkCommon.DateTimeFormat), server time = local time + Shift.
// Hash (as RequestObjectBase/RequestObject make it): L = sha1hex(client_id + server_id + KEY1); S and H =
// sha1hex(session_id + KEY2). S also needs the user's current session (user/add and user/login issue a new one).
//
// Endpoints under /Pandora/ (auth: - none, L login hash, S session, H hash only):
//   call/SystemInit -  information (the 7 web page URLs, served as GET web/<page>), now, zip_password
//   system/time     -  now                           assetbundle/version -  the server's asset bundles (none)
//   user/add        -  client_id, name, data -> a new user with server_id, session, friend and support codes
//   user/login      L  a new session                  user/save S  name, data (own target only), kept verbatim
//   user/load       S  target_client_id/_server_id -> the user row and its data (own island or a friend's)
//   user/name       S  name                          takeover/code S  a 10-character code, good for 7 days
//   takeover/execute H code -> the user moves to a new client_id; the old one answers -10001 from then on
//   friend/list|follower|recommend S  users I follow | who follow me | others I do not follow (30 newest)
//   friend/search   S  friend_code                   friend/add|remove S  friend_client_id, friend_server_id
//   like/add|is_like|count S  friend_client_id, friend_server_id (one like per user and island)
//   facebook/regist|delete S  facebook_id (regist also follows the users whose facebook_id is in friend_facebook_id)
//   present/list    S  open presents (not received, not expired; 30 days)  present/receive S present_id[], data
//   present/tutorial S data; the tutorial reward once per user
//   cutdown/request|shown|self S area_id, stage_id, data: ask friends to fell a tree | thank the feller (a gold
//                   present of type 7, "from a friend") and close | fell it oneself and close
//   cutdown/list    S  target_client_id/_server_id -> that user's open requests
//   cutdown/execute S  target_*, area_id, stage_id, data: fell a friend's tree
//   shrine/list     S  the wish costs                shrine/exec S wish (one of the costs), data: a random prize present
//   quest/list      S  events not yet ended with the user's last_quest_id (null before a clear), next_request_time (seconds to the next change)
//   quest/clear     S  event_id, quest_id, data (event open now): the event's prize as a present
//   area/change     S  weather (CommonConst.Weather index), now
//   purchase/exec   S  product_id, sell_id, price, data (receipt), signature: the sell's paid orbs, and a sale's bonus, as presents
//   news/list       S  news delivered by now (NewsData's field names)
// Codes: -1 bad request, -2 hash does not match, -3 no such user or session, -4 not found, -17 no such takeover code,
//   -33 a takeover code of the wrong length, -29 takeover code expired, -3000 purchase refused, -3002 receipt used,
//   -10001 this install's data was taken over.
// Operator data the host sets: Events, News, Products (sell id -> store product, paid orbs, a sale's bonus; the game's MasterBuyOrb* rows); RequiredVersion, Shift; Weather (the
// weather area/change answers; none set: a random one of sunny, rainy and storm, the ones the client's clouds have).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class Server
	{
		public class Event
		{
			public int Type;
			public string EventId, Comment, PrizeItemId;
			public int PrizeNum;
			public DateTime Start, End;
			public Dictionary<string, string> Params = new Dictionary<string, string>();
		}

		public class Product
		{
			public string Id, BonusItemId;
			public int Orbs, BonusNum;
		}

		public class NewsItem
		{
			public string Title, Url;
			public DateTime Date;
			public bool Important;
		}

		class User
		{
			public int Id, Level, Mystery;
			public string ClientId, ServerId, Session, Name, FriendCode, SupportCode, FacebookId, TakeoverCode;
			public JObject Data;
			public DateTime Created, Updated, TakeoverLimit;
			public bool TutorialPresent;
			public HashSet<int> Follows = new HashSet<int>(), LikedBy = new HashSet<int>();
			public Dictionary<string, string> LastQuest = new Dictionary<string, string>();
		}

		class Present
		{
			public int Id, UserId, Num, Type;
			public string ItemId, Subject, Message;
			public DateTime Created, Expire;
			public bool Received;
		}

		class CutDown
		{
			public int Id, Owner, Cutter;
			public string AreaId, StageId;
			public bool Deleted;
			public DateTime Created, Updated;
		}

		class Fail : Exception
		{
			public readonly int Code;
			public Fail(int code, string message) : base(message) { Code = code; }
		}

		enum Auth { None, Login, Session, Hash }

		const string Key1 = "HASH_KEY_1_PLACEHOLDER", Key2 = "HASH_KEY_2_PLACEHOLDER";
		const string Gold = "2000000002", FreeOrb = "2000000001", PayOrb = "2000000000";
		const string CodeChars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
		static readonly int[] ShrineCrumbs = { 10, 30, 50 };
		static readonly string[] Pages = { "help", "information", "law", "law_top", "settlement", "term", "tokutei" };

		public readonly List<Event> Events = new List<Event>();
		public readonly List<NewsItem> News = new List<NewsItem>();
		public readonly Dictionary<string, Product> Products = new Dictionary<string, Product>
		{
			["5000000101"] = new Product { Id = "orb_0060", Orbs = 60 }, ["5000000102"] = new Product { Id = "orb_0250", Orbs = 250 },
			["5000000103"] = new Product { Id = "orb_0550", Orbs = 550 }, ["5000000104"] = new Product { Id = "orb_1200", Orbs = 1200 },
			["5000000201"] = new Product { Id = "orbplus_0060", Orbs = 66 }, ["5000000202"] = new Product { Id = "orbplus_0250", Orbs = 275 },
			["5000000203"] = new Product { Id = "orbplus_0550", Orbs = 605 }, ["5000000204"] = new Product { Id = "orbplus_1200", Orbs = 1320 },
			["5000000301"] = new Product { Id = "orbsale_0300", Orbs = 300, BonusItemId = "2025002901", BonusNum = 5 },
			["5000000401"] = new Product { Id = "orbbegin_0100", Orbs = 100, BonusItemId = "2025002901", BonusNum = 3 },
		};
		public int RequiredVersion = 100001000;
		public TimeSpan Shift;
		public int? Weather;
		public DateTime Now { get { return DateTime.Now + Shift; } }
		public string Root { get; private set; }

		readonly List<User> users = new List<User>();
		readonly List<Present> presents = new List<Present>();
		readonly List<CutDown> cutDowns = new List<CutDown>();
		readonly HashSet<string> takenOver = new HashSet<string>(), receipts = new HashSet<string>();
		readonly Random random = new Random();
		readonly Dictionary<string, (Auth Auth, Func<JObject, User, JObject> Run)> routes;
		HttpListener listener;

		public Server()
		{
			routes = new Dictionary<string, (Auth, Func<JObject, User, JObject>)>
			{
				["call/SystemInit"] = (Auth.None, (r, me) => Data(new JObject {
					["information"] = new JObject(Pages.Select(p => new JProperty(p + "_url", Root + "web/" + p))),
					["now"] = D(Now), ["zip_password"] = "" })),
				["system/time"] = (Auth.None, (r, me) => Data(new JObject { ["now"] = D(Now) })),
				["assetbundle/version"] = (Auth.None, (r, me) => Data(new JArray())),
				["user/add"] = (Auth.None, AddUser),
				["user/login"] = (Auth.Login, (r, me) => { me.Session = Hex(32); return Data(Common(me, me)); }),
				["user/save"] = (Auth.Session, (r, me) => {
					if ((string)r["target_client_id"] != me.ClientId || (string)r["target_server_id"] != me.ServerId)
						throw new Fail(-1, "a user saves only its own data");
					me.Name = (string)r["name"] ?? me.Name;
					Keep(me, r, true);
					return Data(Common(me, me)); }),
				["user/load"] = (Auth.Session, (r, me) => {
					User t = Find(r, "target_");
					JObject d = Common(t, me);
					d["data"] = t.Data;
					return Data(d); }),
				["user/name"] = (Auth.Session, (r, me) => {
					me.Name = string.IsNullOrEmpty((string)r["name"]) ? throw new Fail(-1, "name missing") : (string)r["name"];
					return Data(Common(me, me)); }),
				["takeover/code"] = (Auth.Session, (r, me) => {
					me.TakeoverCode = NewCode(10, c => users.Exists(u => u.TakeoverCode == c));
					me.TakeoverLimit = Now.AddDays(7);
					return Data(new JObject { ["id"] = me.Id.ToString(), ["code"] = me.TakeoverCode, ["limit_date_time"] = D(me.TakeoverLimit) }); }),
				["takeover/execute"] = (Auth.Hash, (r, me) => {
					string code = (string)r["code"] ?? "";
					if (code.Length != 10) throw new Fail(-33, "a takeover code has 10 characters");
					User u = users.Find(x => x.TakeoverCode == code) ?? throw new Fail(-17, "no such takeover code");
					if (Now > u.TakeoverLimit) throw new Fail(-29, "the takeover code has expired");
					takenOver.Add(u.ClientId);
					u.ClientId = Hex(32);
					u.Session = u.TakeoverCode = null;
					return Data(Common(u, u)); }),
				["friend/list"] = (Auth.Session, (r, me) => Data(List(users.Where(u => me.Follows.Contains(u.Id)), me))),
				["friend/follower"] = (Auth.Session, (r, me) => Data(List(users.Where(u => u.Follows.Contains(me.Id)), me))),
				["friend/recommend"] = (Auth.Session, (r, me) => Data(List(users.Where(u => u != me && !me.Follows.Contains(u.Id)).OrderByDescending(u => u.Updated).Take(30), me))),
				["friend/search"] = (Auth.Session, (r, me) => {
					User t = users.Find(u => u != me && u.FriendCode == (string)r["friend_code"]) ?? throw new Fail(-4, "no user has this friend code");
					return new JObject { ["created_at"] = D(Now), ["data"] = Common(t, me) }; }),
				["friend/add"] = (Auth.Session, (r, me) => {
					User t = Friend(r, me);
					me.Follows.Add(t.Id);
					return new JObject { ["created_at"] = D(Now), ["user"] = Common(me, me), ["friend"] = Common(t, me) }; }),
				["friend/remove"] = (Auth.Session, (r, me) => { me.Follows.Remove(Friend(r, me).Id); return new JObject(); }),
				["like/add"] = (Auth.Session, (r, me) => { Friend(r, me).LikedBy.Add(me.Id); return new JObject(); }),
				["like/is_like"] = (Auth.Session, (r, me) => Data(new JObject { ["is_like"] = Friend(r, me).LikedBy.Contains(me.Id) })),
				["like/count"] = (Auth.Session, (r, me) => {
					User t = Friend(r, me);
					return Data(new JObject { ["name"] = t.Name, ["like_count"] = t.LikedBy.Count.ToString(), ["is_favorite"] = me.Follows.Contains(t.Id) ? "true" : "false" }); }),
				["facebook/regist"] = (Auth.Session, (r, me) => {
					me.FacebookId = string.IsNullOrEmpty((string)r["facebook_id"]) ? throw new Fail(-1, "facebook_id missing") : (string)r["facebook_id"];
					var friends = (r["friend_facebook_id"] as JArray ?? new JArray()).Select(t => (string)t).ToList();
					foreach (User u in users.Where(u => u != me && u.FacebookId != null && friends.Contains(u.FacebookId)))
						me.Follows.Add(u.Id);
					return Data(Common(me, me)); }),
				["facebook/delete"] = (Auth.Session, (r, me) => { me.FacebookId = null; return Data(Common(me, me)); }),
				["present/list"] = (Auth.Session, (r, me) => Data(new JArray(presents.Where(p => p.UserId == me.Id && !p.Received && p.Expire > Now).Select(PresentJson)))),
				["present/receive"] = (Auth.Session, (r, me) => {
					var ids = (r["present_id"] as JArray ?? throw new Fail(-1, "present_id missing")).Select(t => (string)t).ToList();
					var open = presents.Where(p => p.UserId == me.Id && !p.Received && p.Expire > Now && ids.Contains(p.Id.ToString())).ToList();
					if (open.Count != ids.Distinct().Count()) throw new Fail(-4, "no such present to receive");
					open.ForEach(p => p.Received = true);
					Keep(me, r, false);
					return new JObject(); }),
				["present/tutorial"] = (Auth.Session, (r, me) => {
					Keep(me, r, false);
					if (!me.TutorialPresent)
						Give(me, FreeOrb, 10, "チュートリアル報酬", "島の案内を終えたお祝いです。", 0);
					me.TutorialPresent = true;
					return new JObject(); }),
				["cutdown/request"] = (Auth.Session, (r, me) => {
					Keep(me, r, false);
					CutDown c = cutDowns.Find(x => Open(x, me, r));
					if (c == null)
						cutDowns.Add(c = new CutDown { Id = cutDowns.Count + 1, Owner = me.Id, AreaId = (string)r["area_id"], StageId = (string)r["stage_id"], Created = Now, Updated = Now });
					return CutDownJson(c); }),
				["cutdown/list"] = (Auth.Session, (r, me) => {
					User t = Find(r, "target_");
					return Data(new JArray(cutDowns.Where(c => c.Owner == t.Id && !c.Deleted).Select(CutDownJson))); }),
				["cutdown/execute"] = (Auth.Session, (r, me) => {
					User t = Find(r, "target_");
					CutDown c = cutDowns.Find(x => Open(x, t, r) && x.Cutter == 0 && t != me) ?? throw new Fail(-4, "no tree of a friend's to fell here");
					c.Cutter = me.Id;
					c.Updated = Now;
					Keep(me, r, false);
					return CutDownJson(c); }),
				["cutdown/shown"] = (Auth.Session, (r, me) => {
					CutDown c = cutDowns.Find(x => Open(x, me, r) && x.Cutter != 0) ?? throw new Fail(-4, "no felled tree to thank for here");
					c.Deleted = true;
					Give(users.Find(u => u.Id == c.Cutter), Gold, 100, "お礼の手紙", me.Name + "さんから木を切ったお礼が届きました。", 7);
					Keep(me, r, false);
					return new JObject(); }),
				["cutdown/self"] = (Auth.Session, (r, me) => {
					(cutDowns.Find(x => Open(x, me, r)) ?? throw new Fail(-4, "no request for this tree")).Deleted = true;
					Keep(me, r, false);
					return new JObject(); }),
				["shrine/list"] = (Auth.Session, (r, me) => Data(new JArray(ShrineCrumbs.Select((crumb, i) => new JObject { ["id"] = (i + 1).ToString(), ["crumb"] = crumb.ToString() })))),
				["shrine/exec"] = (Auth.Session, (r, me) => {
					int wish = (int?)r["wish"] ?? 0;
					if (!ShrineCrumbs.Contains(wish)) throw new Fail(-1, "no shrine wish costs " + wish);
					Keep(me, r, false);
					bool orb = random.Next(100) < 30;
					Present p = Give(me, orb ? FreeOrb : Gold, orb ? wish / 10 : wish * 100, "ほこらの授かりもの", "願いのかけら" + wish + "個の願いが届きました。", 0);
					return Data(new JObject { ["id"] = p.Id.ToString(), ["item_id"] = p.ItemId, ["subject"] = p.Subject, ["message"] = p.Message, ["num"] = p.Num.ToString(),
						["rate"] = orb ? "30" : "70", ["created_at"] = D(p.Created), ["updated_at"] = D(p.Created), ["kind"] = orb ? "0" : "1" }); }),
				["quest/list"] = (Auth.Session, (r, me) => {
					DateTime now = Now;
					var open = Events.Where(e => e.End > now).ToList();
					double next = open.SelectMany(e => new[] { e.Start, e.End }).Where(t => t > now).Select(t => (t - now).TotalSeconds).DefaultIfEmpty(600).Min();
					return Data(new JObject {
						["next_request_time"] = ((int)Math.Clamp(Math.Ceiling(next), 1, 600)).ToString(),
						["events"] = new JArray(open.Select(e => new JObject {
							["type"] = e.Type.ToString(), ["event_id"] = e.EventId, ["comment"] = e.Comment, ["start_date_time"] = D(e.Start), ["end_date_time"] = D(e.End),
							["last_quest_id"] = me.LastQuest.TryGetValue(e.EventId, out string q) ? q : null,
							["event_params"] = new JArray(e.Params.Select(p => new JObject { ["type"] = p.Key, ["value"] = p.Value })) })) }); }),
				["quest/clear"] = (Auth.Session, (r, me) => {
					Event e = Events.Find(x => x.EventId == (string)r["event_id"] && x.Start <= Now && Now < x.End) ?? throw new Fail(-4, "no such event open now");
					me.LastQuest[e.EventId] = (string)r["quest_id"] ?? throw new Fail(-1, "quest_id missing");
					Keep(me, r, false);
					var prizes = new JArray();
					if (e.PrizeItemId != null)
						prizes.Add(PresentJson(Give(me, e.PrizeItemId, e.PrizeNum, "クエスト報酬", e.Comment, 0)));
					return Data(prizes); }),
				["area/change"] = (Auth.Session, (r, me) => Data(new JObject { ["weather"] = (Weather ?? random.Next(3)).ToString(), ["now"] = D(Now) })),
				["purchase/exec"] = (Auth.Session, Purchase),
				["news/list"] = (Auth.Session, (r, me) => Data(new JArray(News.Where(n => n.Date <= Now).OrderByDescending(n => n.Date).Select(n => new JObject {
					["title"] = n.Title, ["url"] = n.Url, ["deliveryDate"] = D(n.Date), ["isImportant"] = n.Important })))),
			};
		}

		/// <summary>Listens on 127.0.0.1:port (0 = a free port) and returns the port.</summary>
		public int Start(int port)
		{
			if (port == 0)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Root = "http://127.0.0.1:" + port + "/Pandora/";
			new Thread(Serve) { IsBackground = true }.Start();
			return port;
		}

		public void Stop()
		{
			listener.Close();
		}

		void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				string path = context.Request.Url.AbsolutePath;
				string text, type = "application/json";
				if (context.Request.HttpMethod == "GET" && Pages.Any(p => path == "/Pandora/web/" + p))
				{
					text = "<!DOCTYPE html><html><body><h1>" + path.Substring(13) + "</h1></body></html>";
					type = "text/html";
				}
				else
				{
					string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
					lock (this)
						text = Answer(path.StartsWith("/Pandora/") ? path.Substring(9) : path, body, context.Request.Headers["PROJ_MI_APP_VERSION"]);
				}
				byte[] bytes = Encoding.UTF8.GetBytes(text);
				try
				{
					context.Response.ContentType = type + "; charset=utf-8";
					context.Response.ContentLength64 = bytes.Length;
					context.Response.OutputStream.Write(bytes, 0, bytes.Length);
					context.Response.Close();
				}
				catch (Exception) { }	// the client went away
			}
		}

		string Answer(string path, string body, string appVersion)
		{
			var answer = new JObject
			{
				["code"] = "1", ["message"] = "", ["app_version"] = appVersion ?? "", ["server_version"] = RequiredVersion.ToString(),
				["maintenance"] = "false", ["api_url"] = Root, ["reset_treasure_time"] = "04:00:00",
				["session_id"] = "", ["asset_bundle_version"] = "1", ["force_reload"] = "0",
			};
			try
			{
				if (!routes.TryGetValue(path, out var route))
					throw new Fail(-1, "no such call: " + path);
				JObject request = Parse(body);
				User me = Authenticate(route.Auth, request);
				JObject result = route.Run(request, me);
				if (me != null)
					answer["session_id"] = me.Session;
				foreach (JProperty p in result.Properties())
					answer[p.Name] = p.Value;
			}
			catch (Fail f)
			{
				answer["code"] = f.Code.ToString();
				answer["message"] = f.Message;
			}
			catch (Exception e)
			{
				answer["code"] = "-1";
				answer["message"] = e.Message;
			}
			return answer.ToString(Formatting.None);
		}

		User Authenticate(Auth auth, JObject r)
		{
			if (auth == Auth.None)
				return null;
			string cid = (string)r["client_id"], sid = (string)r["server_id"], session = (string)r["session_id"];
			if ((string)r["hash"] != Sha1(auth == Auth.Login ? cid + sid + Key1 : session + Key2))
				throw new Fail(-2, "hash does not match");
			if (auth == Auth.Hash)
				return null;
			if (cid != null && takenOver.Contains(cid))
				throw new Fail(-10001, "this install's data was taken over");
			User u = users.Find(x => x.ClientId == cid && x.ServerId == sid);
			if (u == null || (auth == Auth.Session && (u.Session == null || u.Session != session)))
				throw new Fail(-3, "no such user or session");
			return u;
		}

		JObject AddUser(JObject r, User me)
		{
			string cid = (string)r["client_id"];
			if (string.IsNullOrEmpty(cid) || users.Exists(u => u.ClientId == cid) || takenOver.Contains(cid))
				throw new Fail(-1, "a new client id is needed");
			var u = new User
			{
				Id = users.Count + 1, ClientId = cid, ServerId = Hex(16), Session = Hex(32), Name = (string)r["name"] ?? "",
				FriendCode = NewCode(9, c => users.Exists(x => x.FriendCode == c), "0123456789"),
				SupportCode = NewCode(8, c => users.Exists(x => x.SupportCode == c)), Created = Now,
			};
			Keep(u, r, true);
			users.Add(u);
			return new JObject { ["session_id"] = u.Session, ["data"] = Common(u, u) };
		}

		JObject Purchase(JObject r, User me)
		{
			string product = (string)r["product_id"] ?? "", receipt = (string)r["data"] ?? "";
			Products.TryGetValue((string)r["sell_id"] ?? "", out Product sell);
			if (receipts.Contains(receipt))
				throw new Fail(-3002, "this receipt was used");
			string bought;
			try { bought = (string)JObject.Parse(receipt)["productId"]; }
			catch (JsonException) { bought = null; }
			if (sell == null || sell.Id != product || bought != product || !int.TryParse((string)r["price"], out _)
				|| (string)r["signature"] != Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(product))))
				throw new Fail(-3000, "the purchase does not hold");
			receipts.Add(receipt);
			Give(me, PayOrb, sell.Orbs, "オーブ購入", "ご購入のオーブ" + sell.Orbs + "個をお届けします。", 0);
			if (sell.BonusNum > 0)
				Give(me, sell.BonusItemId, sell.BonusNum, "オーブ購入のおまけ", "セールのおまけをお届けします。", 0);
			JObject d = Common(me, me);
			d["data"] = me.Data;
			return Data(d);
		}

		// The data blob a request carries is its user's save: kept as sent; the row's level and mystery progress read from it.
		void Keep(User u, JObject r, bool required)
		{
			if (r["data"] is JObject data)
			{
				u.Data = data;
				u.Level = (int?)data.SelectToken("playerData._l") ?? u.Level;
				u.Mystery = (int?)data.SelectToken("playerData._y") ?? u.Mystery;
			}
			else if (required)
				throw new Fail(-1, "data missing");
			u.Updated = Now;
		}

		User Find(JObject r, string prefix)
		{
			return users.Find(u => u.ClientId == (string)r[prefix + "client_id"] && u.ServerId == (string)r[prefix + "server_id"])
				?? throw new Fail(-4, "no such user");
		}

		User Friend(JObject r, User me)
		{
			User t = Find(r, "friend_");
			return t != me ? t : throw new Fail(-1, "not with oneself");
		}

		static bool Open(CutDown c, User owner, JObject r)
		{
			return c.Owner == owner.Id && !c.Deleted && c.AreaId == (string)r["area_id"] && c.StageId == (string)r["stage_id"];
		}

		Present Give(User u, string item, int num, string subject, string message, int type)
		{
			var p = new Present { Id = presents.Count + 1, UserId = u.Id, ItemId = item, Num = num, Subject = subject, Message = message, Type = type, Created = Now, Expire = Now.AddDays(30) };
			presents.Add(p);
			return p;
		}

		JObject Common(User u, User viewer)
		{
			return new JObject
			{
				["id"] = u.Id.ToString(), ["server_id"] = u.ServerId, ["name"] = u.Name, ["client_id"] = u.ClientId, ["status"] = "1",
				["created_at"] = D(u.Created), ["updated_at"] = D(u.Updated), ["level"] = u.Level.ToString(),
				["facebook_id"] = u.FacebookId, ["facebook_icon"] = "", ["like_count"] = u.LikedBy.Count.ToString(),
				["friend_code"] = u.FriendCode, ["support_code"] = u == viewer ? u.SupportCode : null,
				["mystery_progress"] = u.Mystery.ToString(), ["is_favorite"] = viewer != null && viewer.Follows.Contains(u.Id),
			};
		}

		JArray List(IEnumerable<User> list, User me)
		{
			return new JArray(list.Select(u => Common(u, me)));
		}

		static JObject PresentJson(Present p)
		{
			return new JObject
			{
				["id"] = p.Id.ToString(), ["item_id"] = p.ItemId, ["subject"] = p.Subject, ["message"] = p.Message, ["status"] = p.Received ? "1" : "0",
				["is_all"] = "0", ["expire_date_time"] = D(p.Expire), ["present_type"] = "1", ["type"] = p.Type.ToString(),
				["created_at"] = D(p.Created), ["updated_at"] = D(p.Created), ["num"] = p.Num.ToString(),
			};
		}

		JObject CutDownJson(CutDown c)
		{
			User cutter = users.Find(u => u.Id == c.Cutter);
			return new JObject
			{
				["id"] = c.Id.ToString(), ["request_user_id"] = c.Owner.ToString(), ["cut_down_user_id"] = cutter?.Id.ToString(),
				["area_id"] = c.AreaId, ["stage_id"] = c.StageId, ["is_cut_down"] = cutter != null ? "1" : "0", ["facebook_icon"] = "",
				["deleted"] = c.Deleted ? "1" : "0", ["created_at"] = D(c.Created), ["updated_at"] = D(c.Updated),
				["cutDownUser"] = cutter != null ? Common(cutter, null) : null,
			};
		}

		static JObject Data(JToken data)
		{
			return new JObject { ["data"] = data };
		}

		static string D(DateTime t)
		{
			return t.ToString("yyyy/MM/dd-HH:mm:ss");
		}

		static JObject Parse(string body)
		{
			using (var reader = new JsonTextReader(new StringReader(body)) { DateParseHandling = DateParseHandling.None })
				return JObject.Load(reader);
		}

		static string Sha1(string s)
		{
			return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
		}

		static string Hex(int length)
		{
			return RandomNumberGenerator.GetHexString(length, true);
		}

		static string NewCode(int length, Func<string, bool> taken, string chars = CodeChars)
		{
			string code;
			do code = RandomNumberGenerator.GetString(chars, length);
			while (taken(code));
			return code;
		}
	}
}
