// Stand-in for the PlayerIO SDK's multiplayer module and, on its server, the game's matchmaking
// room, in its plainest form: every player who joins a room of the type "MatchMaker" waits there;
// the waiting players are paired in the order they came, and each of a pair is sent a message
// "Matched" with the id of the game room made for the two, the other player's id and rating.
// Callbacks and messages arrive before the call returns.
using System;
using System.Collections.Generic;

namespace PlayerIOClient
{
	public delegate void MessageReceivedEventHandler(object sender, Message message);

	public class Multiplayer
	{
		static readonly List<Connection> _waiting = new List<Connection>();

		public void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback)
		{
			Connection connection = new Connection(joinData);
			successCallback(connection);
			if (roomType == "MatchMaker")
			{
				_waiting.Add(connection);
				while (_waiting.Count >= 2)
				{
					Connection first = _waiting[0];
					Connection second = _waiting[1];
					_waiting.RemoveRange(0, 2);
					string gameRoom = Guid.NewGuid().ToString("N");
					first.Receive(new Message("Matched", gameRoom, second.JoinData["PlayerId"], int.Parse(second.JoinData["Rating"])));
					second.Receive(new Message("Matched", gameRoom, first.JoinData["PlayerId"], int.Parse(first.JoinData["Rating"])));
				}
			}
		}

		internal static void Leave(Connection connection)
		{
			_waiting.Remove(connection);
		}
	}

	public class Connection
	{
		internal readonly Dictionary<string, string> JoinData;

		public event MessageReceivedEventHandler OnMessage;

		internal Connection(Dictionary<string, string> joinData)
		{
			JoinData = joinData;
		}

		internal void Receive(Message message)
		{
			if (OnMessage != null)
			{
				OnMessage(this, message);
			}
		}

		public void Disconnect()
		{
			Multiplayer.Leave(this);
		}
	}

	public class Message
	{
		readonly object[] _values;

		public Message(string type, params object[] values)
		{
			Type = type;
			_values = values;
		}

		public string Type { get; private set; }

		public string GetString(uint index)
		{
			return (string)_values[index];
		}

		public int GetInt(uint index)
		{
			return (int)_values[index];
		}
	}
}
