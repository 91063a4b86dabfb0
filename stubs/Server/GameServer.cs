// Stand-in for the game's server: HttpListener on Conf.server_api, users and chest logs in memory.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;
using GameCore.Tools;

public static class GameServer
{
    private class User
    {
        public int id;
        public string name;
        public int avatarId = 1;
        public int pumpkin = 100;
        public bool chest = true;
    }

    private static Dictionary<int, User> users = new Dictionary<int, User>();
    private static List<object> logs = new List<object>();
    private static int end = TimeTools.ServerTime + 2 * 86400;

    public static void Start(string address)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add(address + "/");
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                var context = listener.GetContext();
                lock (users)
                {
                    var answer = Answer(context.Request);
                    context.Response.StatusCode = answer == null ? 404 : 200;
                    var body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
                    context.Response.OutputStream.Write(body);
                    context.Response.Close();
                }
            }
        }) { IsBackground = true }.Start();
    }

    private static User GetUser(int id, string name)
    {
        if (!users.TryGetValue(id, out User user))
            users[id] = user = new User { id = id, name = name };
        return user;
    }

    private static Dictionary<string, object> Block(User user)
    {
        var halloween = new Dictionary<string, object> { ["priceChest"] = 10, ["end"] = end };
        if (user.chest)
            halloween["reward"] = 1;
        return new Dictionary<string, object> { ["pumpkin"] = user.pumpkin, ["halloween"] = halloween };
    }

    private static object Chest(User user, int count)
    {
        if (user.chest)
            user.chest = false;
        else if (user.pumpkin < 10 * count)
            return new { error = 461 };
        else
            user.pumpkin -= 10 * count;
        logs.Add(new { id = logs.Count + 1, userId = user.id, user.avatarId, user.name, msg = "Открыл сундук: [img=24]#GOLD#[/img]" + 5 * count });
        var answer = Block(user);
        answer["reward"] = new[] { new { type = "gold", count = 5 * count } };
        return answer;
    }

    private static object Answer(HttpListenerRequest request)
    {
        var query = request.QueryString;
        User user = request.Url.AbsolutePath == "/api/moder/login" ? null : GetUser(int.Parse(query["token"] ?? "1"), "Player");
        int from = int.Parse(query["from"] ?? "0");
        switch (request.Url.AbsolutePath)
        {
            case "/api/moder/login":
                var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
                int id = int.Parse(form["userId"]);
                if (id == 0)
                    return new { token = "1" };
                return new { token = id.ToString(), user = new { id, GetUser(id, form["name"]).name } };
            case "/api/main/mainMenu":
                return Block(user);
            case "/api/main/getPumpkin":
                user.pumpkin += 100;
                return Block(user);
            case "/api/main/halloweenChest":
                return query["cardId"] != null ? new { cardId = int.Parse(query["cardId"]) } : Chest(user, int.Parse(query["count"]));
            case "/api/main/halloweenLogs":
                return new { halloween = new { logs } };
            case "/api/main/halloweenRating":
                var places = users.Values.OrderByDescending(u => u.pumpkin).Skip(from).Take(int.Parse(query["limit"]));
                return new { rating = places.Select((u, i) => new { id = from + i + 1, userId = u.id, u.name, u.avatarId, u.pumpkin }) };
            case "/api/main/avatars":
                return new { avatars = Enumerable.Range(1, 5).Select(i => new { id = i, price = 100 * i }) };
            case "/api/main/help":
                return new { text = query["key"] == "halloween" ? "Открывайте сундуки за тыквы и попадите в рейтинг Хэллоуина!" : "" };
            case "/api/main/profile":
                return users.TryGetValue(int.Parse(query["userId"]), out User player) ? new { user = new { player.id, player.name, player.avatarId, player.pumpkin } } : null;
            case "/api/main/exploration":
            case "/api/main/collection":
                return new { };
        }
        return null;
    }
}
