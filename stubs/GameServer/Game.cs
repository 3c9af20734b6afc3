// The game server stand-in's endpoints: each answer is computed from the request, the state and the data files.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// Routes a request to its endpoint and answers JSON in the wire form of the game's response
    /// classes. Requests run one at a time under a lock, but for the matchmaking wait.
    /// </summary>
    internal class Game
    {
        private readonly object _lock = new object();
        private readonly ServerSettings _settings;
        private readonly JObject _match;
        private readonly JArray _units;
        private readonly JArray _upgrades;
        private readonly JArray _arenas;
        private readonly JArray _chests;
        private readonly JObject _questions;
        private readonly JObject _products;
        private readonly JObject _aiPlayers;
        private readonly Dictionary<string, Player> _players = new Dictionary<string, Player>();
        private readonly Dictionary<string, Match> _matches = new Dictionary<string, Match>();
        private readonly Random _random = new Random();
        private int _lastUserId;
        private Ticket _waiting;

        public Game(ServerSettings settings)
        {
            _settings = settings;
            _match = (JObject)Load("match.json");
            _units = (JArray)Load("units.json");
            _upgrades = (JArray)Load("upgrades.json");
            _arenas = (JArray)Load("arenas.json");
            _chests = (JArray)Load("chests.json");
            _questions = (JObject)Load("questions.json");
            _products = (JObject)Load("products.json");
            _aiPlayers = (JObject)Load("aiplayers.json");
        }

        private JToken Load(string file)
        {
            var text = File.ReadAllText(Path.Combine(_settings.DataDirectory, file));
            return JToken.Parse(text, new JsonLoadSettings { CommentHandling = CommentHandling.Ignore });
        }

        private int LimitCrowns
        {
            get { return (int)_match["matchSettings"]["limitCrowns"]; }
        }

        private int TutorialCrowns
        {
            get { return (int)_match["matchSettings"]["tutorialSettingsResponse"]["limitCrowns"]; }
        }

        /// <summary>
        /// Answers one request as JSON text, or throws ApiException with the refusal's status.
        /// </summary>
        public string Handle(string method, string path, NameValueCollection query, NameValueCollection headers, string body)
        {
            var segments = path.Trim('/').Split('/');
            if (segments.Length < 2 || segments[0] != "api")
            {
                throw new ApiException(404, "Not found");
            }
            segments = segments.Skip(1).ToArray();
            var route = method + " " + RouteOf(segments);
            if (route == "POST players/*/matchmaking")
            {
                return Matchmaking(segments, headers);
            }
            lock (_lock)
            {
                return JsonConvert.SerializeObject(Route(route, segments, query, headers, body));
            }
        }

        /// <summary>
        /// The path with its ids as "*", e.g. "players/*/units/*/upgrade".
        /// </summary>
        private static string RouteOf(string[] segments)
        {
            var route = (string[])segments.Clone();
            if ((route[0] == "players" || route[0] == "users") && route.Length > 1)
            {
                route[1] = "*";
            }
            if (route[0] == "players" && route.Length > 3 && (route[2] == "units" || route[2] == "matches"))
            {
                route[3] = "*";
            }
            return string.Join("/", route);
        }

        private object Route(string route, string[] segments, NameValueCollection query, NameValueCollection headers, string body)
        {
            switch (route)
            {
                case "GET versions":
                    return Versions(headers["version"]);
                case "PUT social":
                    return Social(JObject.Parse(body));
                case "POST login":
                    return Login(JObject.Parse(body));
                case "GET questions":
                    return new { questionResponses = _questions[query["language"] ?? ""] ?? new JArray() };
                case "GET aiplayers":
                    return _aiPlayers;
                case "GET chests":
                    return new { chestDefinitionResponses = _chests };
            }
            var player = Authorize(segments, headers);
            switch (route)
            {
                case "PUT users/*":
                    return UpdateUser(player, JObject.Parse(body));
                case "GET players/*/decks":
                    return Collection(player);
                case "PUT players/*/decks":
                    return UpdateDeck(player, JObject.Parse(body));
                case "PUT players/*/units/*/upgrade":
                    return Upgrade(player, segments[3]);
                case "PUT players/*/tutorials":
                    return EndTutorialMatch(player, MatchResultOf(body));
                case "PUT players/*/matches/*/bot":
                    return EndBotMatch(player, segments[3], MatchResultOf(body));
                case "GET players/*/matches/*":
                    return MatchResult(player, segments[3]);
                case "PUT players/*/chests":
                    return OpenChest(player, query["boardType"], query["slotOrdinal"]);
                case "GET players/*/products":
                    return _products;
                case "POST players/*/shops":
                    return Buy(player, (string)JObject.Parse(body)["productCode"]);
                case "POST players/*/shops/markets":
                    // The billing stand-in never pays, so no receipt can be verified.
                    throw new ApiException(400, "Receipt not verified");
            }
            throw new ApiException(404, "Not found");
        }

        /// <summary>
        /// Finds the player of /players/{id} or /users/{id} whose current session the sessionId
        /// header names; an unknown player, another session or an expired one gets 401.
        /// </summary>
        private Player Authorize(string[] segments, NameValueCollection headers)
        {
            if ((segments[0] != "players" && segments[0] != "users") || segments.Length < 2)
            {
                throw new ApiException(404, "Not found");
            }
            Player player;
            if (!_players.TryGetValue(segments[1], out player) || player.SessionId == null || headers["sessionId"] != player.SessionId)
            {
                throw new ApiException(401, "No such session");
            }
            var lifetime = _settings.SessionLifetimeSeconds;
            if (lifetime > 0 && (DateTime.UtcNow - player.SessionStart).TotalSeconds > lifetime)
            {
                throw new ApiException(401, "Session expired");
            }
            return player;
        }

        private object Versions(string clientVersion)
        {
            if (CompareVersions(clientVersion ?? "", _settings.MinClientVersion) < 0)
            {
                throw new ApiException(403, "Client version too old");
            }
            return new { currentConfigurationVersion = (string)_match["configurationVersion"] };
        }

        /// <summary>
        /// Compares dotted version numbers part by part; a missing or non-numeric part counts as 0.
        /// </summary>
        private static int CompareVersions(string first, string second)
        {
            var a = first.Split('.');
            var b = second.Split('.');
            for (var i = 0; i < Math.Max(a.Length, b.Length); i++)
            {
                var comparison = VersionPart(a, i).CompareTo(VersionPart(b, i));
                if (comparison != 0)
                {
                    return comparison;
                }
            }
            return 0;
        }

        private static int VersionPart(string[] parts, int index)
        {
            int number;
            return index < parts.Length && int.TryParse(parts[index], out number) ? number : 0;
        }

        /// <summary>
        /// Gives a social id its credentials, making a new user the first time.
        /// </summary>
        private object Social(JObject request)
        {
            var socialId = (string)request["socialId"];
            if (string.IsNullOrEmpty(socialId))
            {
                throw new ApiException(400, "socialId missing");
            }
            var player = _players.Values.FirstOrDefault(p => p.SocialId == socialId) ?? NewPlayer(null, null);
            player.SocialId = socialId;
            return new { userId = player.UserId, token = player.Token };
        }

        /// <summary>
        /// Opens a new session. Empty credentials make a new user; an id this server does not know
        /// (its state is lost on restart) starts again as a new player under that id.
        /// </summary>
        private object Login(JObject request)
        {
            var credentials = request["userCredentials"];
            var userId = credentials == null ? null : (string)credentials["userId"];
            var token = credentials == null ? null : (string)credentials["token"];
            Player player;
            if (string.IsNullOrEmpty(userId))
            {
                player = NewPlayer(null, null);
            }
            else if (_players.TryGetValue(userId, out player))
            {
                if (player.Token != token)
                {
                    throw new ApiException(401, "Wrong credentials");
                }
            }
            else
            {
                player = NewPlayer(userId, token);
            }
            player.SessionId = Guid.NewGuid().ToString("N");
            player.SessionStart = DateTime.UtcNow;
            return new
            {
                userLoginResponse = UserOf(player),
                matchSettingResponse = _match["matchSettings"],
                aiSettingResponse = _match["aiSettings"],
                unitDefinitionResponses = _units,
                playerResponse = PlayerOf(player),
                arenaResponses = _arenas,
                unitUpgradeDefinitionResponses = _upgrades,
                playerChestBoards = BoardsOf(player)
            };
        }

        /// <summary>
        /// A new player: the starter coins, units, copies and deck, rating 0, level 1, the full tutorial
        /// board (its chests ready at once), NewPlayersCrowns crowns (none by default; a full row puts
        /// a ready chest on the crown board, else it is empty); with the setting
        /// NewPlayersSkipTutorial, an empty tutorial board and a username, as after the tutorial.
        /// </summary>
        private Player NewPlayer(string userId, string token)
        {
            while (userId == null || _players.ContainsKey(userId))
            {
                userId = (++_lastUserId).ToString();
            }
            var starter = _match["starter"];
            var player = new Player
            {
                UserId = userId,
                Token = string.IsNullOrEmpty(token) ? Guid.NewGuid().ToString("N") : token,
                Coins = (int)starter["coins"]
            };
            player.Units.AddRange(starter["units"].Select(code => new OwnedUnit { Code = (string)code, Copies = (int?)starter["copies"][(string)code] ?? 0 }));
            player.Deck.AddRange(starter["deck"].Select(code => (string)code));
            var ordinal = 0;
            foreach (var chestType in _settings.NewPlayersSkipTutorial ? new JArray() : _match["tutorialChests"])
            {
                player.TutorialBoard.Add(new Slot { Ordinal = ordinal++, ChestType = (string)chestType, OpenAt = DateTime.UtcNow });
            }
            if (_settings.NewPlayersSkipTutorial)
            {
                player.Username = "Jugador " + userId;
            }
            player.Crowns = Math.Min(_settings.NewPlayersCrowns, LimitCrowns);
            if (player.Crowns == LimitCrowns)
            {
                player.CrownBoard.Add(new Slot { Ordinal = 0, ChestType = "Crown", OpenAt = DateTime.UtcNow });
            }
            _players[userId] = player;
            return player;
        }

        private object UpdateUser(Player player, JObject request)
        {
            var username = (string)request["username"];
            if (string.IsNullOrEmpty(username))
            {
                throw new ApiException(400, "username missing");
            }
            player.Username = username;
            player.Age = (int?)request["age"] ?? 0;
            player.Gender = (string)request["gender"];
            return UserOf(player);
        }

        private static object UserOf(Player player)
        {
            return new { userId = player.UserId, username = player.Username, token = player.Token, sessionId = player.SessionId };
        }

        private object PlayerOf(Player player)
        {
            return new
            {
                eloRating = player.Rating,
                playerProgressResponse = ProgressOf(player),
                playerProfileResponse = new { coins = player.Coins, matchWin = player.Wins, matchLoss = player.Losses, matchDraw = player.Draws },
                playerCrownResponse = new { quantityCrowns = player.Crowns }
            };
        }

        private object ProgressOf(Player player)
        {
            var level = LevelOf(player.Level);
            return new
            {
                level = player.Level,
                playerExperiencePointForLevel = player.Xp,
                experiencePointsForNextLevel = (int)level["experiencePointsForNextLevel"],
                health = (int)level["health"]
            };
        }

        private JToken LevelOf(int level)
        {
            var levels = (JArray)_match["playerLevels"];
            return levels.FirstOrDefault(l => (int)l["level"] == level) ?? levels.Last;
        }

        /// <summary>
        /// Adds XP and raises the level while the XP reaches the next level's (up to the last level).
        /// </summary>
        private void AddXp(Player player, int xp)
        {
            player.Xp += xp;
            var needed = (int)LevelOf(player.Level)["experiencePointsForNextLevel"];
            while (player.Level < ((JArray)_match["playerLevels"]).Count && player.Xp >= needed)
            {
                player.Xp -= needed;
                player.Level++;
                needed = (int)LevelOf(player.Level)["experiencePointsForNextLevel"];
            }
        }

        private string RarityOf(string unitCode)
        {
            return (string)_units.First(u => (string)u["code"] == unitCode)["rarity"];
        }

        private JToken UpgradeOf(string rarity, int level)
        {
            return _upgrades.First(u => (string)u["rarity"] == rarity && (int)u["level"] == level);
        }

        private int MaxLevelOf(string rarity)
        {
            return _upgrades.Where(u => (string)u["rarity"] == rarity).Max(u => (int)u["level"]);
        }

        /// <summary>
        /// An owned unit as PlayerUnitResponse: the upgrade entry of its level gives both its stat
        /// multiplier and its next upgrade goals.
        /// </summary>
        private object UnitOf(OwnedUnit unit)
        {
            var upgrade = UpgradeOf(RarityOf(unit.Code), unit.Level);
            return new
            {
                code = unit.Code,
                level = unit.Level,
                copies = unit.Copies,
                unitStatMultiplierResponse = upgrade["unitStatMultiplierResponse"],
                nextUpgradeGoals = upgrade
            };
        }

        private object Collection(Player player)
        {
            return new
            {
                unitSlotResponses = player.Deck.Select((code, position) => new { position, unitCode = code }),
                playerUnitResponses = player.Units.Select(UnitOf)
            };
        }

        /// <summary>
        /// Puts each asked unit at its deck position; every unit must be owned and in the deck once.
        /// </summary>
        private object UpdateDeck(Player player, JObject request)
        {
            var slots = request["updateUnitSlotRequests"] as JArray;
            if (slots == null)
            {
                throw new ApiException(400, "updateUnitSlotRequests missing");
            }
            var deck = new List<string>(player.Deck);
            foreach (var slot in slots)
            {
                var position = (int)slot["position"];
                var code = (string)slot["unitCode"];
                if (position < 0 || position >= deck.Count || player.Units.All(u => u.Code != code))
                {
                    throw new ApiException(400, "No such deck position or unit");
                }
                deck[position] = code;
            }
            if (deck.Distinct().Count() != deck.Count)
            {
                throw new ApiException(400, "A unit would be in the deck twice");
            }
            player.Deck.Clear();
            player.Deck.AddRange(deck);
            return new { };
        }

        /// <summary>
        /// Raises a unit one level for the coins and copies its upgrade entry asks, and adds the XP.
        /// </summary>
        private object Upgrade(Player player, string unitCode)
        {
            var unit = player.Units.FirstOrDefault(u => u.Code == unitCode);
            if (unit == null)
            {
                throw new ApiException(404, "Unit not in the collection");
            }
            var goals = UpgradeOf(RarityOf(unitCode), unit.Level);
            var coins = (int)goals["coinsRequired"];
            var copies = (int)goals["copiesRequired"];
            var xp = (int)goals["xpReward"];
            if (!(bool)goals["upgradeable"])
            {
                throw new ApiException(409, "Unit at its highest level");
            }
            if (player.Coins < coins || unit.Copies < copies)
            {
                throw new ApiException(409, "Not enough coins or copies");
            }
            var oldUnit = UnitOf(unit);
            unit.Level++;
            unit.Copies -= copies;
            player.Coins -= coins;
            AddXp(player, xp);
            return new
            {
                oldUnitResponse = oldUnit,
                newUnitResponse = UnitOf(unit),
                earnedXp = xp,
                upgradeCost = coins,
                resultingPlayerProgressResponse = ProgressOf(player)
            };
        }

        /// <summary>
        /// Pairs two players who ask within the wait into one match; a player left alone gets the
        /// periodic AI as a bot. The wait holds no lock, so other requests go on meanwhile. A client
        /// version older than MinClientVersion gets 403, as at GET /versions.
        /// </summary>
        private string Matchmaking(string[] segments, NameValueCollection headers)
        {
            Ticket ticket;
            lock (_lock)
            {
                Versions(headers["version"]);
                var player = Authorize(segments, headers);
                if (_waiting != null && _waiting.Player != player)
                {
                    var other = _waiting;
                    _waiting = null;
                    var match = NewMatch(false, player.UserId, other.Player.UserId);
                    other.Answer = JsonConvert.SerializeObject(MatchmakingOf(match, SideOf(other.Player), SideOf(player)));
                    other.Paired.Set();
                    return JsonConvert.SerializeObject(MatchmakingOf(match, SideOf(player), SideOf(other.Player)));
                }
                ticket = new Ticket { Player = player };
                _waiting = ticket;
            }
            ticket.Paired.Wait(TimeSpan.FromSeconds(_settings.MatchmakingWaitSeconds));
            lock (_lock)
            {
                if (ticket.Answer != null)
                {
                    return ticket.Answer;
                }
                if (_waiting == ticket)
                {
                    _waiting = null;
                }
                var player = ticket.Player;
                var match = NewMatch(true, player.UserId);
                match.BotRating = player.Rating;
                return JsonConvert.SerializeObject(MatchmakingOf(match, SideOf(player), BotOf(player)));
            }
        }

        private Match NewMatch(bool bot, params string[] userIds)
        {
            var match = new Match { Id = (_matches.Count + 1).ToString(), Bot = bot, UserIds = userIds };
            _matches[match.Id] = match;
            return match;
        }

        private object MatchmakingOf(Match match, object player, object opponent)
        {
            return new
            {
                multiplayerServerUrl = _settings.MultiplayerServerAddress,
                matchId = match.Id,
                matchmakingPlayer = player,
                matchmakingOpponent = opponent
            };
        }

        private object SideOf(Player player)
        {
            return new
            {
                playerId = player.UserId,
                // The game refuses a side without a name, and a new user has none yet.
                username = player.Username ?? "Jugador " + player.UserId,
                eloRating = player.Rating,
                matchmakingPlayerUnits = player.Deck.Select(code => new { code, level = player.Units.First(u => u.Code == code).Level }).ToList(),
                health = (int)LevelOf(player.Level)["health"],
                human = true
            };
        }

        /// <summary>
        /// The bot: the AI settings' player with the units of the player's arenas (up to eight) at
        /// the player's mean deck level.
        /// </summary>
        private object BotOf(Player player)
        {
            var level = (int)player.Deck.Average(code => player.Units.First(u => u.Code == code).Level);
            var botCode = (string)_match["aiSettings"]["aiPlayerCode"];
            return new
            {
                playerId = botCode,
                username = botCode,
                eloRating = player.Rating,
                matchmakingPlayerUnits = UnitsUpTo(ArenaOf(player)).Take(8)
                    .Select(unit => new { code = unit, level = Math.Min(level, MaxLevelOf(RarityOf(unit))) }).ToList(),
                health = (int)LevelOf(player.Level)["health"],
                human = false
            };
        }

        private static string MatchResultOf(string body)
        {
            var result = ((string)JObject.Parse(body)["matchResult"] ?? "").ToUpperInvariant();
            if (result != "WIN" && result != "LOSE" && result != "DRAW")
            {
                throw new ApiException(400, "matchResult must be Win, Lose or Draw");
            }
            return result;
        }

        /// <summary>
        /// A won tutorial match gives a crown (up to the tutorial's limit), which moves the
        /// tutorial to its next step and lets the player open the board's next chest.
        /// </summary>
        private object EndTutorialMatch(Player player, string result)
        {
            if (player.TutorialBoard.Count == 0)
            {
                throw new ApiException(409, "Tutorial already finished");
            }
            if (result == "WIN")
            {
                player.Crowns = Math.Min(player.Crowns + 1, TutorialCrowns);
            }
            return PlayerOf(player);
        }

        /// <summary>
        /// Applies a bot match result once. While the tutorial lasts it counts as a tutorial match
        /// (the main screen's play button goes through matchmaking then too). Else a win raises the
        /// rating and gives a crown (a full row of crowns puts a crown chest on the empty crown
        /// board), a loss lowers the rating.
        /// </summary>
        private object EndBotMatch(Player player, string matchId, string result)
        {
            Match match;
            if (!_matches.TryGetValue(matchId, out match) || !match.Bot || match.UserIds[0] != player.UserId)
            {
                throw new ApiException(404, "No such bot match");
            }
            if (match.Result != null)
            {
                throw new ApiException(409, "Result already reported");
            }
            match.Result = result;
            if (player.TutorialBoard.Count > 0)
            {
                EndTutorialMatch(player, result);
                return "OK";
            }
            if (result == "WIN")
            {
                match.RatingDifference = (int)_match["ratingWin"];
                player.Wins++;
                player.Crowns = Math.Min(player.Crowns + 1, LimitCrowns);
                if (player.Crowns == LimitCrowns && player.CrownBoard.Count == 0)
                {
                    var openAt = player.CrownCoolDownEnd > DateTime.UtcNow ? player.CrownCoolDownEnd : DateTime.UtcNow;
                    player.CrownBoard.Add(new Slot { Ordinal = 0, ChestType = "Crown", OpenAt = openAt });
                }
            }
            else if (result == "LOSE")
            {
                match.RatingDifference = -Math.Min((int)_match["ratingLoss"], player.Rating);
                player.Losses++;
            }
            else
            {
                player.Draws++;
            }
            player.Rating += match.RatingDifference;
            return "OK";
        }

        /// <summary>
        /// The result of a match as the player's side sees it. Nothing tells this server who won a
        /// match between two people (the battle server would), so such a match, like a bot match
        /// not reported yet, answers a draw with the ratings unchanged.
        /// </summary>
        private object MatchResult(Player player, string matchId)
        {
            Match match;
            if (!_matches.TryGetValue(matchId, out match) || !match.UserIds.Contains(player.UserId))
            {
                throw new ApiException(404, "No such match");
            }
            var difference = match.RatingDifference;
            var opponentRating = match.Bot ? match.BotRating : _players[match.UserIds.First(id => id != player.UserId)].Rating;
            return new
            {
                playerResponse = PlayerOf(player),
                matchResult = match.Result ?? "DRAW",
                playerEloRatingDifference = difference,
                opponentEloRatingDifference = -difference,
                playerEloRating = player.Rating,
                opponentEloRating = opponentRating,
                playerChestBoards = BoardsOf(player)
            };
        }

        private object[] BoardsOf(Player player)
        {
            return new[] { BoardOf(player, "Tutorial"), BoardOf(player, "Crown") };
        }

        /// <summary>
        /// A board as PlayerChestBoardsResponses; the crown board's remaining cooldown is the time
        /// until a new crown chest can be opened.
        /// </summary>
        private object BoardOf(Player player, string boardType)
        {
            var crown = boardType == "Crown";
            var now = DateTime.UtcNow;
            return new
            {
                slots = (crown ? player.CrownBoard : player.TutorialBoard).Select(slot => new
                {
                    ordinal = slot.Ordinal,
                    chestResponse = new { chestState = slot.OpenAt <= now ? "READY" : "LOCKED", chestType = slot.ChestType }
                }),
                chestBoardType = boardType,
                boardCapacity = crown ? 1 : ((JArray)_match["tutorialChests"]).Count,
                coolDown = crown ? (int)_match["crownChestCoolDown"] : 0,
                coolDownRemainingInSeconds = crown ? Math.Max(0, (int)Math.Ceiling((player.CrownCoolDownEnd - now).TotalSeconds)) : 0
            };
        }

        /// <summary>
        /// Opens the chest in a board slot once it is ready, grants its reward, frees the slot and
        /// spends the crowns; opening a crown chest starts the crown board's cooldown.
        /// </summary>
        private object OpenChest(Player player, string boardType, string slotOrdinal)
        {
            boardType = string.Equals(boardType, "Crown", StringComparison.OrdinalIgnoreCase) ? "Crown"
                : string.Equals(boardType, "Tutorial", StringComparison.OrdinalIgnoreCase) ? "Tutorial" : null;
            int ordinal;
            if (boardType == null || !int.TryParse(slotOrdinal, out ordinal))
            {
                throw new ApiException(400, "boardType must be Crown or Tutorial and slotOrdinal a number");
            }
            var board = boardType == "Crown" ? player.CrownBoard : player.TutorialBoard;
            var slot = board.FirstOrDefault(s => s.Ordinal == ordinal);
            if (slot == null)
            {
                throw new ApiException(409, "The slot is empty");
            }
            if (slot.OpenAt > DateTime.UtcNow)
            {
                throw new ApiException(409, "The chest is not ready");
            }
            var reward = GrantChest(player, slot.ChestType);
            board.Remove(slot);
            player.Crowns = 0;
            if (boardType == "Crown")
            {
                player.CrownCoolDownEnd = DateTime.UtcNow.AddSeconds((int)_match["crownChestCoolDown"]);
            }
            return new
            {
                chestRewardResponse = reward,
                chestBoardResponse = BoardOf(player, boardType),
                playerUnitCollectionResponse = Collection(player)
            };
        }

        private int ArenaOf(Player player)
        {
            return _arenas.Where(a => (int)a["eloRequired"] <= player.Rating).Select(a => (int)a["ordinal"]).DefaultIfEmpty(1).Max();
        }

        private IEnumerable<string> UnitsUpTo(int arena)
        {
            return _arenas.Where(a => (int)a["ordinal"] <= arena).SelectMany(a => a["unitCodesUnlocked"]).Select(code => (string)code);
        }

        /// <summary>
        /// Opens a chest of the given type by its definition for the player's arena (or the nearest
        /// lower one): coins in its range, the guaranteed cards and the rest by chance, drawn from
        /// the units of the player's arenas; adds them all and answers ChestRewardResponse.
        /// </summary>
        private object GrantChest(Player player, string chestType)
        {
            var arena = ArenaOf(player);
            var definition = _chests.Where(c => (string)c["type"] == chestType && (int)c["arena"] <= arena)
                .OrderByDescending(c => (int)c["arena"]).First();
            var range = definition["softCurrencyRange"];
            var coins = _random.Next((int)range["minCurrency"], (int)range["maxCurrency"] + 1);
            var cards = (int)definition["units"];
            var rarities = definition["guaranteedUnits"].SelectMany(g => Enumerable.Repeat((string)g["rarity"], (int)g["quantity"])).ToList();
            while (rarities.Count < cards)
            {
                rarities.Add(RarityByChance(definition["chanceUnits"]));
            }
            var pool = UnitsUpTo(arena).ToList();
            var rewards = new Dictionary<string, int>();
            foreach (var rarity in rarities)
            {
                var candidates = pool.Where(unit => RarityOf(unit) == rarity).ToList();
                if (candidates.Count == 0)
                {
                    candidates = pool;
                }
                var code = candidates[_random.Next(candidates.Count)];
                int quantity;
                rewards.TryGetValue(code, out quantity);
                rewards[code] = quantity + 1;
            }
            foreach (var reward in rewards)
            {
                var unit = player.Units.FirstOrDefault(u => u.Code == reward.Key);
                if (unit == null)
                {
                    unit = new OwnedUnit { Code = reward.Key };
                    player.Units.Add(unit);
                }
                unit.Copies += reward.Value;
            }
            player.Coins += coins;
            return new
            {
                unitRewardResponses = rewards.Select(r => new { unitCode = r.Key, quantity = r.Value }).ToList(),
                coins,
                totalCards = cards
            };
        }

        private string RarityByChance(JToken chances)
        {
            var roll = _random.Next(100);
            foreach (var chance in chances)
            {
                roll -= (int)chance["percentage"];
                if (roll < 0)
                {
                    return (string)chance["rarity"];
                }
            }
            return "Normal";
        }

        /// <summary>
        /// Buys a coin-priced product: takes its price, then grants its coins and opens its chests.
        /// </summary>
        private object Buy(Player player, string productCode)
        {
            var product = _products.Properties().SelectMany(list => list.Value).FirstOrDefault(p => (string)p["code"] == productCode);
            if (product == null)
            {
                throw new ApiException(404, "No such product");
            }
            if ((string)product["currencyType"] != "Currency")
            {
                throw new ApiException(400, "Bought through the store only");
            }
            var price = (int)product["amount"];
            if (player.Coins < price)
            {
                throw new ApiException(409, "Not enough coins");
            }
            player.Coins -= price;
            var chestRewards = new List<object>();
            var coinRewards = new List<object>();
            foreach (var item in product["itemResponses"])
            {
                var amount = (int)item["amount"];
                if ((string)item["itemType"] == "Coin")
                {
                    player.Coins += amount;
                    coinRewards.Add(new { itemCode = (string)item["code"], amount });
                }
                else
                {
                    var chestType = (string)JObject.Parse((string)item["serializedItem"])["chestType"];
                    for (var i = 0; i < amount; i++)
                    {
                        chestRewards.Add(GrantChest(player, chestType));
                    }
                }
            }
            return new { productCode, chestRewards, coinRewards };
        }
    }
}
